/*
 * Holds an F1 configuration: calibration and acquisition PRF, acquisition trigger source,
 * programming mode, an ivFSC electronic configuration tree and an optional logic-channel/time-slot
 * association table, and saves and loads them as XML. The driver and wrapper constructors set the
 * same defaults: PRF 25 for both modes, PRF trigger, serial programming, and one file per channel
 * off. The copy constructor takes the other instance's values instead. SaveFile builds a document
 * through Serialize, which always writes version 2. DeSerialize reads the version back, routes to
 * AssignMembers or AssignMembers2, then hands the node to the base class.
 * CreateDefaultElectronicConfiguration fills an empty ivFSC with one board of modules, 32 time
 * slots and 32 settings.
 */
namespace ivF1
{
    using System;
    using System.ComponentModel;
    using System.Xml;
    using WivF1;
    using ivKernel;
    using mutKernel;

    public class ivF1Configuration : ivKernel.ivConfiguration
    {
        /// <summary>
        /// Uses the given driver both for this configuration and to build its ivFSC, so m_driver is
        /// assigned before the ivFSC is constructed from it.
        /// </summary>
        public ivF1Configuration(ivF1Driver driver)
        {
            OneFilePerChannel = false;
            Equipment = "F1";
            m_driver = driver;
            m_electronic_configuration = new ivFSC(m_driver);
            m_acquisition_trigger = F1_SOURCE_TRIGGER.TRIGGER_PRF;
            m_calibration_prf = 25;
            m_acquisition_prf = 25;
            m_programming_mode = F1_PROGRAMMING_MODE.PROGRAMM_SERIAL;
        }

        /// <summary>
        /// Builds the ivFSC straight from the wrapper, and wraps the wrapper's own Driver in a new
        /// ivF1Driver for m_driver.
        /// </summary>
        public ivF1Configuration(WivFSC fsc_wrapper)
        {
            this.OneFilePerChannel = false;
            this.Equipment = "F1";
            this.m_driver = new ivF1Driver(fsc_wrapper.Driver);
            this.m_electronic_configuration = new ivFSC(fsc_wrapper);
            this.m_acquisition_trigger = F1_SOURCE_TRIGGER.TRIGGER_PRF;
            this.m_calibration_prf = 25;
            this.m_acquisition_prf = 25;
            this.m_programming_mode = F1_PROGRAMMING_MODE.PROGRAMM_SERIAL;
        }

        /// <summary>
        /// Shares right's driver but builds a new ivFSC from right's electronic configuration.
        /// Equipment is set to "F1" again, and TimeslotsAssociation is not taken over, so it stays
        /// null in the copy.
        /// </summary>
        public ivF1Configuration(ivF1Configuration right)
        {
            this.OneFilePerChannel = right.OneFilePerChannel;
            this.Equipment = "F1";
            this.m_driver = right.m_driver;
            this.m_electronic_configuration = new ivFSC(right.m_electronic_configuration);
            this.m_acquisition_trigger = right.m_acquisition_trigger;
            this.m_calibration_prf = right.m_calibration_prf;
            this.m_acquisition_prf = right.m_acquisition_prf;
            this.m_programming_mode = right.m_programming_mode;
        }

        /// <summary>
        /// Calls ClearSettingsAndTimeSlots and then ClearFocalLaws on the ivFSC. The board and
        /// module tree added by CreateDefaultElectronicConfiguration is not touched here.
        /// </summary>
        public void Clean()
        {
            this.m_electronic_configuration.ClearSettingsAndTimeSlots();
            this.ClearFocalLaws();
        }

        public void ClearFocalLaws()
        {
            this.m_electronic_configuration.ClearFocalLaws();
        }

