/*
 * Manages the lifetime of one acquisition-system instance. The constructor builds the native
 * wrapper, then the driver, working and discovered configurations, and helper managers that all
 * hang off it. Connect opens the link and sets m_conected. PhysicalConnected runs discovery once
 * per connection, rebuilds the derived encoder, digital I/O and RX/TX collections, and starts the
 * managers, which Disconnect and PhysicalDisconnected tear down again. Program, StartAcquisition
 * and StopAcquisition push the configuration and switch PRF around acquisition, while two
 * independent panel lists and RegisterMetachannel serve the UI and the data files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

using mutKernel;
using mutApplication;

using ivKernel;

namespace ivF1
{
    [ NameAcquisitionSystem ( "Quarelor F1", "1.0" ) ]
    public partial class ivF1 : ivAcquisitionSystem, LogicalSignals.Interfaces.IivF1PhysicalSignalHighLevelStatusProvider
    {
        #region Message Manager Management.
        /// <summary>
        /// Called only from the discovery block in PhysicalConnected, which runs at most once per
        /// connection. DestroyMessageManager, called from Disconnect, undoes both steps, so the
        /// pair brackets one connection.
        /// </summary>
        private void InitializeMessageManager ( )
        {
            m_message_manager.StartReceivingMessages ( );
            m_message_manager.MessageReceived += new Messages.Implementations.ivF1MessageManager.ivF1MessageReceptionDelegate ( MessageManager_MessageReceived );
        }

        /// <summary>
        /// This handler acts only on the unexpected-disconnection notification; any other reception
        /// type passes through it with no effect.
        /// </summary>
        private void MessageManager_MessageReceived ( Messages.Entities.ivF1MessageReception reception )
        {
            if ( reception is Messages.Entities.ivF1UnexpectedDisconnectionNotification )
                CallUnexpectedDisconnectionDetected ( );
        }

        /// <summary>
        /// Can be called more than once. The manager is kept (the version manager listens to it),
        /// so InitializeMessageManager starts it again on the next discovery.
        /// </summary>
        private void DestroyMessageManager ( )
        {
            if ( m_message_manager != null )
            {
                // Removing with a freshly built delegate works because delegate removal matches
                // target and method, not instance identity. Removing a handler that is not
                // subscribed does nothing, so this line tolerates the repeated calls the summary
                // allows.
                m_message_manager.MessageReceived -= new Messages.Implementations.ivF1MessageManager.ivF1MessageReceptionDelegate ( MessageManager_MessageReceived );
                m_message_manager.StopReceivingMessages ( );
            }
        }

        public bool PopStandardMessage ( ref F1.F1_STANDARD_MESSAGE_S msg )
        {
            return m_wrapper.PopStandardMessage ( ref msg );
        }


        #endregion

        #region Public Methods

        public bool IsUnexpectedDisconnectionDetected ( )
        {
            return m_wrapper.IsUnexpectedDisconnectionDetected ( );
        }

        /// <summary>
        /// Asks the wrapper each time rather than reading m_conected, so the answer reflects the
        /// link as the wrapper sees it now, not the result of the last Connect.
        /// </summary>
        public override bool CheckConnection ( )
        {
            return m_wrapper.CheckConnection ( );
        }
        #endregion

        #region System Version Management.
        public ivF1SystemVersionManager SystemVersionManager
        {
            get
            {
                return m_system_version_manager;
            }
        }

        private void InitializeSystemVersionManager ( )
        {
            m_system_version_manager.Initialize ( );
        }

        private void ClearSystemVersionManager ( )
        {
            m_system_version_manager.Clear ( );
        }
        #endregion

        #region Active Traces Condition Management.
        /// <summary>
        /// This property overrides the ActivePhysicalChannel base class property to allow the changes of the time slot that is used in the calibration gate.
        /// </summary>
        public override int ActivePhysicalChannel
        {
            get
            {
                return base.ActivePhysicalChannel;
            }
            set
            {
                // The sync-out code below indexes PhysicalChannels with m_active_physical_channel
                // rather than value, so the base assignment must run first for it to see the new
                // channel.
                base.ActivePhysicalChannel = value;

                // Outside calibration or test acquisition mode the setter only changes the base
                // value and leaves the time-slot sync outputs as they are.
                if ( AcquisitionManager.CalibrationMode || AcquisitionManager.TestAdquisitionMode )
                {
                    ivFSC cfg = ( ( ivF1Configuration ) Configuration ).ElectronicConfiguration;

                    // The disable-all call comes before enabling the new channel's slot so the
                    // slot of a previously active channel is not left enabled alongside it.
                    cfg.DisableTimeSlotsSyncOut ( );
                    cfg.EnableTimeSlotSyncOut ( PhysicalChannels [ m_active_physical_channel ] );
                } //if ( AcquisitionManager.CalibrationMode || AcquisitionManager.TestAdquisitionMode )
            } //set
        } //ActivePhysicalChannel
        #endregion

        #region Public Properties
        /// <summary>
        /// WIVF1 Driver equivalent.
        /// </summary>
        [ TypeConverter ( typeof ( ExpandableObjectConverter ) ) ]
        [ DisplayName ( "Driver" ) ]
        [ Browsable ( false ) ]
        [ ReadOnly ( true ) ]
        public ivF1Driver Driver
        {
            get
            {
                return m_driver;
            }//get

            set
            {
                m_driver = value;
            }
        } //Driver

        public ivF1Configuration F1Configuration
        {
            get
            {
                return ( ivF1Configuration ) m_configuration;
            }//get

            // Assigning a configuration recomputes the encoder, digital input, digital output and
            // RX/TX collections from it and points the wrapper at its electronic configuration,
            // keeping managed lists and native side in step. value needs a non-null
            // ElectronicConfiguration whose Wrapper is a WivF1.WivFSC, or the dereference or cast
            // on the last line throws after the collections were already recomputed.
            set
            {
                m_configuration = value;
                // Computo de nuevo los valores de los detalles
                ComputeEncoders ( ( ivF1Configuration ) m_configuration );
                ComputeDigitalInputs ( ( ivF1Configuration ) m_configuration );
                ComputeDigitalOutputs ( ( ivF1Configuration ) m_configuration );
                ComputeRXTX ( ( ivF1Configuration ) m_configuration );
                // Trato de sincronizar el uso del objeto de la configuración
                m_wrapper.ElectronicConfiguration = ( WivF1.WivFSC ) value.ElectronicConfiguration.Wrapper;
            }
        }

        /// <summary>
        /// Es el nudo para almacenar la configuración detectada por el discover del driver.
        /// </summary>
        public ivF1Configuration DiscoverF1Configuration
        {
            get
            {
                return m_discovered_electronic;
            }
            set
            {
                m_discovered_electronic = value;
            }
        }

        /// <summary>
        /// Longitud máxima a adquirir.
        /// </summary>
        public uint RawLength
        {
            get;
            set;
        }

        /// <summary>
        /// Inicio de la traza.
        /// </summary>
        public uint RawStart
        {
            get;
            set;
        }

        /// <summary>
        /// Final de la traza.
        /// </summary>
        public uint RawEnd
        {
            get;
            set;
        }

        ///Indica si hay que generar un fichero diferente por cada boardchannel
        ///o si no se generan un fichero por proyecto
        ///El default depende del tipo de hardware, en el caso de arrays se aglutina toda la información en
        ///un solo fichero cuando hay arrays, se autogenera la propiedad
        public bool OneFilePerChannel
        {
            // The flag lives on the current configuration, not on this object, so assigning
            // F1Configuration also replaces it. PhysicalConnected sets it to true when the
            // configuration has no array modules and false otherwise.
            set
            {
                ( ( ivF1Configuration ) m_configuration ).OneFilePerChannel = value;
            }
            get
            {
                return ( ( ivF1Configuration ) m_configuration ).OneFilePerChannel;
            }
        }

        /// <summary>
        /// Lista de codificadores.
        /// </summary>
        public ivElectronicList< ivF1EncoderInBoard > Encoders
        {
            get
            {
                return m_encoders;
            }//Encoders
        }

        /// <summary>
        /// Lista de entradas digitales.
        /// </summary>
        public ivElectronicList< ivF1DigitalInputInBoard > DigitalInputs
        {
            get
            {
                return m_digital_inputs;
            }
        }


        /// <summary>
        /// Lista de salidas digitales.
        /// </summary>
        public ivElectronicList< ivF1DigitalOutputInBoard > DigitalOutputs
        {
            get
            {
                return m_digital_outputs;
            }
        }

        /// <summary>
        /// Lista de propiedades RX/TX para cada board channel.
        /// </summary>
        public SortedDictionary< int, BoardChannelRXTX > RXTX
        {
            get
            {
                // Being a SortedDictionary, enumeration visits entries in ascending key order
                // whatever order ComputeRXTX inserts them.
                return m_rx_tx;
            }
        }

        /// <summary>
        /// Propiedad para indicar cual es la fuente de disparo.
        /// </summary>
        public ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS TriggerSource
        {
            get
            {
                return m_trigger_source;
            }
        }
        #endregion

        #region Constructor

        public ivF1 ( int simulation, mutWorldCoordinatesProvider wpc_provider )
            : base ( simulation, wpc_provider )
        {
            // Writes into the factory singleton's shared configuration, so the simulation mode
            // chosen by the most recently constructed instance is what the factory holds; only the
            // value 1 turns simulation on.
            DriverApi.Implementations.ivF1DriverApiFactory.Instance.CurrentConfiguration.Simulation = simulation == 1;
            Channels = new List<ivF1ChannelTable> ( );
            // Both flags start false: Connect sets m_conected from the wrapper result, and
            // PhysicalConnected sets m_discovered only after discovery and all its initializers
            // succeed.
            m_discovered = false;
            m_conected = false;
            // Defaults: RawLength 2048, RawStart 0, and RawEnd computed as 10 * 1024 + 0 = 10240.
            // RawEnd is derived from RawStart only here, so a later change to RawStart does not
            // move it.
            RawLength = 2048;
            RawStart = 0;
            RawEnd = 10 * 1024 + RawStart;
            m_scan_manager = new ivF1ScanManager ( );
            // These managers take this instance so they can call back into it. They are created
            // once here and only started by PhysicalConnected after a successful discovery.
            m_message_manager = new Messages.Implementations.ivF1MessageManager ( this );
            m_signal_manager = new LogicalSignals.Implementations.ivF1LogicalSignalManager ( this, ActionInvoker ); //LOGICAL SIGNAL MANAGER
            m_system_version_manager = new ivF1SystemVersionManager ( this );
            m_cmd_description_manager = new ivF1CommandDescriptionManager ( this );

            //Creación de Objetos Multidevice
            m_encoders = new ivElectronicList< ivF1EncoderInBoard > ( );
            // The derived collections start empty and are filled by the Compute* calls in the
            // F1Configuration setter and in PhysicalConnected.
            m_digital_inputs = new ivElectronicList< ivF1DigitalInputInBoard > ( );
            m_digital_outputs = new ivElectronicList< ivF1DigitalOutputInBoard > ( );
            m_rx_tx = new SortedDictionary< int, BoardChannelRXTX > ( );

            //Factoria de Objetos
            m_factory_object = new ivF1ObjectFactory ( );


            // Inicializa las listas
            m_control_panels_visuals = new List<System.Windows.Forms.UserControl> ( );
            // Two independent lists: the forms list belongs to CreateControlPanelsForms and
            // DestroyControlPanelsForms, the visuals list to CreateControlPanels and
            // DestroyControlPanels.
            m_control_panels_forms = new List<System.Windows.Forms.UserControl> ( );

            CommandServer = new CommandServer.ivF1LogicCommandServer ( this );


            // Crea la clase wrapper
            if ( wpc_provider != null )
            {
                // Y la asocia a la cinematica
                if ( m_wpc_provider is ivF1KUKADriver )
                    ( ( ivF1KUKADriver ) m_wpc_provider ).AcquisitionSystem = this;

                // With a coordinates provider the wrapper is built on the provider's own wrapper,
                // and when the provider is the robot driver type it first gets a back reference to
                // this system. Without a provider the wrapper is given null.
                m_wrapper = new WivF1.WivF1 ( simulation, wpc_provider.Wrapper );
            }
            else
            {
                m_wrapper = new WivF1.WivF1 ( simulation, null );
            }
             
            // Crea la clase de driver
            m_driver = new ivF1Driver ( m_wrapper.Driver );
            // Crea las clase configuración y le asigna el bloque de configuración del mock
            m_configuration = new ivF1Configuration ( m_wrapper.ElectronicConfiguration );
            ( ( ivF1Configuration ) m_configuration ).ElectronicConfiguration.Equipment = this;

            // Create discovered configuration and associate to the discovered block
            m_discovered_electronic = new ivF1Configuration ( m_wrapper.DiscoveredSystem );
            m_discovered_electronic.ElectronicConfiguration.Equipment = this;

            // Define el nombre
            Name = "LOCAL";

            // Establece los parámetros específicos por defecto
            SetDefaultSpecificSettings ( );

            CommandServer = new CommandServer.ivF1LogicCommandServer ( this );
        }
        #endregion Constructor

        /// <summary>
        /// No backing field: both accessors go straight to m_wrapper.Name, so the name is whatever
        /// the wrapper holds.
        /// </summary>
        public override string Name
        {
            set
            {
                m_wrapper.Name = value;
            }

            get
            {
                return ( m_wrapper.Name );
            }
        }

        #region Ivf1 Specific System Settings
        public ivF1SpecificSettings SpecificF1Settings
        {
            get
            {
                return m_specific_f1_settings;
            } //get

            set
            {
                // SpecificF1SettingsChanged is raised on every assignment, even when the same
                // object is assigned again, and always with null event args.
                m_specific_f1_settings = value;

                if ( SpecificF1SettingsChanged != null )
                {
                    SpecificF1SettingsChanged ( this, null );
                }
            } //set
        } //SpecificF1Settings

        public event EventHandler SpecificF1SettingsChanged;
        #endregion

        #region Connection Functions.
        internal CommandServer.ivF1LogicCommandServer CommandServer
        {
            get;
            set;
        }

        /// <summary>
        /// With no wrapper it returns false and leaves state untouched. Otherwise m_conected
        /// records the wrapper result, which gates Discover, RefreshModules and the discovery block
        /// in PhysicalConnected. The log level is set to 0 whether or not the connection succeeded.
        /// </summary>
        public override bool Connect ( )
        {
            if ( m_wrapper == null )
                return ( false );

            m_conected = m_wrapper.Connect ( );
            SetDriverServerLogLevel ( 0 );
            return ( m_conected );
        }

        public override bool PhysicalConnected ( )
        {
            // The physical channel list is emptied and listeners notified on every call, before
            // the discovery check, so even a call that skips rediscovery leaves an empty list
            // announced.
            m_physical_channels.Clear ( );
            OnPhysicalChannelsCreated ( );

            // Discovery and the setup below run once per connection; Disconnect and
            // PhysicalDisconnected clear m_discovered. If Discover fails, m_discovered stays false
            // and the next call tries again.
            if ( !m_discovered && m_conected && m_wrapper.Discover ( ) )
            {
                m_discovered_electronic.ElectronicConfiguration.Wrapper = m_wrapper.DiscoveredSystem;
                // The discovered block must be copied into the working configuration before the
                // lines that follow, since they all read m_configuration.
                CopyDiscoveredToConfiguration ( );

                // For example, a system with at least one array module gets false, so
                // RegisterMetachannel lets compatible channels share one project file instead of
                // one file per channel.
                OneFilePerChannel = !F1Configuration.ElectronicConfiguration.ContainsArrayModules ( );
                ComputeEncoders ( ( ivF1Configuration ) m_configuration );
                ComputeDigitalInputs ( ( ivF1Configuration ) m_configuration );
                ComputeDigitalOutputs ( ( ivF1Configuration ) m_configuration );
                ComputeRXTX ( ( ivF1Configuration ) m_configuration );
                InitializePulserReceiverBoards ( ( ivF1Configuration ) m_configuration );

                // In calibration mode stored settings are loaded right after the pulser-receiver
                // boards are initialized from the fresh configuration.
                if ( m_acquisition_manager.CalibrationMode )
                {
                    LoadSettingsUp ( );
                }

                InitializeSystemVersionManager ( ); // must be after OneFilePerChannel initialization
                InitializeMessageManager ( );
                InitializeCommandDescriptionManager ( );
                InitializeSignalManager ( ); // System Signal Manager
                InitializeRefreshStatusLogicalSignalWorker ( );
                InitializeActiveChannelConditionManager ( );
                InitializeCurrentToolManager ( );
                InitializeFTT2SubmoduleDetector ( );
                // Set only after every initializer has returned; an exception in any of them
                // leaves it false, so the next call runs the whole block again.
                m_discovered = true;
            }

            // OnConnect is raised on every call while connected, also when discovery was already
            // done or has just failed, and the return value is m_conected, not the discovery
            // outcome.
            if ( m_conected )
                OnConnect ( );

            return ( m_conected );
        }

        /// <summary>
        /// Stops the refresh worker, signal manager, active-channel condition manager and
        /// current-tool manager, and clears m_discovered so the next PhysicalConnected rediscovers.
        /// The message manager and command-description manager keep running; Disconnect stops
        /// those. The result is always true.
        /// </summary>
        public override bool PhysicalDisconnected ( )
        {
            //Destruye al LogicalSignalManager
            DestroyRefreshStatusLogicalSignalWorker ( );
            DestroySignalManager ( );
            DestroyActiveChannelConditionMananger ( );
            DestroyCurrentToolManager ( );
            m_discovered = false;
            m_physical_channels.Clear ( );
            (m_configuration as ivF1Configuration).Clean();
            OnPhysicalChannelsCreated ( );
            return ( true );
        }

        /// <summary>
        /// Only refreshes the discovered block: unlike PhysicalConnected it does not copy into the
        /// working configuration, recompute the derived collections or touch m_discovered. Nothing
        /// happens when not connected or when discovery fails.
        /// </summary>
        public void Discover ( )
        {
            if ( !m_conected )
                return;
            if ( m_wrapper.Discover ( ) )
            {
                m_discovered_electronic.ElectronicConfiguration.Wrapper = m_wrapper.DiscoveredSystem;
            }
        }

        /// <summary>
        /// Returns false without calling the wrapper when not connected; otherwise the wrapper's
        /// result is returned as is.
        /// </summary>
        public bool RefreshModules ( )
        {
            if ( !m_conected )
                return false;

            return m_wrapper.RefreshModules ( );
        }
        
        /// <summary>
        /// PRF is disabled through the working configuration before anything else, ahead of the
        /// wrapper null check and the disconnect itself.
        /// </summary>
        public override bool Disconnect ( )
        {
            ( ( ivF1Configuration ) Configuration ).ElectronicConfiguration.DisablePrf ( );

            if ( m_wrapper == null )
                return ( false );

            bool result = m_wrapper.Disconnect ( );

            // Connection state, the channel list and OnDisconnect change only when the wrapper
            // reports success; after a failed disconnect m_conected stays true.
            if ( result )
            {
                m_conected = false;
                m_physical_channels.Clear ( );
                OnDisconnect ( );
            }

            // Manager teardown and clearing m_discovered run whatever the result, so even after a
            // failed disconnect the next PhysicalConnected performs a full rediscovery.
            DestroyFTT2SubmoduleDetector ( );
            DestroyMessageManager ( );
            DestroyCommandDescriptionManager ( );
            DestroyRefreshStatusLogicalSignalWorker ( );
            DestroySignalManager ( ); //System Signal Manager
            DestroyActiveChannelConditionMananger ( );
            DestroyCurrentToolManager ( );
            m_discovered = false;
            return ( result );
        }
        #endregion

        #region Acquisition Functions.
        public override bool Program ( )
        {
            if ( m_wrapper == null )
                return ( false );

            var watch = new Stopwatch ( );
            // Frame writes are blocked for the whole programming sequence and released further
            // down on both the success and the failure path.
            BlockWriteFrames ( );

            watch.Start ( );
            // Retain command mode brackets the programming. If switching it on fails, neither the
            // wrapper program nor the high-level program runs and result stays false.
            bool result = SetRetainCommandMode ( true );

            if ( result )
            {
                result = m_wrapper.Program ( );
                // The high-level program runs even when the wrapper program failed, and the
                // retain-mode reset is ANDed in; for example, wrapper true and reset false gives
                // false.
                F1Configuration.ElectronicConfiguration.ProgramHighLevel ( );
                result &= SetRetainCommandMode ( false );
            }
            // Reprogramming for the active channel conditions runs on both outcomes, including
            // when retain mode could not be switched on.
            ReprogramUTConfigurationAccordingActiveChannelConditions ( );

            watch.Stop ( );

            // Pulser status is checked only after a successful program; a failure is logged as an
            // error instead.
            if ( result )
            {
                VerifyPulserStatus ( );
            }
            else
            {
                mutLog.Add ( mutLog.MessageTypes.Error, "ivF1: Can't program the configuration", mutLog.CategoryTypes.Acquisition );
            }
            ReleaseWriteFrames ( );
            // The measured time runs from switching retain mode on through the active-channel
            // reprogramming, so it excludes blocking and releasing frame writes.
            mutLog.Add ( mutLog.MessageTypes.Verbose, "Time to Program: " + watch.Elapsed, mutLog.CategoryTypes.Acquisition );
            // File status defaults and OnAfterProgram run on both outcomes, after frame writes are
            // released.
            AdjustDefaultStatusForFiles ( );
            OnAfterProgram ( );

            return ( result );
        }

        public override bool StartAcquisition ( )
        {
            // Acquisition is started on the wrapper and OnStartAcquisition raised before PRF is
            // enabled. The return value reflects only EnablePrf, so false can come back with
            // acquisition already started.
            m_wrapper.StartACQ ( );
            OnStartAcquisition ( );

            ivF1Configuration ivconf = ( ivF1Configuration ) m_configuration;
            bool res = ivconf.ElectronicConfiguration.EnablePrf ( ); //Enable PRF

            return res;
        }

        public override bool StopAcquisition ( )
        {
            ivF1Configuration ivconf = ( ivF1Configuration ) m_configuration;
            // The reverse order of StartAcquisition: PRF is disabled first, and only if that
            // succeeds are buffers flushed, the wrapper stopped and OnStopAcquisition raised. If
            // disabling fails, acquisition is left running and false is returned.
            bool res = ivconf.ElectronicConfiguration.DisablePrf ( );

            if ( res )
            {
                mutLog.Add ( mutLog.MessageTypes.Verbose, "Flushing Buffers ACQ", mutLog.CategoryTypes.Communications );

                // Flushing comes before StopACQ, so frames still buffered are handled while the
                // wrapper acquisition is running.
                FlushFramesBuffer ( );

                m_wrapper.StopACQ ( );
                OnStopAcquisition ( );
            }
            return res;
        }
        #endregion

        #region Control Panels Management
        public override bool CreateControlPanelsForms ( CONTROLS_PANELS_MODE mode )
        {
            // Previous form panels are destroyed first, so calling again replaces the list instead
            // of adding to it. A mode matched by neither case leaves the list empty and returns
            // true.
            DestroyControlPanelsForms ( );

            switch ( mode )
            {
                case CONTROLS_PANELS_MODE.Default: //Modo por defecto
                    // Each panel gets ElectronicSystem = this before it is added, and the typed
                    // fields keep direct references to the panels that are reached individually.
                    // Reduced mode builds a subset without the general, advanced, channels,
                    // calibration, diagnostic, filter, cursor and thickness panels.
                    try
                    {
                        ivF1GeneralControl gc = new ivF1GeneralControl ( );
                        gc.ElectronicSystem = this;

                        m_control_panels_forms.Add ( gc );
                        // m_general_control and m_calibration_control are shared with
                        // CreateControlPanels, so whichever list was built last holds them; each
                        // Destroy method resets them only when its own list contains them.
                        m_general_control = gc;

                        ivF1AdvancedF1Control f1adc = new ivF1AdvancedF1Control ( );
                        f1adc.ElectronicSystem = this;
                        m_control_panels_forms.Add ( f1adc );

                        //F1 Channels Control
                        ivGUIKernel.ivChannelsControl chc = new ivGUIKernel.ivChannelsControl ( );
                        chc.ElectronicSystem = this;

                        m_control_panels_forms.Add ( chc );

                        //F1 Echoes Control                    
                        ivGUIKernel.ivEchoesControl ec = new ivGUIKernel.ivEchoesControl ( );
                        ec.ElectronicSystem = this;

                        m_control_panels_forms.Add ( ec );
                        m_form_echoes_control = ec;

                        //ivF1 Encoders Control
                        ivF1EncodersControl eless = new ivF1EncodersControl ( );
                        eless.ElectronicSystem = this;

                        m_control_panels_forms.Add ( eless );
                        m_form_encoders_control = eless;

                        ivF1CalibrationControl calc = new ivF1CalibrationControl ( );
                        calc.ElectronicSystem = this;
                        m_control_panels_forms.Add ( calc );
                        m_calibration_control = calc;


                        ivF1DiagnosticControl dc = new ivF1DiagnosticControl ( );
                        dc.ElectronicSystem = this;

                        m_control_panels_forms.Add ( dc );

                        ivF1IIRFilterControl iifc = new ivF1IIRFilterControl ( );
                        iifc.ElectronicSystem = this;
                        m_control_panels_forms.Add ( iifc );
                        m_form_iir_filters_control = iifc;

                        ivGUIKernel.ivCursorsMeasuresControl cmc = new ivGUIKernel.ivCursorsMeasuresControl ( );
                        cmc.ElectronicSystem = this;

                        m_control_panels_forms.Add ( cmc );
                        m_form_cursor_measures = cmc;

                        ivF1IOControl digio = new ivF1IOControl ( );
                        digio.ElectronicSystem = this;

                        m_control_panels_forms.Add ( digio );
                        m_form_io_digital = digio;

                        LogicalSignals.GUI.ivF1LogicalSignalsControl lsc = new LogicalSignals.GUI.ivF1LogicalSignalsControl ( );
                        lsc.ElectronicSystem = this;
                        m_control_panels_forms.Add ( lsc );
                                                
                        ivInterfaceGateAlarmsControl iga = new ivInterfaceGateAlarmsControl ( );  
                        iga.ElectronicSystem = this;

        	            m_control_panels_forms.Add(iga);
                        m_form_interface_gate_alarms = iga; 

                        ivThicknessMeasures thc = new ivThicknessMeasures();
                        thc.ElectronicSystem = this;

                        m_control_panels_forms.Add(thc);
                        m_form_thickness_control = thc;

                        //Machine position - Solo se añade si el equipo es de arrays y se están realizando inspecciones by plane o exterior
                        if ( m_wpc_provider != null && m_wpc_provider is ivF1KUKADriver )
                        {
                            // The planning is reached through m_acquisition_manager, so a missing
                            // manager or planning here throws and the catch turns it into false.
                            mutInspectionPlanning.InspectionPlanningType ipt = m_acquisition_manager.Planning.InspectionPlanning.Type;
                            if ( ipt == mutInspectionPlanning.InspectionPlanningType.BY_PLANE || ipt == mutInspectionPlanning.InspectionPlanningType.DE_DETAILS_SPECIFIED )
                            {
                                ivF1MachinePositionControl mpc = new ivF1MachinePositionControl ( );
                                mpc.ElectronicSystem = this;

                                m_control_panels_forms.Add ( mpc );
                                m_form_machine_position_control = mpc;
                            }

                            //Robot interface - este panel se añade si la cinemática es la de FSD
                            ivKUKAControl kuka = new ivKUKAControl ( );
                            kuka.ElectronicSystem = this;
                            m_control_panels_forms.Add ( kuka);
                            m_form_kuka_fsd = kuka;
                        }
                    }
                    catch
                    {
                        // Any exception returns false but leaves the panels created so far in
                        // m_control_panels_forms, each already attached to this system.
                        return false;
                    }
                    break;

                case CONTROLS_PANELS_MODE.Reduced: //Modo cuando no existe licencia
                    try
                    {
                        //F1 Echoes Control
                        ivGUIKernel.ivEchoesControl ec = new ivGUIKernel.ivEchoesControl ( );
                        ec.ElectronicSystem = this;
                        m_control_panels_forms.Add ( ec );
                        m_form_echoes_control = ec;

                        //ivF1 Encoders Control
                        ivF1EncodersControl eless = new ivF1EncodersControl ( );
                        eless.ElectronicSystem = this;
                        m_control_panels_forms.Add ( eless );
                        m_form_encoders_control = eless;

                        ivF1IOControl digio = new ivF1IOControl ( );
                        digio.ElectronicSystem = this;

                        m_control_panels_forms.Add ( digio );
                        m_form_io_digital = digio;

                        LogicalSignals.GUI.ivF1LogicalSignalsControl lsc = new LogicalSignals.GUI.ivF1LogicalSignalsControl ( );
                        lsc.ElectronicSystem = this;
                        m_control_panels_forms.Add ( lsc );

                        ivInterfaceGateAlarmsControl iga = new ivInterfaceGateAlarmsControl ( );  
                        iga.ElectronicSystem = this;

        	            m_control_panels_forms.Add(iga);
                        m_form_interface_gate_alarms = iga;
                        
                        //Machine position - Solo se añade si el equipo es de arrays
                        if ( m_wpc_provider != null && m_wpc_provider is ivF1KUKADriver )
                        {
                            // Same conditions as the Default case: planning type decides only the
                            // machine position panel, the provider type decides both.
                            mutInspectionPlanning.InspectionPlanningType ipt = m_acquisition_manager.Planning.InspectionPlanning.Type;
                            if ( ipt == mutInspectionPlanning.InspectionPlanningType.BY_PLANE || ipt == mutInspectionPlanning.InspectionPlanningType.DE_DETAILS_SPECIFIED )
                            {
                                ivF1MachinePositionControl mpc = new ivF1MachinePositionControl ( );
                                m_form_machine_position_control = mpc;
                                mpc.ElectronicSystem = this;
                                m_control_panels_forms.Add ( mpc );
                            }

                            //Robot interface - este panel se añade si la cinemática es la de FSD
                            ivKUKAControl kuka = new ivKUKAControl ( );
                            kuka.ElectronicSystem = this;
                            m_control_panels_forms.Add ( kuka);
                            m_form_kuka_fsd = kuka;
                        }
                    }
                    catch
                    {
                        // As in the Default case, panels added before the failure stay in the
                        // list.
                        return false;
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// Panels are detached from this system before the list is cleared, so they stop referring
        /// to it. The calibration and general controls are reset when they belong to this list.
        /// </summary>
        public override bool DestroyControlPanelsForms ( )
        {
            m_form_echoes_control = null;
            m_form_encoders_control = null;
            m_form_machine_position_control = null;
            m_form_iir_filters_control = null;
            m_form_thickness_control = null;
            m_form_interface_gate_alarms = null;
            m_form_kuka_fsd = null;

            m_form_io_digital = null;
            m_form_cursor_measures = null;
            // Membership is checked before the list is cleared, because afterwards it could no
            // longer be told whether these two controls came from this list or from the visual
            // one.
            if ( m_control_panels_forms.Contains ( m_general_control ) )
                m_general_control = null;
            if ( m_control_panels_forms.Contains ( m_calibration_control ) )
                m_calibration_control = null;

            // The foreach casts each UserControl to ivPanelControl; an entry of another type would
            // throw InvalidCastException before Clear runs.
            foreach ( ivKernel.ivPanelControl tab in m_control_panels_forms )      
            {
                tab.ElectronicSystem = null;
            }
            m_control_panels_forms.Clear ( );

            return ( true );
        }
        
        public override bool CreateControlPanels ( CONTROLS_PANELS_MODE mode )
        {
            // Mirrors CreateControlPanelsForms for the visual list, using the separate m_panel_*
            // fields, and also adds a data-file panel in both modes. Reduced mode here keeps the
            // channels panel that the forms variant leaves out.
            DestroyControlPanels ( );

            switch ( mode )
            {
                case CONTROLS_PANELS_MODE.Default: //Modo por defecto
                    try
                    {
                        ivF1GeneralControl gc = new ivF1GeneralControl ( );
                        gc.ElectronicSystem = this;

                        m_control_panels_visuals.Add ( gc );
                        // Overwrites the same shared field the forms variant sets, so after both
                        // Create methods this points at the panel built last.
                        m_general_control = gc;

                        ivF1AdvancedF1Control f1adc = new ivF1AdvancedF1Control ( );
                        f1adc.ElectronicSystem = this;
                        m_control_panels_visuals.Add ( f1adc );

                        //F1 Channels Control
                        ivGUIKernel.ivChannelsControl chc = new ivGUIKernel.ivChannelsControl ( );
                        chc.ElectronicSystem = this;

                        m_control_panels_visuals.Add ( chc );

                        //F1 Echoes Control                    
                        ivGUIKernel.ivEchoesControl ec = new ivGUIKernel.ivEchoesControl ( );
                        ec.ElectronicSystem = this;

                        m_control_panels_visuals.Add ( ec );
                        m_panel_echoes_control = ec;

                        //ivF1 Encoders Control
                        ivF1EncodersControl eless = new ivF1EncodersControl ( );
                        eless.ElectronicSystem = this;

                        m_control_panels_visuals.Add ( eless );
                        m_panel_encoders_control = eless;

                        ivF1CalibrationControl calc = new ivF1CalibrationControl ( );
                        calc.ElectronicSystem = this;
                        m_control_panels_visuals.Add ( calc );
                        m_calibration_control = calc;


                        ivF1DiagnosticControl dc = new ivF1DiagnosticControl ( );
                        dc.ElectronicSystem = this;

                        m_control_panels_visuals.Add ( dc );

                        ivF1IIRFilterControl iifc = new ivF1IIRFilterControl ( );
                        iifc.ElectronicSystem = this;
                        m_control_panels_visuals.Add ( iifc );
                        m_panel_iir_filters_control = iifc;

                        ivGUIKernel.ivCursorsMeasuresControl cmc = new ivGUIKernel.ivCursorsMeasuresControl ( );
                        cmc.ElectronicSystem = this;

                        m_control_panels_visuals.Add ( cmc );
                        m_panel_cursor_measures = cmc;
                        
                        ivF1DataFileControl dfc = new ivF1DataFileControl ( );
                        dfc.ElectronicSystem = this;

                        m_control_panels_visuals.Add ( dfc );
                        m_panel_data_files = dfc; 
                        
                        ivF1IOControl digio = new ivF1IOControl ( );
                        digio.ElectronicSystem = this;

                        m_control_panels_visuals.Add ( digio );
                        m_panel_io_digital = digio;

                        LogicalSignals.GUI.ivF1LogicalSignalsControl lsc = new LogicalSignals.GUI.ivF1LogicalSignalsControl ( );
                        lsc.ElectronicSystem = this;
                        m_control_panels_visuals.Add ( lsc );
                        
                        ivInterfaceGateAlarmsControl iga = new ivInterfaceGateAlarmsControl();         
                        iga.ElectronicSystem = this;

        	            m_control_panels_visuals.Add(iga);
                        m_panel_interface_gate_alarms = iga; 
                        
                        ivThicknessMeasures thc = new ivThicknessMeasures();
                        thc.ElectronicSystem = this;

                        m_control_panels_visuals.Add(thc);
                        m_panel_thickness_control = thc;

                        //Machine position - Solo se añade si el equipo es de arrays y se están realizando inspecciones by plane o exterior
                        if ( m_wpc_provider != null && m_wpc_provider is ivF1KUKADriver )
                        {
                            mutInspectionPlanning.InspectionPlanningType ipt = m_acquisition_manager.Planning.InspectionPlanning.Type;
                            if ( ipt == mutInspectionPlanning.InspectionPlanningType.BY_PLANE || ipt == mutInspectionPlanning.InspectionPlanningType.DE_DETAILS_SPECIFIED )
                            {
                                ivF1MachinePositionControl mpc = new ivF1MachinePositionControl ( );
                                mpc.ElectronicSystem = this;

                                m_control_panels_visuals.Add ( mpc );
                                m_panel_machine_position_control = mpc;
                            }

                            //Robot interface - este panel se añade si la cinemática es la de FSD
                            ivKUKAControl kuka = new ivKUKAControl ( );
                            kuka.ElectronicSystem = this;
                            m_control_panels_visuals.Add ( kuka);
                            m_panel_kuka_fsd = kuka;
                        }
                    }
                    catch
                    {
                        // Panels added before the exception stay in m_control_panels_visuals,
                        // already attached to this system.
                        return false;
                    }
                    break;

                case CONTROLS_PANELS_MODE.Reduced: //Modo cuando no existe licencia
                    try
                    {
                        //F1 Channels Control
                        ivGUIKernel.ivChannelsControl chc = new ivGUIKernel.ivChannelsControl ( );
                        chc.ElectronicSystem = this;
                        m_control_panels_visuals.Add ( chc );  

                        //F1 Echoes Control
                        ivGUIKernel.ivEchoesControl ec = new ivGUIKernel.ivEchoesControl ( );
                        ec.ElectronicSystem = this;
                        m_control_panels_visuals.Add ( ec );
                        m_panel_echoes_control = ec;

                        //ivF1 Encoders Control
                        ivF1EncodersControl eless = new ivF1EncodersControl ( );
                        eless.ElectronicSystem = this;
                        m_control_panels_visuals.Add ( eless );
                        m_panel_encoders_control = eless;

                        //ivF1 DataFiles Control
                        ivF1DataFileControl dfc = new ivF1DataFileControl ( );
                        dfc.ElectronicSystem = this;
                        m_control_panels_visuals.Add ( dfc );
                        m_panel_data_files = dfc; 

                        ivF1IOControl digio = new ivF1IOControl ( );
                        digio.ElectronicSystem = this;

                        m_control_panels_visuals.Add ( digio );
                        m_panel_io_digital = digio;

                        LogicalSignals.GUI.ivF1LogicalSignalsControl lsc = new LogicalSignals.GUI.ivF1LogicalSignalsControl ( );
                        lsc.ElectronicSystem = this;
                        m_control_panels_visuals.Add ( lsc );
                        
                        ivInterfaceGateAlarmsControl iga = new ivInterfaceGateAlarmsControl();
                        iga.ElectronicSystem = this;

        	            m_control_panels_visuals.Add(iga);
                        m_panel_interface_gate_alarms = iga; 
                        
                        //Machine position - Solo se añade si el equipo es de arrays
                        if ( m_wpc_provider != null && m_wpc_provider is ivF1KUKADriver )
                        {
                            mutInspectionPlanning.InspectionPlanningType ipt = m_acquisition_manager.Planning.InspectionPlanning.Type;
                            if ( ipt == mutInspectionPlanning.InspectionPlanningType.BY_PLANE || ipt == mutInspectionPlanning.InspectionPlanningType.DE_DETAILS_SPECIFIED )
                            {
                                ivF1MachinePositionControl mpc = new ivF1MachinePositionControl ( );
                                mpc.ElectronicSystem = this;
                                m_control_panels_visuals.Add ( mpc );
                                m_panel_machine_position_control = mpc;
                            }

                            //Robot interface - este panel se añade si la cinemática es la de FSD
                            ivKUKAControl kuka = new ivKUKAControl ( );
                            kuka.ElectronicSystem = this;
                            m_control_panels_visuals.Add ( kuka);
                            m_panel_kuka_fsd = kuka;
                        }
                    }
                    catch
                    {
                        return false;
                    }
                    break;
            }

            return true;
        }

        public override bool DestroyControlPanels ( )
        {
            // The typed references are cleared first so none of them still points at a panel that
            // is about to leave the list.
            m_panel_echoes_control = null;
            m_panel_encoders_control = null;
            m_panel_machine_position_control = null;
            m_panel_iir_filters_control = null;
            m_panel_data_files = null;
            m_panel_io_digital = null;
            m_panel_interface_gate_alarms = null;
            m_panel_thickness_control = null;
            m_panel_kuka_fsd = null;
            if ( m_control_panels_visuals.Contains ( m_general_control ) )
                m_general_control = null;
            if ( m_control_panels_visuals.Contains ( m_calibration_control ) )
                m_calibration_control = null;

            // Same cast rule as in DestroyControlPanelsForms: every entry must be an
            // ivPanelControl for the loop to finish and reach Clear.
            foreach ( ivKernel.ivPanelControl tab in m_control_panels_visuals )
            {
                tab.ElectronicSystem = null;
            }
            m_control_panels_visuals.Clear ( );

            return ( true );
        }

        //Provisionalmente aqui las funciones de creación de planos luego se deberán de adaptar a lo que diga el driver.
        public mutMetaChannel RegisterMetaChannel ( string name )
        {
            // Forwards to the base overload with this system's object factory, so the created meta
            // channel is whatever that factory builds; RegisterMetachannel casts the result to
            // ivF1MetaChannel.
            return ( RegisterMetaChannel ( name, m_factory_object ) );
        }

        /// <summary>
        /// Chooses the meta channel a channel records to. With OneFilePerChannel each call
        /// registers a new meta channel named after the channel label. Otherwise registered
        /// projects are searched in order and the first compatible one is reused, so several
        /// channels share one file. Only when none matches is a new one created and given a file
        /// path.
        /// </summary>
        private ivF1MetaChannel RegisterMetachannel ( ivF1ChannelTable channel, TechniqueType technique, ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS trigger, bool array_channel )
        {
            ivF1MetaChannel mc = null;

            if ( OneFilePerChannel )
            {
                mc = ( ivF1MetaChannel ) RegisterMetaChannel ( channel.Label, m_factory_object );
				mc.Array = array_channel;
                // This branch returns before any directory or FileName handling, so its meta
                // channels get no file name from this method.
                mc.SignalMode = channel.SignalMode;
                mc.Technique = technique;
                mc.TriggerFlags = trigger;
				mc.AcquisitionSystem = this;
                return ( mc );
            }

            foreach ( mutAppProject project in m_acquisition_manager.RegisteredAcquisitionProjects)
            {
                // Each registered project's MetaChannel is cast to ivF1MetaChannel, so a project
                // whose meta channel is another type makes this cast throw.
                mc = ( ivF1MetaChannel ) project.MetaChannel;
                // Compatibility is tested on trigger flags, technique and signal mode; the first
                // match wins even if a later project would also fit.
                if ( mc.IsCompatible ( trigger, technique, channel.SignalMode, true ) )
                    return ( mc );
            }

            // The name comes from the project count: with 2 projects registered the new meta
            // channel is named File 3.
            string shortProjectName = string.Format ( "File {0}", m_acquisition_manager.RegisteredAcquisitionProjects.Count + 1 );
            mc = ( ivF1MetaChannel ) RegisterMetaChannel ( shortProjectName, m_factory_object );
            mc.Array = array_channel;
            mc.SignalMode = channel.SignalMode;
            mc.Technique = technique;
            mc.TriggerFlags = trigger;
            mc.AcquisitionSystem = this;

            // The target folder is built in two optional steps: the piece identifier folder under
            // DataPath, then the planning data folder under that, each applied and created only
            // when its name is non-empty.
            string PiecePath = ( mc.Project.DirectoryPaths.DataPath + "\\" + mc.Project.Piece.Identifier );
            string RawDataPath = mc.Project.DirectoryPaths.DataPath;

            if ( ! string.IsNullOrEmpty ( mc.Project.Piece.Identifier ) )
                RawDataPath = PiecePath;
  
            if ( ! string.IsNullOrEmpty ( mc.Project.Piece.Identifier ) )
                if ( ! System.IO.Directory.Exists ( PiecePath ) )
                    System.IO.Directory.CreateDirectory ( PiecePath );

            // For example, DataPath root, Identifier P7 and an empty DataFolder give RawDataPath
            // root\P7. PiecePath then becomes root\P7\ but is neither used nor created, since the
            // DataFolder checks fail.
            PiecePath = RawDataPath + "\\" + mc.Project.InspectionPlanning.DataFolder;

            if ( ! string.IsNullOrEmpty ( mc.Project.InspectionPlanning.DataFolder ) )
                RawDataPath = PiecePath;
            
            if ( ! string.IsNullOrEmpty ( mc.Project.InspectionPlanning.DataFolder ) )
                if ( ! System.IO.Directory.Exists ( PiecePath ) )
                    System.IO.Directory.CreateDirectory ( PiecePath );

            // The file name is folder\project name.technique.iaf; continuing the example, project
            // File 3 gives root\P7\File 3.<technique name>.iaf, where the technique part is the
            // enum value's name.
            mc.FileName = string.Format ( "{0}\\{1}.{2}.iaf", RawDataPath, mc.Project.Name, mc.Technique.ToString ( ) );

            return ( mc );
        }
        #endregion
    } 
}
