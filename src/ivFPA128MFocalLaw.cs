/*
 * Exposes one phased-array focal law, held in the wrapper `m_wrapper`, as properties for a
 * property grid, and lets callers program and persist it. Most settings read and write the wrapper
 * directly. Channel, module and driver references are kept on this side, and the channel setters
 * mirror each channel's wrapper into the focal law wrapper. Each constructor sets the wrapper
 * first and then calls CreateConfiguration, which builds the A-scan and gate objects from that
 * wrapper. Serialize writes version 2 XML, and DeSerialize sends version 1 or 2 nodes to the
 * matching reader.
 */
using System;
using System.Xml;
using ivKernel;
using static ivKernel.ivDataScan;
using mutKernel;
using System.ComponentModel;

namespace ivF1
{
    /// <summary>
    /// The wrapper is the single backing store for gain, post-trigger, aperture, delays and
    /// apodizations, so two instances share those settings only if they share a wrapper.
    /// </summary>
    [TypeConverter(typeof(ivFPA128MFocalLawConverter))]
    public class ivFPA128MFocalLaw : ivProgrammableResource, mutISerializable
    {
        /// <summary>
        /// Set to -1 by the driver and wrapper constructors, carried over by the copy constructor,
        /// and overwritten from the IndexId attribute on deserialization.
        /// </summary>
        protected int m_index_id;
        protected ivF1Driver m_driver;
        protected WivF1.WivFPA128MFocalLaw m_wrapper;
        protected ivF1Module m_f1_module;
        protected WivF1.WF1_MODULE_TYPE m_module_type;
        /// <summary>
        /// Holds the module id only while no module is attached; once one is attached, ModuleId
        /// reads the wrapper instead.
        /// </summary>
        protected uint m_module_id;
        private mutChannel m_channel_fw;
        /// <summary>
        /// The three channel ids are filled only from the CFWId, CATId and CRAWId attributes during
        /// deserialization; the channel objects themselves are not restored from XML, and the
        /// channel setters do not update these ids.
        /// </summary>
        private UInt32 m_channel_fw_id;
        private mutChannel m_channel_at;
        private UInt32 m_channel_at_id;
        private mutChannel m_channel_raw;
        private UInt32 m_channel_raw_id;
        private ivF1ACQAscan m_acq_ascan;
        ivElectronicList<ivF1Gate> m_gates;

        public int IndexId { get { return m_index_id; } set { m_index_id = value; } }
        public ivF1Module F1Module
        {
            get { return m_f1_module; }
            // Dereferences value.Wrapper, so a null module throws NullReferenceException instead
            // of detaching.
            set { m_f1_module = value; m_wrapper.F1Module = m_f1_module.Wrapper; }
        }

