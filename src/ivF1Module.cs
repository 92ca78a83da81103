/*
 * Mirrors a native F1 module tree, reached through a WivF1Module wrapper, as managed objects:
 * CreateConfiguration reads the wrapper's LEDs, FC inputs and outputs, timers, module info and
 * child modules, and builds one managed object for each. Setting Wrapper clears the old wrapper's
 * collections and then rebuilds everything, and setting Equipment pushes the equipment down the
 * child tree. Serialization writes an F1Module element holding attributes, module info, LEDs and
 * the Rx timer, then nests each child's element inside it. Deserialization restores LEDs by
 * position and the Rx timer, then finds the owning FSC element and each child's element by XPath
 * and recurses into the child.
 */
using System;
using System.Collections.Generic;
using ivKernel;
using ivGUIKernel;
using System.Windows.Forms;
using mutApplication;
using System.Xml;
using ivF1.DriverApi.Implementations;
using mutKernel;
using System.ComponentModel;
using WivF1;
using System.Drawing.Design;

namespace ivF1
{
    /// <summary>
    /// Concrete subclasses supply NodeName, AllowedTxModules and GetNumberOfDigitalInputs; most
    /// other properties read and write through m_wrapper, so the wrapper must be set before they
    /// are used.
    /// </summary>
    public abstract class ivF1Module : ivF1HighLevelProgrammable, ivProgrammableResource, mutISerializable
    {
        /// <summary>
        /// Read by CreateConfiguration when it sets up children and by
        /// AssignDefaultProbeIfStandaloneMode; it is still null while the wrapper constructor runs.
        /// </summary>
        protected ivF1 m_equipment;
        /// <summary>
        /// CreateConfiguration replaces this with a new ivF1Driver built around the wrapper's
        /// driver, so a driver passed to the constructor only lasts until a wrapper is applied.
        /// </summary>
        protected ivF1Driver m_driver;
        protected WivF1Module m_wrapper;
        protected ivElectronicList<ivLed> m_leds;
        protected List<ivOutputFC> m_fc_outputs;
        protected List<ivInputFC> m_fc_inputs;
        protected ivInfoModuleF1 m_info_module;
        /// <summary>
        /// Managed children, built from the wrapper's child modules; wrapper modules of a type the
        /// switch in CreateConfiguration does not handle get no entry, so positions here can differ
        /// from wrapper indices.
        /// </summary>
        protected List<ivF1Module> m_modules;
        protected ivTimer m_timer_tx;
        protected ivTimer m_timer_rx;
        protected ivF1AlarmError m_alarm_error;
        protected XmlNode m_fsc_node;

        /// <summary>
        /// Setting this recurses, so one assignment at the root reaches every module that is
        /// already in m_modules; modules added later through AddModule are not updated.
        /// </summary>
        public ivF1 Equipment
        {
            get { return this.m_equipment; }
            set
            {
                this.m_equipment = value;

                if (m_modules != null)
                    foreach (ivF1Module module in m_modules)
                        module.Equipment = value;
            }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Browsable(false)]
        public virtual WivF1Module Wrapper
        {
            get { return this.m_wrapper; }
            // The old wrapper's collections are cleared before m_wrapper is replaced, because the
            // Clear helpers act on the current m_wrapper. CreateConfiguration runs even when the
            // same wrapper is assigned again, and it reads value.Driver, so value must not be
            // null.
            set
            {
                if (this.m_wrapper != value)
                {
                    ClearModules();
                    ClearLeds();
                    ClearFCOutputs();
                    ClearFCInputs();
                    this.m_wrapper = value;
                }
                CreateConfiguration();
            }
        }
        #region Constructor
        /// <summary>
        /// Only the driver is stored; the wrapper, the collections and the timers stay null until
        /// Wrapper is set.
        /// </summary>
        public ivF1Module(ivF1Driver driver)
        {
            m_driver = driver;
        }
        
