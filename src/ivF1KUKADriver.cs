using mutKernel;
using mutApplication;
using WutKernel;
using WivF1;
using System.Xml;
using System;
using ivF1;

namespace ivF1
{
    /// <summary>
    /// ivF1KUKADriver manages the connection with a KUKA force sensor
    /// through the F1 acquisition system.
    /// </summary>
    public class ivF1KUKADriver : mutWorldCoordinatesProvider
    {
        /// <summary>
        /// Represent the parent object, that is an instace of ivF1 object.
        /// </summary>
        protected ivF1 m_acquisition_system;
        /// <summary>
        /// Reference to the wrapper object
        /// </summary>
        protected WWorldCoordinatesProvider m_wrapper;

        /// <summary>
        /// These three hold the board objects behind ClockEncoderId, TriggerEncoderId and
        /// ScanActiveInputId; the ids are only stored and serialized here, so changing an id does
        /// not rebind these fields.
        /// </summary>
        private ivF1EncoderInBoard m_clock;
        private ivF1EncoderInBoard m_trigger;
        private ivF1DigitalInputInBoard m_scan_active;
        /// <summary>
        /// Sets the parent element for this position provider.
        /// The parent is an instace of ivF1
        /// </summary>
        public ivF1 AcquisitionSystem
        { set { m_acquisition_system = value; } }

        /// <summary>
        /// Set or Get the configuration file for this driver
        /// </summary>
        public override string ConfigurationFile
        {
            // The configuration file lives in the wrapper, so reading this before a wrapper is set
            // throws; the constructor always creates one.
            get { return m_wrapper.ConfigurationFile; }
            set { m_wrapper.ConfigurationFile = value; }
        }

        /// <summary>
        /// Return the corresponding wrapper object
        /// </summary>
        public override WutKernel.WWorldCoordinatesProvider Wrapper
        { get { return m_wrapper; } set { m_wrapper = value; } }

        /// <summary>
        /// This and the other casts assume Wrapper holds a WivF1KUKADriver; assigning any other
        /// WWorldCoordinatesProvider through the Wrapper setter makes every cast property throw
        /// InvalidCastException.
        /// </summary>
        public override string AuxiliaryPath
        { get { return ((WivF1.WivF1KUKADriver)m_wrapper).AuxiliaryPath; } set { ((WivF1.WivF1KUKADriver)m_wrapper).AuxiliaryPath = value; } }
        /// <summary>
        /// Constructs an instance of the driver without initializing members.
        /// </summary>
        public ivF1KUKADriver()
        {
            // The wrapper is created here so every property that forwards to it works right after
            // construction, before any configuration is loaded.
            m_provider_type = PROVIDER_TYPE.PROVIDER_HARDWARE_JOB;
            m_wrapper = new WivF1.WivF1KUKADriver();
        }

        /// <summary>
        /// This method can be used on non-translation modes to enable the FSD hardware, so the tool can be moved
        /// without causing a control mode shift.
        /// </summary>
        public void EnableFSD(bool enable)
        {
            ((WivF1.WivF1KUKADriver)m_wrapper).EnableFSD(enable);
        }

        /// <summary>
        /// This method returns the last known state of the KUKA FSD force-torque sensor
        /// </summary>
        public WivF1.WivF1KUKADriver.WFSD_STATE GetState()
        {
            return ((WivF1.WivF1KUKADriver)m_wrapper).GetState();
        }

        /// <summary>
        /// Returns the id for the encoder assigned to the clock sensor
        /// of the FSD driver
        /// </summary>
        public int ClockEncoderId
        {
            get;set;
        }

        /// <summary>
        /// Returns the id for the trigger encoder for the FSD controller
        /// </summary>
        public int TriggerEncoderId { get; set; }

        /// <summary>
        /// Returns the id for the digital input used as scan activation in case one is defined.
        /// </summary>
        public int ScanActiveInputId { get; set; }

        /// <summary>
        /// Return the position of the clock encoder inside the frame position of the sensor
        /// </summary>
        public int ClockFramePosition
        {
            // Frame positions are stored only in the wrapper; SolveIdentifiers overwrites them
            // whenever Clock, Trigger or ScanActive change.
            get { return ((WivF1.WivF1KUKADriver)m_wrapper).ClockFramePosition; }
            set { ((WivF1.WivF1KUKADriver)m_wrapper).ClockFramePosition = value; }

        }