        /// <summary>
        /// Expects an ivFSC with no time slots yet, because the settings loop below finds each slot
        /// by index from 0. The modules are attached first, then the trigger periods, then the time
        /// slots, then one setting per slot.
        /// </summary>
        public void CreateDefaultElectronicConfiguration()
        {
            // The board receives six entries in this order: FPR8, FPR8A, FTT2, FMI12 and two
            // ivNoBoard placeholders. A further ivNoBoard is added at the ivFSC level after the
            // board.
            ivFDH4 board = new ivFDH4(this.m_driver);
            this.m_electronic_configuration.AddModule(board);
            ivFPR8 module = new ivFPR8(this.m_driver);
            board.AddModule(module);
            ivFPR8A pra = new ivFPR8A(this.m_driver);
            board.AddModule(pra);
            ivFTT2 ftt = new ivFTT2(this.m_driver);
            board.AddModule(ftt);
            ivFMI12 fmi = new ivFMI12(this.m_driver);
            board.AddModule(fmi);
            board.AddModule(new ivNoBoard(this.m_driver));
            board.AddModule(new ivNoBoard(this.m_driver));
            this.m_electronic_configuration.AddModule(new ivNoBoard(this.m_driver));
            this.m_electronic_configuration.Trigger.Period1 = 12500;
            this.m_electronic_configuration.Trigger.Period2 = 2604167;
            // Creates 32 time slots with IDs 0 to 31. Each is repeated once, has sync out off and
            // points back to this ivFSC. They must exist before the next loop, which looks them up
            // with TimeSlots[j].
            for (uint i = 0; i < 0x20; i++)
            {
                ivTimeSlotF1 time_slot = new ivTimeSlotF1();
                time_slot.ID = i;
                time_slot.Repetitions = 1;
                time_slot.FSC = this.m_electronic_configuration;
                time_slot.EnableSyncOut = false;
                this.m_electronic_configuration.AddTimeSlot(time_slot);
            }
            // Setting j gets Id j and the time slot at index j. That slot has ID j only when
            // TimeSlots was empty before the loop above.
            for (uint j = 0; j < 0x20; j++)
            {
                ivSettingFPR8 setting = new ivSettingFPR8(this.m_electronic_configuration.Driver);
                setting.Enable = true;
                setting.Id = j;
                setting.TimeSlot = this.m_electronic_configuration.TimeSlots[(int)j];
                // j & 8 keeps only bit 3 of the index. For example, j from 0 to 7 and from 16 to
                // 23 gives 0, while j from 8 to 15 and from 24 to 31 gives 8. RX takes the same
                // value.
                setting.TX = j & 8;
                setting.RX = j & 8;
                setting.TXOn = true;
                setting.Gain = 400;
                setting.ModuleId = 0;
                setting.ExtendedRange = false;
                setting.PostTrigger = 0;
                setting.PulseWidth = 15;
                setting.SignalMode = WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_RF;
                // Every setting acquires its A-scan on the FSC PRF1 flag, from 0 to 0x400 (1024),
                // with compression off, prescaler 1 and 8-bit mode off.
                setting.UTFrame.EnableUT = true;
                setting.UTFrame.AcqAscanTriggerFlags = ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF1_FLAG;
                setting.AcqASCAN.Enable = true;
                setting.AcqASCAN.Start = 0;
                setting.AcqASCAN.End = 0x400;
                setting.AcqASCAN.CompressionOn = false;
                setting.AcqASCAN.Preescaler = 1;
                setting.AcqASCAN.Mode8BitsOn = false;
                // The same setting object is added both to its time slot and to the ivFSC's own
                // setting list.
                this.m_electronic_configuration.TimeSlots[(int)j].AddSetting(setting);
                this.m_electronic_configuration.AddSetting(setting);
            }
        }

        /// <summary>
        /// Base disposal runs first, then the ivFSC this configuration owns is disposed.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            this.m_electronic_configuration.Dispose();
        }

        /// <summary>
        /// VerifyNode reports the version of the ivF1Configuration node and sets retNode. Version 1
        /// loads through AssignMembers and version 2 through AssignMembers2, while any other value
        /// changes nothing here. In every case retNode is then passed to base.DeSerialize.
        /// </summary>
        public override XmlNode DeSerialize(XmlNode parent)
        {
            XmlNode retNode = null;
            switch (mutXMLTools.VerifyNode(parent, "ivF1Configuration", ref retNode))
            {
                case 1:
                    this.AssignMembers(retNode);
                    break;

                case 2:
                    this.AssignMembers2(retNode);
                    break;
            }
            return base.DeSerialize(retNode);
        }