        /// <summary>
        /// CreateConfiguration runs here before any Equipment is assigned, so children start with
        /// null equipment and no default probe is added.
        /// </summary>
        public ivF1Module(WivF1.WivF1Module wrapper)
        {
            this.m_wrapper = wrapper;
            CreateConfiguration();
        }
        /// <summary>
        /// Only the equipment is copied from right. m_modules is still null, so nothing is
        /// propagated, and the wrapper and collections stay unset.
        /// </summary>
        public ivF1Module(ivF1Module right)
        {
            this.Equipment = right.m_equipment;
        }
        #endregion

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ivElectronicList<ivLed> Leds
        {
            get { return this.m_leds; }
            set { this.m_leds = value; }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Category("F1 Module")]
        [DisplayName("Driver")]
        [ReadOnly(true)]
        [Browsable(false)]
        public ivF1Driver Driver
        {
            get { return this.m_driver; }
            set { this.m_driver = value; }
        }

        public abstract int GetNumberOfDigitalInputs();


        [Category("F1 Module")]
        [DisplayName("Identifier")]
        [ReadOnly(true)]
        [Browsable(false)]
        public uint Id
        {
            get { return this.m_wrapper.Id; }
            set { this.m_wrapper.Id = value; }
        }

        [Category("F1 Module")]
        [DisplayName("FSC Identifier")]
        [ReadOnly(true)]
        [Browsable(false)]
        public uint FSCId
        {
            get { return this.m_wrapper.FSCId; }
            set { this.m_wrapper.FSCId = value; }
        }
        
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Category("F1 Module")]
        [DisplayName("Timer Tx")]
        [Browsable(true)]
        public ivTimer TimerTx
        {
            get { return this.m_timer_tx; }
            set { this.m_timer_tx = value; }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Category("F1 Module")]
        [DisplayName("Timer Rx")]
        [Browsable(true)]
        public ivTimer TimerRx
        {
            get { return this.m_timer_rx; }
            set { this.m_timer_rx = value; }
        }

        [Category("F1 Module")]
        [DisplayName("Temperature Tx")]
        [Browsable(true)]
        [ReadOnly(true)]
        public double TemperatureTx
        {
            get { return this.m_wrapper.TemperatureTx; }
            set { this.m_wrapper.TemperatureTx = value; }
        }
        
        [Category("F1 Module")]
        [DisplayName("Temperature Rx")]
        [Browsable(true)]
        [ReadOnly(true)]
        public double TemperatureRx
        {
            get { return this.m_wrapper.TemperatureRx; }
            set { this.m_wrapper.TemperatureRx = value; }
        }

        [Category("F1 Module")]
        [DisplayName("Module type")]
        [ReadOnly(true)]
        [Browsable(false)]
        public WF1_MODULE_TYPE ModuleType
        {
            get { return this.m_wrapper.ModuleType; }
            set { this.m_wrapper.ModuleType = value; }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Category("F1 Module")]
        [DisplayName("Module information")]
        [ReadOnly(true)]
        [Browsable(true)]
        public ivInfoModuleF1 InfoModule
        {
            get { return this.m_info_module; }
            set { this.m_info_module = value; }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Category("F1 Module")]
        [DisplayName("Alarm Error")]
        [ReadOnly(true)]
        [Browsable(true)]
        public ivF1AlarmError AlarmError
        {
            get { return this.m_alarm_error; }
            set { this.m_alarm_error = value; }
        }

        /// <summary>
        /// Reports the wrapper's count, which is also the count CreateConfiguration used to fill
        /// m_leds; replacing the list through Leds can make the two differ.
        /// </summary>
        public uint GetNumLeds()
        {
            return this.m_wrapper.GetNumLeds();
        }

        public uint GetNumFCOutputs()
        {
            return this.m_wrapper.GetNumFCOutputs();
        }


        public uint GetNumFCInputs()
        {
            return this.m_wrapper.GetNumFCInputs();
        }

        private ivLed GetLed(int index)
        {
            return this.m_leds[index];
        }

        protected void ClearLeds()
        {
            if (this.m_wrapper != null)
                this.m_wrapper.ClearLeds();
        }