        /// <summary>
        /// Return the position of the trigger encoder inside the frame position of the sensor.
        /// </summary>
        public int TriggerFramePosition
        {
            get { return ((WivF1.WivF1KUKADriver)m_wrapper).TriggerFramePosition; }
            set { ((WivF1.WivF1KUKADriver)m_wrapper).TriggerFramePosition = value; }
        }

        /// <summary>
        /// Return the position of the Scan active digital input of the sensor inside the
        /// input array.
        /// </summary>
        public int ScanActiveFramePosition
        {
            get { return ((WivF1.WivF1KUKADriver)m_wrapper).ScanActiveFramePosition; }
            set { ((WivF1.WivF1KUKADriver)m_wrapper).ScanActiveFramePosition = value; }

        }
        
        /// <summary>
        /// Serialization function.
        /// </summary>
        public override XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            // The node is tagged version "1"; DeSerialize only reads members of that version.
            XmlNode node = mutXMLTools.AddObjectNode("KUKADriver", "1", this.GetType(), doc);

            // The variable is reused for every attribute; each value is written with ToString, and
            // AssignMembers reads it back by the same attribute name, so renaming one side
            // silently drops that setting on load.
            XmlAttribute a_error = mutXMLTools.CreateAttribute("ClockEncoder", node, doc);
            a_error.Value = ClockEncoderId.ToString();

            a_error = mutXMLTools.CreateAttribute("TriggerEncoder", node, doc);
            a_error.Value = TriggerEncoderId.ToString();

            a_error = mutXMLTools.CreateAttribute("ActiveScanInput", node, doc);
            a_error.Value = ScanActiveInputId.ToString();

            a_error = mutXMLTools.CreateAttribute("ClockFramePosition", node, doc);
            a_error.Value = ClockFramePosition.ToString();

            a_error = mutXMLTools.CreateAttribute("TriggerFramePosition", node, doc);
            a_error.Value = TriggerFramePosition.ToString();

            a_error = mutXMLTools.CreateAttribute("ScanActiveFramePosition", node, doc);
            a_error.Value = ScanActiveFramePosition.ToString();

            // ACQMode is written as the enum name and read back with Enum.Parse, so renaming an
            // enum member breaks loading of saved files for that value.
            a_error = mutXMLTools.CreateAttribute("ACQPeriod", node, doc);
            a_error.Value = ACQPeriod.ToString();

            a_error = mutXMLTools.CreateAttribute("ACQMode", node, doc);
            a_error.Value = ACQMode.ToString();

            a_error = mutXMLTools.CreateAttribute("PositionGrid", node, doc);
            a_error.Value = PositionGrid.ToString();

            // The node is attached to parent only after all attributes are set, and is also
            // returned so callers can add children.
            parent.AppendChild(node);
            return node;
        }

        /// <summary>
        /// Deserialization function.
        /// </summary>
        public override XmlNode DeSerialize(XmlNode parent)
        {
            XmlNode parent_node = null;
            // parent_node receives the matching child found under parent; it stays null if
            // VerifyNode finds nothing, and that null is returned.
            int tag = mutXMLTools.VerifyNode(parent, "KUKADriver", ref parent_node);

            if (tag == 1)
            {
                // Any other verification result leaves all current settings untouched.
                AssignMembers(parent_node);
            }
            return parent_node;
        }