        /// <summary>
        /// Every attribute and child is optional. A missing or unparsable value keeps what the
        /// object already had, such as the PRF 25 default, and enum text that cannot be parsed is
        /// dropped by the empty catch blocks.
        /// </summary>
        protected void AssignMembers(XmlNode parent)
        {
            int num;
            bool result;
            XmlAttribute attribute = parent.Attributes["OneFilePerChannel"];
            if (attribute != null)
            {
                if (bool.TryParse(attribute.Value, out result))
                {
                    this.OneFilePerChannel = result;
                }
            }
            attribute = parent.Attributes["ProgrammingMode"];
            if (attribute != null)
            {
                try
                {
                    // Enum.Parse accepts member names such as PROGRAMM_PARALLEL, which is what
                    // Serialize writes, and also numeric text.
                    this.m_programming_mode = (F1_PROGRAMMING_MODE)Enum.Parse(typeof(F1_PROGRAMMING_MODE), attribute.Value);
                }
                catch
                {
                }
            }
            XmlNode retNode = null;
            // Each child is applied only when VerifyNode returns 1; retNode is reused for every
            // child lookup.
            if (mutXMLTools.VerifyNode(parent, "CalibrationMode", ref retNode) == 1)
            {
                attribute = retNode.Attributes["PRF"];
                if ((attribute != null) && int.TryParse(attribute.Value, out num))
                {
                    this.m_calibration_prf = num;
                }
            }
            if (mutXMLTools.VerifyNode(parent, "AcquisitionMode", ref retNode) == 1)
            {
                attribute = retNode.Attributes["PRF"];
                if ((attribute != null) && int.TryParse(attribute.Value, out num))
                {
                    this.m_acquisition_prf = num;
                }
                attribute = retNode.Attributes["TRIGGER"];
                if (attribute != null)
                {
                    try
                    {
                        this.m_acquisition_trigger = (F1_SOURCE_TRIGGER)Enum.Parse(typeof(F1_SOURCE_TRIGGER), attribute.Value);
                    }
                    catch
                    {
                    }
                }
            }
            // The electronic configuration is read last, so if it throws, the fields above are
            // already updated. A hardware exception is logged and rethrown as
            // ivCalibrationFileException, while other exceptions pass up unchanged.
            if (mutXMLTools.VerifyNode(parent, "ElectronicConfiguration", ref retNode) == 1)
            {
                try
                {
                    this.m_electronic_configuration.DeSerialize(retNode);
                }
                catch (ivF1HardwareException)
                {
                    mutLog.Add(mutLog.MessageTypes.ERROR, "Electronic configuration error", mutLog.CategoryTypes.ENVIRONMENTAL_ERROR);
                    throw new ivCalibrationFileException("Calibration incompatible hardware error");
                }
            }
        }

        /// <summary>
        /// The TimeslotAssociation child element is written only when an association exists; a
        /// file without it loads as version 1 does.
        /// </summary>
        protected void AssignMembers2(XmlNode parent)
        {
            this.AssignMembers(parent);
            if (parent["TimeslotAssociation"] == null)
                return;
            // CreateObjectFromNode makes the table from the TimeslotAssociation node, but
            // DeSerialize is then given the configuration node that contains that child.
            this.TimeslotsAssociation = mutXMLTools.CreateObjectFromNode(parent["TimeslotAssociation"]) as ivF1LogicChannelTimeslotAssociationTable;
            this.TimeslotsAssociation.DeSerialize(parent);
        }

        public override bool LoadFile(string name)
        {
            return base.LoadFile(name);
        }

        /// <summary>
        /// Returns false only for a null name. Errors from building or saving the document are not
        /// caught and reach the caller as exceptions.
        /// </summary>
        public override bool SaveFile(string fileName)
        {
            if (fileName == null)
            {
                return false;
            }
            XmlDocument document = new XmlDocument();
            // XmlDocument.Save takes its output encoding from this declaration, so the file is
            // written as UTF-16.
            document.AppendChild(document.CreateXmlDeclaration("1.0", "UTF-16", null));
            // Passing the document itself as parent makes the ivF1Configuration element the
            // document root.
            this.Serialize(document, document);
            document.Normalize();
            // With PreserveWhitespace false, Save lays the document out with indentation instead
            // of keeping whitespace nodes.
            document.PreserveWhitespace = false;
            document.Save(fileName);
            return true;
        }