        protected void ClearFCOutputs()
        {
            if (this.m_wrapper != null)
                this.m_wrapper.ClearFCOutputs();
        }

        protected void ClearFCInputs()
        {
            if (this.m_wrapper != null)
                this.m_wrapper.ClearFCInputs();
        }

        /// <summary>
        /// Throws if CreateConfiguration has not run yet, because m_modules is only allocated
        /// there.
        /// </summary>
        public int ModulesNumber
        {
            get { return m_modules.Count; }
        }

        /// <summary>
        /// The index applies to m_modules, not to the wrapper's child list, and an out-of-range
        /// value throws.
        /// </summary>
        public ivF1Module GetModule(uint index)
        {
            return this.m_modules[(int)index];
        }

        /// <summary>
        /// Empties both the wrapper's child list and the managed one so that they stay in step.
        /// </summary>
        public void ClearModules()
        {
            if (this.m_wrapper != null)
                this.m_wrapper.ClearModules();

            if (this.m_modules != null)
                this.m_modules.Clear();
        }
        
        /// <summary>
        /// Adds to both the managed list and the wrapper so that they stay parallel; module.Wrapper
        /// must already be set, and the new module does not receive this module's Equipment.
        /// </summary>
        public void AddModule(ivF1Module module)
        {
            this.m_modules.Add(module);
            this.m_wrapper.AddModule(module.Wrapper);
        }


        /// <summary>
        /// Allocates new collections rather than clearing the old ones, so references held to the
        /// previous lists stop tracking this module. Every item is built by index from 0 to the
        /// count the wrapper reports, so the order matches the wrapper.
        /// </summary>
        protected virtual void CreateConfiguration()
        {
            m_driver = new ivF1Driver(this.m_wrapper.Driver);
            m_modules = new List<ivF1Module>();
            m_leds = new ivElectronicList<ivLed>();
            m_fc_inputs = new List<ivInputFC>();
            m_fc_outputs = new List<ivOutputFC>();
            m_info_module = new ivInfoModuleF1(this.m_wrapper.GetInfoModule());
            m_timer_tx = new ivTimer(this.m_wrapper.TimerTx);
            m_timer_rx = new ivTimer(this.m_wrapper.TimerRx);

            for (uint j=0; j<this.m_wrapper.GetNumFCOutputs(); j++)
            {
                ivOutputFC o = new ivOutputFC();
                o.Wrapper = m_wrapper.GetOutputFC(j);
                this.m_fc_outputs.Add(o);
            }

            for (uint j = 0; j < this.m_wrapper.GetNumFCInputs(); j++)
            {
                ivInputFC o = new ivInputFC();
                o.Wrapper = m_wrapper.GetInputFC(j);
                this.m_fc_inputs.Add(o);
            }

            for (uint j = 0; j < this.m_wrapper.GetNumLeds(); j++)
            {
                // The same wrapper LED is passed both to the constructor and to the Wrapper
                // property.
                ivLed l = new ivLed(this.m_wrapper.GetLed(j));
                l.Wrapper = this.m_wrapper.GetLed(j);
                this.m_leds.Add(l);
            }

            // Each child wrapper is cast to the concrete wrapper type matching its ModuleType and
            // wrapped in the matching managed class; types not listed in the switch are skipped.
            for (uint j = 0; j < this.m_wrapper.GetNumModules(); j++)
            {
                WivF1.WivF1Module current = this.m_wrapper.GetModule(j);
                
                switch (current.ModuleType)
			    {
                    case WF1_MODULE_TYPE.WF1_MODULE_NOBOARD:
                        ivNoBoard f = new ivNoBoard((WivF1.WivNoBoard)current);
                        f.Equipment = m_equipment;
                        this.m_modules.Add(f);
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8: //8925
                        ivFPR8 fpr8 = new ivFPR8((WivF1.WivFPR8)current);
                        fpr8.Equipment = m_equipment;
                        this.m_modules.Add(fpr8);
                        break;           
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8A: //8931
                        ivFPR8A fpr8a = new ivFPR8A((WivF1.WivFPR8A)current);
                        fpr8a.Equipment = m_equipment;
                        this.m_modules.Add(fpr8a);
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FTT2: //8931
                        ivFTT2 ftt2 = new ivFTT2((WivF1.WivFTT2)current);
                        ftt2.Equipment = m_equipment;
                        this.m_modules.Add(ftt2);
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1://8949
                        ivFPRHF1 g = new ivFPRHF1((WivF1.WivFPRHF1)current);
                        g.Equipment = m_equipment;
                        this.m_modules.Add(g);
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                        var phasedArrayModule = new ivFPA128M((WivFPA128M)current);
                        phasedArrayModule.Equipment = m_equipment;
                        this.m_modules.Add(phasedArrayModule);
                        // Called after the module is added, and it only has an effect when
                        // m_equipment was already set before this configuration was built.
                        AssignDefaultProbeIfStandaloneMode(phasedArrayModule);
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FMI12:
                        ivFMI12 fmi = new ivFMI12((WivF1.WivFMI12)current);
                        fmi.Equipment = m_equipment;
                        this.m_modules.Add(fmi);
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FDH4:
                        // cf ivF1HighLevelProgrammable
                        ivFDH4 h = new ivFDH4((WivF1.WivFDH4)current);
                        h.Equipment = m_equipment;
                        this.m_modules.Add(h);
                        break;
			    }                
            }
        }