        /// <summary>
        /// Members assigner from former serializations
        /// </summary>
        protected void AssignMembers(XmlNode parent)
        {
            int encoder_id;
            uint position_grid;

            // The three ids are reset to -1 first so a missing or unparsable attribute means "not
            // assigned" rather than keeping a previous value. Frame positions and acquisition
            // settings are not reset and keep their old values in that case.
            ClockEncoderId = -1;
            TriggerEncoderId = -1;
            ScanActiveInputId = -1;
            XmlAttribute attribute;

            attribute = parent.Attributes["ClockEncoder"];
            if (attribute != null)
            {
                if (int.TryParse(attribute.Value, out encoder_id)) ClockEncoderId = encoder_id;
            }

            attribute = parent.Attributes["TriggerEncoder"];
            if (attribute != null)
            {
                if (int.TryParse(attribute.Value, out encoder_id)) TriggerEncoderId = encoder_id;
            }

            attribute = parent.Attributes["ActiveScanInput"];
            if (attribute != null)
            {
                if (int.TryParse(attribute.Value, out encoder_id)) ScanActiveInputId = encoder_id;
            }

            attribute = parent.Attributes["ClockFramePosition"];
            if (attribute != null)
            {
                if (int.TryParse(attribute.Value, out encoder_id)) ClockFramePosition = encoder_id;
            }

            attribute = parent.Attributes["TriggerFramePosition"];
            if (attribute != null)
            {
                if (int.TryParse(attribute.Value, out encoder_id)) TriggerFramePosition = encoder_id;
            }

            attribute = parent.Attributes["ScanActiveFramePosition"];
            if (attribute != null)
            {
                if (int.TryParse(attribute.Value, out encoder_id)) ScanActiveFramePosition = encoder_id;
            }

            attribute = parent.Attributes["ACQPeriod"];
            if (attribute != null)
            {
                // ACQPeriod is read as uint, so a negative or non-numeric value is ignored and the
                // current period kept.
                if (uint.TryParse(attribute.Value, out position_grid)) ACQPeriod = position_grid;
            }

            attribute = parent.Attributes["ACQMode"];
            if (attribute != null)
            {
                // An unknown mode name makes Enum.Parse throw; it is swallowed so the rest of the
                // settings still load with the current mode kept. A numeric string is accepted by
                // Enum.Parse even if it matches no named member.
                try
                {
                    ACQMode = (WivF1.WivF1KUKADriver.WFSD_ACQ_MODE)Enum.Parse(typeof(WivF1.WivF1KUKADriver.WFSD_ACQ_MODE), attribute.Value);
                }
                catch
                {
                }
            }


            attribute = parent.Attributes["PositionGrid"];
            if (attribute != null)
            {
                if (uint.TryParse(attribute.Value, out position_grid)) PositionGrid = position_grid;
            }
        }

        /// <summary>
        /// This function forces the driver to syncronize the current data from the hardware
        /// it should be invoked prior to use GetAuxPosition or GetAuxRawData to keep the syncronization
        /// in time with the other position controllers.
        /// </summary>
        /// <returns>True if the syncronization was succesfull</returns>
        public override bool Syncronize()
        {
            // Reports the wrapper's own result.
            return ((WivF1.WivF1KUKADriver)m_wrapper).Syncronize();

        }

        /// <summary>
        /// A parent obeject of this type must be able to solve the identifiers of related object. In this case
        /// the object will solve the frame positions of some related variables (encoders, inputs, etc).
        /// </summary>
        public override void SolveIdentifiers()
        {
            

            // Without a parent system the frame positions cannot be resolved, so they keep their
            // previous values.
            if (m_acquisition_system == null)
            {
                return;
            }

            // -1 marks an input that is unassigned or disabled; it stays -1 when the assigned
            // object is not found in the list.
            ClockFramePosition = -1;
            TriggerFramePosition = -1;
            ScanActiveFramePosition = -1;


            
            // Find frame position for the clock encoder, we only count the active encoders

            int position = 0;
            // Frame position is the index among enabled encoders only. Example: encoders [A
            // enabled, B disabled, C enabled] give C position 1, and B gets no position even if
            // assigned.
            for (int i = 0; i < m_acquisition_system.Encoders.Count; i++)
            {
                ivF1EncoderInBoard encoder = m_acquisition_system.Encoders[i];

                // Clock and trigger can share an encoder; both positions are then set to the same
                // value.
                if ((m_clock != null) && (encoder == m_clock) && (encoder.Encoder.Enable))
                {
                    ClockFramePosition = position;
                   
                }
                if ((m_trigger != null) && (encoder == m_trigger) && (encoder.Encoder.Enable))
                {
                    TriggerFramePosition = position;
                }


                // The counter advances after the comparison so the current encoder gets the count
                // of enabled encoders before it.
                if (encoder.Encoder.Enable)
                    position++;

            }

            // Find frame for the active scan. We only count the active inputs
            position = 0;
            // Same rule as for encoders: only enabled digital inputs take a slot in the input
            // frame.
            foreach (ivF1DigitalInputInBoard input in m_acquisition_system.DigitalInputs)
            {

                if ((m_scan_active != null) && (input == m_scan_active) && (input.Input.Enable))
                {
                    ScanActiveFramePosition = position;
                }

                if (input.Input.Enable)
                    position++;
            }


           
        }