        public override XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            // Always writes version 2, so on loading this goes through AssignMembers2; the
            // association node is written only when TimeslotsAssociation is not null.
            XmlNode node = mutXMLTools.AddObjectNode("ivF1Configuration", "2", base.GetType(), doc);
            parent.AppendChild(node);
            // Enum values and booleans are written with ToString, so they carry the names and the
            // True/False text that AssignMembers parses back. These attribute names must match the
            // ones AssignMembers reads.
            mutXMLTools.CreateAttribute("OneFilePerChannel", node, doc).Value = OneFilePerChannel.ToString();
            mutXMLTools.CreateAttribute("ProgrammingMode", node, doc).Value = m_programming_mode.ToString();
            // base.GetType() still gives the runtime type of this configuration, so each child
            // node records the configuration's type, not its own.
            XmlNode node2 = mutXMLTools.AddObjectNode("CalibrationMode", "1", base.GetType(), doc);
            node.AppendChild(node2);
            mutXMLTools.CreateAttribute("PRF", node2, doc).Value = m_calibration_prf.ToString();
            XmlNode node3 = mutXMLTools.AddObjectNode("AcquisitionMode", "1", base.GetType(), doc);
            node.AppendChild(node3);
            mutXMLTools.CreateAttribute("PRF", node3, doc).Value = m_acquisition_prf.ToString();
            mutXMLTools.CreateAttribute("TRIGGER", node3, doc).Value = m_acquisition_trigger.ToString();
            XmlNode node4 = mutXMLTools.AddObjectNode("ElectronicConfiguration", "1", base.GetType(), doc);
            node.AppendChild(node4);
            m_electronic_configuration.Serialize(node4, doc);
            if (TimeslotsAssociation != null)
            {
                TimeslotsAssociation.Serialize(node, doc);
            }
            // The base class Serialize is given the same node, and its result, not node, is what
            // this method returns.
            XmlNode node5 = base.Serialize(node, doc);
            return node5;
        }

        /// <summary>
        /// Read from and written to the OneFilePerChannel attribute; no other code in this class
        /// uses it.
        /// </summary>
        public bool OneFilePerChannel { get; set; }

        public F1_SOURCE_TRIGGER AcquisitionTrigger
        {
            get
            {
                return this.m_acquisition_trigger;
            }
            set
            {
                this.m_acquisition_trigger = value;
            }
        }

        public int CalibrationPRF
        {
            get
            {
                return this.m_calibration_prf;
            }
            set
            {
                this.m_calibration_prf = value;
            }
        }

        public int AcquisitionPRF
        {
            get
            {
                return this.m_acquisition_prf;
            }
            set
            {
                this.m_acquisition_prf = value;
            }
        }

        /// <summary>
        /// Get-only: the ivFSC instance is set only by the constructors, and DeSerialize fills the
        /// existing one.
        /// </summary>
        public ivFSC ElectronicConfiguration
        {
            get
            {
                return this.m_electronic_configuration;
            }
        }

        public F1_PROGRAMMING_MODE ProgrammingMode
        {
            get
            {
                return this.m_programming_mode;
            }
            set
            {
                this.m_programming_mode = value;
            }
        }

        /// <summary>
        /// Null unless a caller sets it or a version 2 file with a TimeslotAssociation child is
        /// loaded.
        /// </summary>
        public ivF1LogicChannelTimeslotAssociationTable TimeslotsAssociation
        {
            get
            {
                return this.m_timeslots_association;
            }
            set
            {
                this.m_timeslots_association = value;
            }
        }

        /// <summary>
        /// Stored in XML by member name, so renaming a member makes files written with the old name
        /// keep the current mode on load. The numeric values are fixed explicitly.
        /// </summary>
        public enum F1_PROGRAMMING_MODE
        {
            [Description("Serial")]
            PROGRAMM_SERIAL = 0,
            [Description("Parallel No DDR")]
            PROGRAMM_PARALLEL = 1,
            [Description("Parallel DDR")]
            PROGRAMM_PARALLEL_DDR = 2,
            [Description("Advanced")]
            PROGRAMM_ADVANCED = 3
        }

        /// <summary>
        /// Members take the implicit values 0, 1 and 2, and like the programming mode they are
        /// stored by name.
        /// </summary>
        public enum F1_SOURCE_TRIGGER
        {
            TRIGGER_PRF,
            TRIGGER_COORDINATES,
            TRIGGER_EXTERNAL
        }

        /// <summary>
        /// Passed to every module created in CreateDefaultElectronicConfiguration, and shared with
        /// the source object by the copy constructor.
        /// </summary>
        protected ivF1Driver m_driver;
        private F1_SOURCE_TRIGGER m_acquisition_trigger;
        private int m_acquisition_prf;
        /// <summary>
        /// Owned by this configuration and disposed in Dispose. All loading, clearing and default
        /// building act on this one instance.
        /// </summary>
        protected ivFSC m_electronic_configuration;
        private int m_calibration_prf;
        private F1_PROGRAMMING_MODE m_programming_mode;
        private ivF1LogicChannelTimeslotAssociationTable m_timeslots_association;
    }
}