        [Browsable(false)]
        [ReadOnly(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DisplayName("Driver")]
        public ivF1Driver Driver { get { return m_driver; } set { m_driver = value; } }

        [ReadOnly(true)]
        [Browsable(false)]
        public WivF1.WivFPA128MFocalLaw Wrapper { get { return m_wrapper; } set { m_wrapper = value; } }
        [ReadOnly(true)]
        [Browsable(false)]
        public uint Id { get { return m_wrapper.Id; } set { m_wrapper.Id = value; } }
        [Browsable(false)]
        [ReadOnly(true)]
        public uint ModuleId
        {
            get
            {
                // Example: ModuleId set to 3 with no module returns 3 from m_module_id; after a
                // module is attached, the wrapper's value is returned.
                return  m_f1_module != null ? m_wrapper.ModuleId : m_module_id;
            }
            set
            {
                // The local copy is always updated, but the wrapper is written only while a module
                // is attached.
                if (m_f1_module != null) m_wrapper.ModuleId = value;
                m_module_id = value;
            }
        }
        [ReadOnly(true)]
        [Browsable(false)]
        public mutChannel ChannelFW { 
            get { return m_channel_fw; } 
            set 
            { 
                // The FW channel is wired into the wrapper's ChannelRF slot; assigning null clears
                // that slot, so the managed side and the wrapper stay in step.
                m_channel_fw = value;
                if (m_channel_fw != null)
                    m_wrapper.ChannelRF = m_channel_fw.Wrapper;
                else
                    m_wrapper.ChannelRF = null;
            } 
        }
        [Browsable(false)]
        [ReadOnly(true)]
        public mutChannel ChannelAT {
            get { return m_channel_at; } 
            set {
                // Same pattern as ChannelFW, targeting the wrapper's ChannelAT slot.
                m_channel_at = value;
                if (m_channel_at != null)
                    m_wrapper.ChannelAT = m_channel_at.Wrapper;
                else
                    m_wrapper.ChannelAT = null;
            } 
        }
        [Browsable(false)]
        [ReadOnly(true)]
        public mutChannel ChannelRAW { 
            get { return m_channel_raw; } 
            set 
            { 
                // Same pattern, targeting the wrapper's ChannelRAW slot.
                m_channel_raw = value;
                if (m_channel_raw != null)
                    m_wrapper.ChannelRAW = m_channel_raw.Wrapper;
                else
                    m_wrapper.ChannelRAW = null;
            }
        }
        [Browsable(false)]
        [ReadOnly(true)]
        public UInt32 ChannelFWId{ get { return m_channel_fw_id; } }
        [Browsable(false)]
        [ReadOnly(true)]
        public UInt32 ChannelATId { get { return m_channel_at_id; } }
        [ReadOnly(true)]
        [Browsable(false)]
        public UInt32 ChannelRAWId { get { return m_channel_raw_id; } }

        
        
        /// <summary>
        /// Units follow the description, for example 600 means 6 dB; the value is stored in the
        /// wrapper and sent to hardware only by ProgramCorrectionGain.
        /// </summary>
        [Browsable(true)]
        [Description("Gain in dB/100")]
        [DisplayName("Correction Gain")]
        public UInt32 CorrectionGain { get { return m_wrapper.CorrectionGain; } set { m_wrapper.CorrectionGain = value; } }

        [Description("Post trigger")]
        [Browsable(true)]
        [DisplayName("Post trigger")]
        public UInt32 PostTrigger { get { return m_wrapper.PostTrigger; } set { m_wrapper.PostTrigger = value; } }


        [Browsable(true)]
        [Description("Must Program Reception")]
        [DisplayName("Must Program Reception")]
        public bool MustProgramReception { get { return m_wrapper.MustProgramRx; } set { m_wrapper.MustProgramRx = value; } }
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Browsable(true)]
        [DisplayName("ACQ SCAN")]
        public ivF1ACQAscan AcqASCAN { get { return m_acq_ascan; } set { m_acq_ascan = value; } }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Browsable(true)]
        [DisplayName("Gate")]
        public ivElectronicList<ivF1Gate> Gates { get { return m_gates; } set { m_gates = value; } }

        /// <summary>
        /// CreateConfiguration uses this count to decide how many gate objects to build.
        /// </summary>
        public uint GetMaxNumGates()
        {
            return m_wrapper.GetMaxNumGates();
        }
       