        /// <summary>
        /// Sets or Gets the encoder in charge for the clock 
        /// </summary>
        public ivF1EncoderInBoard Clock
        {
            get { return m_clock; }
            set
            {
                // Assigning the same object again does nothing, so SolveIdentifiers only runs on
                // an actual change.
                if (m_clock != value)
                {
                    m_clock = value;

                    // Module is set to the board of the last assigned channel, so clock, trigger
                    // and scan-active are expected on the same board; the last assignment decides
                    // it.
                    if (m_clock != null)
                    {
                        ((WivF1.WivF1KUKADriver)m_wrapper).Clock = m_clock.Encoder.Wrapper;
                        ((WivF1.WivF1KUKADriver)m_wrapper).Module = m_clock.Board.Wrapper;
                        
                    }
                    else ((WivF1.WivF1KUKADriver)m_wrapper).Clock = null;
                    // Positions are recomputed after the wrapper is updated, since a changed
                    // channel shifts nothing else but its own frame position.
                    SolveIdentifiers();
                }
            }
        }
        public bool IsSyncronized()
        {
            return ((WivF1.WivF1KUKADriver)m_wrapper).IsSyncronized();
        }
        public bool IsConnected()
        {
            return ((WivF1.WivF1KUKADriver)m_wrapper).IsConnected();
        }
        public bool IsEnabled()
        {
            return ((WivF1.WivF1KUKADriver)m_wrapper).IsEnabled();
        }
        /// <summary>
        /// Sets or Gets the encoder in charge for the trigger 
        /// </summary>
        public ivF1EncoderInBoard Trigger
        {
            get { return m_trigger; }
            set
            {
                if (m_trigger != value)
                {
                    m_trigger = value;

                    if (m_trigger != null)
                    {
                        ((WivF1.WivF1KUKADriver)m_wrapper).Trigger = m_trigger.Encoder.Wrapper;
                        ((WivF1.WivF1KUKADriver)m_wrapper).Module = m_trigger.Board.Wrapper;

                    }
                    else ((WivF1.WivF1KUKADriver)m_wrapper).Trigger = null;
                    SolveIdentifiers();
                }
            }

        }

        /// <summary>
        /// Set or Gets the digital input in charge for the active scan input
        /// </summary>
        public ivF1DigitalInputInBoard ScanActive
        {
            get
            { return m_scan_active; }
            set
            {
                if (m_scan_active != value)
                {
                    m_scan_active = value;

                    if (m_scan_active != null)
                    {
                        ((WivF1.WivF1KUKADriver)m_wrapper).ScanActive = m_scan_active.Input.Wrapper;
                        ((WivF1.WivF1KUKADriver)m_wrapper).Module = m_scan_active.Board.Wrapper;
                    }
                    else ((WivF1.WivF1KUKADriver)m_wrapper).ScanActive = null;
                    SolveIdentifiers();
                }
            }

        }

        /// <summary>
        /// The UDP timeout is forwarded to the wrapper but is not serialized, so it is not restored
        /// on load.
        /// </summary>
        public uint TimeoutUdp
        {
            get { return ((WivF1.WivF1KUKADriver)m_wrapper).TimeoutUdp; }
            set { ((WivF1.WivF1KUKADriver)m_wrapper).TimeoutUdp = value; }
        }

        public WivF1.WivF1KUKADriver.WFSD_ACQ_MODE ACQMode
        {
            get { return ((WivF1.WivF1KUKADriver)m_wrapper).ACQMode; }
            set { ((WivF1.WivF1KUKADriver)m_wrapper).ACQMode = value; }
        }

        public uint ACQPeriod
        {
            get { return ((WivF1.WivF1KUKADriver)m_wrapper).ACQPeriod; }
            set { ((WivF1.WivF1KUKADriver)m_wrapper).ACQPeriod = value; }
        }

        public uint PositionGrid
        {
            get { return ((WivF1.WivF1KUKADriver)m_wrapper).PositionGrid; }
            set { ((WivF1.WivF1KUKADriver)m_wrapper).PositionGrid = value; }
        }
        #region mutExternalsystemLink Implementation
        /// <summary>
        /// Connect to the current defined configuration file.
        /// </summary>
        public override bool Connect()
        {
            return m_wrapper.Connect();
        }

        /// <summary>
        /// Disconnetfrom the current driver
        /// </summary>
        public override bool Disconnect()
        {
            return m_wrapper.Disconnect();
        }

        #endregion



    }
}