        /// <summary>
        /// Walks equipment, acquisition manager, planning and probe holder, and returns silently if
        /// any of them is null or no probe is both IsExample and an array. A match is attached
        /// across every channel: with NumberOfChannels 64 the pin range is 0 to 63.
        /// </summary>
        private void AssignDefaultProbeIfStandaloneMode(ivF1PhasedArrayModule phasedArrayModule)
        {
            if (m_equipment != null)
            {
                var acquisitionManager = m_equipment.AcquisitionManager;
                if (acquisitionManager != null)
                {
                    var planning = acquisitionManager.Planning;
                    if(planning!=null)
                    {
                        var probeHolder = planning.ProbeHolder;
                        if (probeHolder != null)
                        {
                            var probe = probeHolder.FindProbe(p => p.IsExample &&p.IsArray());
                            if(probe!=null)
                            {
                                phasedArrayModule.Probes.Add(new ivF1ArrayProbe()
                                {
                                    Probe = probe,
                                    PinRange = new ivDataScan.ivDataPhasedArrayChannelRange(0, phasedArrayModule.NumberOfChannels -1)
                                });
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Used by the parent's AssignMembers as the element name in the XPath that locates this
        /// module's node.
        /// </summary>
        protected abstract string NodeName
        {
            get;
        }


        protected abstract List<WF1_MODULE_TYPE> AllowedTxModules
        {
            get;
        }

        /// <summary>
        /// Checks membership in the subclass's list, so a null list throws here.
        /// </summary>
        public bool IsCompatibleWithTxModule(WF1_MODULE_TYPE type)
        {
            return AllowedTxModules.Contains(type);
        }


        #region Serialization

        /// <summary>
        /// The element is appended to parent before the children serialize, and each child writes
        /// its own F1Module element nested inside this one. LEDs are written in list order, which
        /// AssignMembers depends on when it restores them by position.
        /// </summary>
        public virtual XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {

            // cree le noeud booard
            XmlNode board_node = mutXMLTools.AddObjectNode("F1Module", "1", this.GetType(), doc);

            // Type module
            XmlAttribute type = mutXMLTools.CreateAttribute("ModuleType", board_node, doc);
            // Stored as the enum name rather than its numeric value.
            type.Value = ((WivF1.WF1_MODULE_TYPE)ModuleType).ToString();

            //Identifier
            XmlAttribute identifier = mutXMLTools.CreateAttribute("Id", board_node, doc);
            identifier.Value = Id.ToString();

            //FSC identifier
            XmlAttribute fsc_identifier = mutXMLTools.CreateAttribute("FSCId", board_node, doc);
            fsc_identifier.Value = FSCId.ToString();

            // Module information
            m_info_module.Serialize(board_node, doc);

            //Led
            foreach (ivLed item in this.m_leds)
                item.Serialize(board_node, doc);

            // Only the Rx timer is written; AssignMembers reads back only the Rx timer as well.
            m_timer_rx.Serialize(board_node, doc);

            parent.AppendChild(board_node);

            foreach (ivF1Module module in this.m_modules)
                module.Serialize(board_node, doc);

            return board_node;
        }


        /// <summary>
        /// Members are assigned only when VerifyNode returns 1; the located node, which may be
        /// null, is returned in every case.
        /// </summary>
        public virtual XmlNode DeSerialize(XmlNode board_node)
        {
            XmlNode parent_node = null;

            int return_code = mutXMLTools.VerifyNode(board_node, "F1Module", ref parent_node);

            // Module node found
            if (return_code == 1)
                AssignMembers(parent_node);

            return parent_node;
        }


        /// <summary>
        /// An ivFSC module is its own FSC node; any other module must locate its FSC element
        /// elsewhere in the document before it can reach its children.
        /// </summary>
        protected void AssignMembers(XmlNode parent)
        {
            XmlNode fsc_node = null;

            // Management of FSC
            if (this is ivFSC)
                fsc_node = parent;

            // Leds

            XmlNodeList leds_node = parent.SelectNodes("Led");

            // The file must hold exactly as many direct Led children as the wrapper reported; any
            // mismatch aborts the load.
            if (leds_node.Count != m_leds.Count)
                throw new ivCalibrationFileException("Leds number invalid");

            // The first Led element goes to m_leds[0], the second to m_leds[1], and so on.
            int count = 0;
            foreach (XmlNode led_node in leds_node)
            {
                m_leds[count].DeSerialize(led_node);
                count++;
            }

            m_timer_rx.DeSerialize(parent);

            // Search the FSC node and continue the deserialization with it

            if (fsc_node == null)
            {
                // The absolute path searches the whole document. For FSCId 3 it becomes
                // /descendant::FSC[F1Module/@Id='3'], selecting the first FSC element whose
                // F1Module child has Id 3.
                String request = String.Format("/descendant::FSC[F1Module/@Id='{0}']", this.FSCId);
                fsc_node = parent.OwnerDocument.SelectSingleNode(request);

                // Without a matching FSC element the children are not deserialized, but the LEDs
                // and timer already restored are kept.
                if (fsc_node == null)
                    return;
            }

            // others module
            foreach (ivF1Module module in m_modules)
            {
                try
                {
                    // ivNoBoard modules are never looked up or restored.
                    if (module is ivNoBoard) continue;
                    
                    // For NodeName N, Id 2 and FSCId 3 this gives descendant::N[F1Module/@Id='2'
                    // and F1Module/@FSCId='3'], searched below the FSC element.
                    string request2 = string.Format("descendant::{0}[F1Module/@Id='{1}' and F1Module/@FSCId='{2}']",
                        module.NodeName, module.Id, module.FSCId);

                    XmlNode module_node = fsc_node.SelectSingleNode(request2);

                    // A child with no matching element keeps its current values and raises no
                    // error.
                    if (module_node != null)
                        module.DeSerialize(module_node);
                }
                catch (mutXMLFileException exception)
                {
                    // The XML failure is logged as a warning before deciding whether to abort.
                    mutLog.Add(mutLog.MessageTypes.Warning, exception.Message, mutLog.CategoryTypes.USER_REACTION);

                    var type = module.ModuleType;

                    // An FDH4 child's failure is tolerated and the loop moves on to the next
                    // child; any other type turns the failure into an ivF1HardwareException, which
                    // stops the whole load.
                    if (type != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FDH4)
                        throw new ivF1HardwareException("Hardware configuration not found in calibration file");
                }
            }
        }

        #endregion

        #region Settings ups serialization

        /// <summary>
        /// Writes the same elements, attributes and order as Serialize at this level, but children
        /// are written through SerializeSettingsUp.
        /// </summary>
        public virtual XmlNode SerializeSettingsUp(XmlNode parent, XmlDocument doc)
        {
            // cree le noeud booard
            XmlNode board_node = mutXMLTools.AddObjectNode("F1Module", "1", this.GetType(), doc);

            // Type module
            XmlAttribute type = mutXMLTools.CreateAttribute("ModuleType", board_node, doc);
            type.Value = ((WivF1.WF1_MODULE_TYPE)ModuleType).ToString();

            //Identifier
            XmlAttribute identifier = mutXMLTools.CreateAttribute("Id", board_node, doc);
            identifier.Value = Id.ToString();

            //FSC identifier
            XmlAttribute fsc_identifier = mutXMLTools.CreateAttribute("FSCId", board_node, doc);
            fsc_identifier.Value = FSCId.ToString();

            // Module information
            m_info_module.Serialize(board_node, doc);

            //Led
            foreach (ivLed item in this.m_leds)
                item.Serialize(board_node, doc);

            m_timer_rx.Serialize(board_node, doc);

            parent.AppendChild(board_node);

            foreach (ivF1Module module in this.m_modules)
                module.SerializeSettingsUp(board_node, doc);

            return board_node;
        }

        /// <summary>
        /// As with DeSerialize, members are assigned only when VerifyNode returns 1, and the
        /// located node, possibly null, is returned.
        /// </summary>
        public virtual XmlNode DeSerializeSettingsUp(XmlNode parent)
        {
            XmlNode module_node = null;

            int return_code = mutXMLTools.VerifyNode(parent, "F1Module", ref module_node);

            // Module node found
            if (return_code == 1)
                AssignMembersSettingsUp(module_node);

            return module_node;
        }

        /// <summary>
        /// Same lookup and restore steps as AssignMembers, except that children are restored
        /// through DeSerializeSettingsUp; LEDs and the Rx timer still use their ordinary
        /// DeSerialize.
        /// </summary>
        protected void AssignMembersSettingsUp(XmlNode parent)
        {
            XmlNode fsc_node = null;

            // Management of FSC
            if (this is ivFSC)
                fsc_node = parent;

            // Leds

            XmlNodeList leds_node = parent.SelectNodes("Led");

            // The LED count check is as strict here as in the calibration path.
            if (leds_node.Count != m_leds.Count)
                throw new ivCalibrationFileException("Leds number invalid");

            int count = 0;
            foreach (XmlNode led_node in leds_node)
            {
                m_leds[count].DeSerialize(led_node);
                count++;
            }

            m_timer_rx.DeSerialize(parent);

            // Search the FSC node and continue the deserialization with it

            if (fsc_node == null)
            {
                // The FSC element is again searched across the whole owning document, keyed on
                // this module's FSCId.
                String request = String.Format("/descendant::FSC[F1Module/@Id='{0}']", this.FSCId);
                fsc_node = parent.OwnerDocument.SelectSingleNode(request);

                if (fsc_node == null)
                    return;
            }

            // others module
            foreach (ivF1Module module in m_modules)
            {
                try
                {
                    // ivNoBoard modules are skipped here too.
                    if (module is ivNoBoard) continue;

                    string request2 = string.Format("descendant::{0}[F1Module/@Id='{1}' and F1Module/@FSCId='{2}']",
                        module.NodeName, module.Id, module.FSCId);

                    XmlNode module_node = fsc_node.SelectSingleNode(request2);

                    // A missing child element is ignored, leaving that child unchanged.
                    if (module_node != null)
                        module.DeSerializeSettingsUp(module_node);
                }
                catch (mutXMLFileException exception)
                {
                    mutLog.Add(mutLog.MessageTypes.Warning, exception.Message, mutLog.CategoryTypes.USER_REACTION);

                    var type = module.ModuleType;

                    // Only an FDH4 child may fail without aborting the load.
                    if (type != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FDH4)
                        throw new ivF1HardwareException("Hardware configuration not found in calibration file");
                }
            }
        }
        #endregion
    }
}