        [Browsable(true)]
        [DisplayName("Delays")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ushort[] FocalLawDelays { get { return m_wrapper.FocalLawDelays; } set { m_wrapper.FocalLawDelays = value; } }

        [Browsable(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DisplayName("Apodizations")]
        public ushort[] RXApodizationFactors { get { return m_wrapper.RXApodizationFactors; } set { m_wrapper.RXApodizationFactors = value; } }
        /// <summary>
        /// Bit mask of active elements; GetRelativeRangeOfPinsUsed derives the pin range from its
        /// set bits, and Serialize writes it as a decimal number.
        /// </summary>
        public UInt32 ApertureMask { get { return m_wrapper.ApertureMask; } set { m_wrapper.ApertureMask = value; } }
        /// <summary>
        /// Default constructor
        /// Does not need any Focal law to program on.
        /// </summary>
        /// <param name="driver"></param>
        public ivFPA128MFocalLaw(ivF1Driver driver)
        {
            m_index_id = -1;
            // Builds a fresh wrapper from the driver's wrapper; driver, module and channels stay
            // null until assigned.
            m_wrapper = new WivF1.WivFPA128MFocalLaw(driver.Wrapper);
            CreateConfiguration();
        }

        public ivFPA128MFocalLaw(WivF1.WivFPA128MFocalLaw wrapper)
        {
            m_index_id = -1;
            // Adopts the given wrapper without copying, so changes made through this object are
            // visible to anyone else holding that wrapper.
            m_wrapper = wrapper;
            CreateConfiguration();
        }
        /// <summary>
        /// Copy objects.
        /// </summary>
        /// <param name="right"></param>
        public ivFPA128MFocalLaw(ivFPA128MFocalLaw right)
        {
            m_index_id = right.m_index_id;
            // Only the index and a new wrapper built from the source wrapper are taken; driver,
            // module and channels are not copied, and the A-scan and gates are rebuilt, so gate
            // colours reset to the predefined ones.
            m_wrapper = new WivF1.WivFPA128MFocalLaw(right.Wrapper);
            CreateConfiguration();
        }
        public void CreateConfiguration()
        {
            // Replaces m_acq_ascan and m_gates outright, so gate objects held before the call no
            // longer belong to this focal law; m_wrapper must already be set.
            WivF1.WivFPA128MFocalLaw wrapper = m_wrapper;

            //Create ASCAN
            m_acq_ascan = new ivF1ACQAscan(wrapper.AcqASCAN);

            //Gates
            m_gates = new ivElectronicList<ivF1Gate>();
            // Gate i takes entry i of PredefinedColors and PredefinedFillColors, so those arrays
            // need at least GetMaxNumGates entries or indexing throws.
            for (UInt32 i = 0; i < wrapper.GetMaxNumGates(); i++)
            {
                ivF1Gate gate = new ivF1Gate(wrapper.GetGate(i));
                gate.Color = ivF1Gate.PredefinedColors[i];
                gate.Fill = false;
                gate.FillColor = ivF1Gate.PredefinedFillColors[i];
                gate.Wrapper = wrapper.GetGate(i);
                m_gates.Add(gate);
            }
        }
        public ivF1Gate GetGate(int gate)
        {
            // Indexes the managed list rather than the wrapper; after ClearGates the list stays
            // empty until CreateConfiguration runs again.
            return m_gates[gate];
        }

        public void ClearGates()
        {
            m_gates.Clear();
        }
        public void GetStartEndTime(ref UInt32 start, ref UInt32 end)
        {
            // Both values are filled in by the wrapper through the ref parameters.
            m_wrapper.GetStartEndTime(ref start, ref end);
        }
        public UInt32 GetMaximumDuration()
        {
            return m_wrapper.GetMaximumDuration();
        }

        /// <summary>
        /// The argument is not read; the wrapper programs its own A-scan, which is the one
        /// m_acq_ascan wraps.
        /// </summary>
        public bool Program(ivF1ACQAscan ascan)
        {
            bool progr = m_wrapper.ProgramACQASCAN();
            return progr; 
        }
        public bool Program(ivF1Gate gate)
        {
            // The wrapper gate index is the gate's position in Gates; a gate not in the list gives
            // IndexOf -1, which the cast turns into 4294967295.
            UInt32 index = (uint)Gates.IndexOf(gate);
            bool progr = m_wrapper.ProgramGate(index);
            return progr;
        }
        /// <summary>
        /// Both methods unbox p straight to UInt32, so p must be a boxed uint; a boxed int throws
        /// InvalidCastException.
        /// </summary>
        public bool ProgramCorrectionGain(object p){return m_wrapper.ProgramCorrectionGain((UInt32)p);}
        public bool ProgramPostTrigger(object p){return m_wrapper.ProgramPostTrigger((UInt32)p);}
        /// <summary>
        /// Rescales times by factor and rounds up, for example factor 2.5 with Start 101 gives
        /// 252.5, then 253.
        /// </summary>
        public void UpdateFrequencyProperties(double factor)
        {
            AcqASCAN.Start = (UInt32)Math.Ceiling(factor * AcqASCAN.Start);
            AcqASCAN.End = (UInt32)Math.Ceiling(factor * AcqASCAN.End);
          
            //Check out of bounds
            if (AcqASCAN.Start > 32766)
            {
                // Start is capped at 32766 and End at 32767, so at the ceiling the start stays one
                // below the end.
                AcqASCAN.Start = 32766;
            }
            if (AcqASCAN.End > 32767)
            {
                AcqASCAN.End = 32767;
            }
            // Gate start, end and MSE are scaled the same way but are not clamped.
            for (int i = 0; i < Gates.Count; i++)
            {
                Gates[i].Start = (UInt32)Math.Ceiling(factor * Gates[i].Start);
                Gates[i].End = (UInt32)Math.Ceiling(factor * Gates[i].End);
                Gates[i].MSE = (UInt32)Math.Ceiling(factor * Gates[i].MSE);
            }
        }

        public void ReverseFocalisation()
        {
            m_wrapper.ReverseFocalisation();
        }

        public ivDataPhasedArrayChannelRange GetRelativeRangeOfPinsUsed()
        {
            // The range is computed from ApertureMask alone, not from the delay or apodization
            // arrays.
            return ivDataPhasedArrayChannelRange.GetRangeOfActiveBits(ApertureMask);
        }
        public System.Xml.XmlNode Serialize(System.Xml.XmlNode parent, XmlDocument doc)
        {
            // Writes format version "2", the version that DeSerialize passes to AssignMembers2.
            XmlNode node = mutXMLTools.AddObjectNode("FPA128MFocalLaw", "2", this.GetType(), doc);
            parent.AppendChild(node);
            //Serialize channel(s)
            if (m_channel_fw != null)
            {
                mutXMLTools.CreateAttribute("CFWId", node, doc).Value = m_channel_fw.Id.ToString();
            }
            if (m_channel_at != null)
            {
                mutXMLTools.CreateAttribute("CATId", node, doc).Value = m_channel_at.Id.ToString();
            }
            if (m_channel_raw != null)
            {
                mutXMLTools.CreateAttribute("CRAWId", node, doc).Value = m_channel_raw.Id.ToString();
            }
            mutXMLTools.CreateAttribute("IndexId", node, doc).Value = m_index_id.ToString();
            
            mutXMLTools.CreateAttribute("CorrGain", node, doc).Value = CorrectionGain.ToString();
            mutXMLTools.CreateAttribute("PostTrigger", node, doc).Value = PostTrigger.ToString();
            mutXMLTools.CreateAttribute("ApertureMask", node, doc).Value = ApertureMask.ToString();
            //MustProgramReception Configure
            mutXMLTools.CreateAttribute("MustProgramRx", node, doc).Value = MustProgramReception.ToString();
            // A-scan and gate child nodes are appended in list order; the readers match gates back
            // by that order.
            AcqASCAN.Serialize(node, doc);
       
         

            foreach (ivF1Gate gate in Gates)
            {
                gate.Serialize(node, doc);
            }

            ushort[] Delays = this.Wrapper.FocalLawDelays;
            ushort[] Apodization = this.Wrapper.RXApodizationFactors;
            // Delays go into a child element D as a comma-separated attribute, for example {0, 12,
            // 24} becomes "0,12,24".
            XmlNode delay = doc.CreateNode(XmlNodeType.Element, "D", "");
            node.AppendChild(delay);
            string str = "";
            for (int i = 0; i < this.Wrapper.FocalLawDelays.Length; i++)
            {
                str += Delays[i];
                if (i < this.Wrapper.FocalLawDelays.Length - 1) str += ",";
            }
            mutXMLTools.CreateAttribute("D", delay, doc).Value = str;
            // Apodizations use the same comma-separated form in element A.
            XmlNode apod = doc.CreateNode(XmlNodeType.Element, "A", "");
            node.AppendChild(apod);
            str = "";
            for (int i = 0; i < this.Wrapper.RXApodizationFactors.Length; i++)
            {
                str += Apodization[i];
                if (i < this.Wrapper.RXApodizationFactors.Length - 1) str += ",";
            }
            mutXMLTools.CreateAttribute("A", apod, doc).Value = str;
            return node;
        }

        public System.Xml.XmlNode DeSerialize(System.Xml.XmlNode parent)
        {
            XmlNode node = parent;
            // VerifyNode may move node through the ref argument; a result other than 1 or 2 leaves
            // this object unchanged, and that node is still returned.
            int res = mutXMLTools.VerifyNode(null, "FPA128MFocalLaw", ref node);
            switch (res)
            {
                case 1:
                    AssignMembers(node);
                    break;
                case 2:
                    AssignMembers2(node);
                    break;
            }
            return node;
        }
        /// <summary>
        /// Version 1 reader: the same as AssignMembers2, except that it does not read MustProgramRx
        /// and always sets it to true.
        /// </summary>
        protected void AssignMembers(XmlNode node)
        {
            UInt32 ui32Val = 0;
            Int32 i32val = 0;

            XmlAttribute attrib = node.Attributes["PostTrigger"];
            // A missing or unparsable attribute leaves the current value as it is, in this block
            // and in those that follow.
            if (attrib != null && UInt32.TryParse(attrib.Value, out ui32Val))
            {
                PostTrigger = ui32Val;
            }
            attrib = node.Attributes["IndexId"];
            if (attrib != null && Int32.TryParse(attrib.Value, out i32val))
            {
                IndexId = i32val;
            }
            attrib = node.Attributes["CorrGain"];
            if (attrib != null && UInt32.TryParse(attrib.Value, out ui32Val))
            {
                CorrectionGain = ui32Val;
            }
            attrib = node.Attributes["ApertureMask"];
            if (attrib != null && UInt32.TryParse(attrib.Value, out ui32Val))
            {
                ApertureMask = ui32Val;
            }
            attrib = node.Attributes["CFWId"];
            if (attrib != null && UInt32.TryParse(attrib.Value, out ui32Val))
            {
                m_channel_fw_id = ui32Val;
            }
            attrib = node.Attributes["CATId"];
            if (attrib != null && UInt32.TryParse(attrib.Value, out ui32Val))
            {
                m_channel_at_id = ui32Val;
            }
            attrib = node.Attributes["CRAWId"];
            if (attrib != null && UInt32.TryParse(attrib.Value, out ui32Val))
            {
                m_channel_raw_id = ui32Val;
            }
            //MustProgramReception Configuration
            MustProgramReception = true;

            m_acq_ascan.DeSerialize(node);

            // Gate nodes are matched by position; nodes beyond m_gates.Count are ignored, and
            // gates with no node keep their values.
            XmlNodeList gates = node.SelectNodes("Gate");
            int counter = 0;
            foreach (XmlNode gateNode in gates)
            {
                if (counter < m_gates.Count)
                {
                    m_gates[counter].DeSerialize(gateNode);
                }
                counter++;
            }
            XmlNode delays = node.SelectSingleNode("D");
            if (delays != null)
            {
                attrib = delays.Attributes["D"];
                if (attrib != null)
                {
                    // Each entry must parse as 0 to 65535, or Convert throws; more entries than
                    // the wrapper's array holds throw IndexOutOfRangeException, and fewer leave
                    // the trailing values untouched.
                    string[] d = attrib.Value.Split(',');
                    ushort[] fl = this.Wrapper.FocalLawDelays;
                    for (int i = 0; i < d.Length; i++)
                    {
                        fl[i] = Convert.ToUInt16(d[i]);
                    }
                    // Writes the array it just edited back through the setter, so the wrapper
                    // receives the values even if the getter returned a copy.
                    this.Wrapper.FocalLawDelays = fl;
                }
            }
            XmlNode apod = node.SelectSingleNode("A");
            if (apod != null)
            {
                attrib = apod.Attributes["A"];
                if (attrib != null)
                {
                    string[] d = attrib.Value.Split(',');
                    ushort[] fl = this.Wrapper.RXApodizationFactors;
                    for (int i = 0; i < d.Length; i++)
                    {
                        fl[i] = Convert.ToUInt16(d[i]);
                    }
                    this.Wrapper.RXApodizationFactors = fl;
                }

            }
        }
        /// <summary>
        /// Version 2 reader: restores MustProgramRx from its attribute and keeps the current value
        /// when the attribute is missing or not "True" or "False".
        /// </summary>
        protected void AssignMembers2(XmlNode node)
        {
            bool aBool = false;
            UInt32 ui32Val = 0;
            Int32 i32val = 0;
            XmlAttribute attrib = node.Attributes["PostTrigger"];
            if (attrib != null && UInt32.TryParse(attrib.Value, out ui32Val))
            {
                PostTrigger = ui32Val;
            }
            attrib = node.Attributes["IndexId"];
            if (attrib != null && Int32.TryParse(attrib.Value, out i32val))
            {
                IndexId = i32val;
            }
            attrib = node.Attributes["CorrGain"];
            if (attrib != null && UInt32.TryParse(attrib.Value, out ui32Val))
            {
                CorrectionGain = ui32Val;
            }
            attrib = node.Attributes["ApertureMask"];
            if (attrib != null && UInt32.TryParse(attrib.Value, out ui32Val))
            {
                ApertureMask = ui32Val;
            }
            attrib = node.Attributes["CFWId"];
            if (attrib != null && UInt32.TryParse(attrib.Value, out ui32Val))
            {
                m_channel_fw_id = ui32Val;
            }
            attrib = node.Attributes["CATId"];
            if (attrib != null && UInt32.TryParse(attrib.Value, out ui32Val))
            {
                m_channel_at_id = ui32Val;
            }
            attrib = node.Attributes["CRAWId"];
            if (attrib != null && UInt32.TryParse(attrib.Value, out ui32Val))
            {
                m_channel_raw_id = ui32Val;
            }
            attrib = node.Attributes["MustProgramRx"];
            if (attrib != null && Boolean.TryParse(attrib.Value, out aBool))
            {
                MustProgramReception = aBool;
            }
            m_acq_ascan.DeSerialize(node);

            // Gates, delays and apodizations are restored exactly as in AssignMembers, with the
            // same ordering and length rules.
            XmlNodeList gates = node.SelectNodes("Gate");
            int counter = 0;
            foreach (XmlNode gateNode in gates)
            {
                if (counter < m_gates.Count)
                {
                    m_gates[counter].DeSerialize(gateNode);
                }
                counter++;
            }
            XmlNode delays = node.SelectSingleNode("D");
            if (delays != null)
            {
                attrib = delays.Attributes["D"];
                if (attrib != null)
                {
                    string[] d = attrib.Value.Split(',');
                    ushort[] fl = this.Wrapper.FocalLawDelays;
                    for (int i = 0; i < d.Length; i++)
                    {
                        fl[i] = Convert.ToUInt16(d[i]);
                    }
                    this.Wrapper.FocalLawDelays = fl;
                }
            }
            XmlNode apod = node.SelectSingleNode("A");
            if (apod != null)
            {
                attrib = apod.Attributes["A"];
                if (attrib != null)
                {
                    string[] d = attrib.Value.Split(',');
                    ushort[] fl = this.Wrapper.RXApodizationFactors;
                    for (int i = 0; i < d.Length; i++)
                    {
                        fl[i] = Convert.ToUInt16(d[i]);
                    }
                    this.Wrapper.RXApodizationFactors = fl;
                }

            }
        }

    }
}
