/*
 * Models one F1 ultrasonic channel that pairs a receive setting and a transmit setting with the
 * probes behind them, and keeps every shot's RX focal law in its scan in step with those choices.
 * Assigning SettingRX or SettingTX pushes the setting into each shot's RX focal law, then finds a
 * probe id by module type, either from the module's probe table or, for the FPA128M array module,
 * from the data scan's channel range. The probe id setters push that id to the focal laws and read
 * the resolved probe back from the first shot. A wrapper object mirrors the scan and the
 * interface-gate flags. Serialize writes a version 4 node, while DeSerialize accepts versions 1 to
 * 4. Scan must be set before any setting or probe id setter runs, because they all walk
 * Scan.Shots.
 */
namespace ivF1
{
    using System.Xml;
    using mutApplication;
    using mutKernel;
    using ivKernel;
    using WivF1;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

	/// <summary>
	/// Summary description for ivF1PhysicalChannel.
	/// </summary>
	public class ivF1PhysicalChannel : ivPhysicalChannel
    {
        /// <summary>
        /// Owning equipment; AssignMembers2 uses its ScanManager to turn a stored DataScan Guid
        /// back into a scan object, and the copy constructor shares it.
        /// </summary>
        ivF1 m_equipment;

        /// <summary>
        /// wrapper
        /// </summary>
        private WivF1PhysicalChannel m_wrapper;
        /// <summary>
        /// wrapper
        /// </summary>
        [Browsable(false)]
        public WivF1PhysicalChannel Wrapper
        {
            // The wrapper is created anew in each constructor and disposed in Dispose; the Scan
            // setter and both interface-gate properties forward to it, so replacing it drops
            // whatever those calls stored.
            get { return m_wrapper; }
            set { m_wrapper = value; }
        }

        /// <summary>
        /// The RX and TX setting objects may be the same instance, which Description checks by
        /// reference to shorten its text.
        /// </summary>
        ivSetting m_rx;
        /// <summary>
        /// Numeric setting ids read back by the AssignMembers methods; nothing in this class turns
        /// them back into SettingRX or SettingTX objects, and they are only exposed read-only
        /// through RXId and TXId.
        /// </summary>
        uint m_rx_id;
        ivSetting m_tx;
        uint m_tx_id;

        /// <summary>
        /// 
        /// </summary>
        public override mutUTScan Scan
        {
            // The as-cast yields null when the base scan is not a mutUTScan.
            get { return m_scan as mutUTScan; }
            set
            {
                m_scan = value;
                // The wrapper gets the scan's own wrapper, so the native side follows the same
                // scan; a value that is not a mutUTScan makes the cast null and this line throws
                // NullReferenceException.
                m_wrapper.Scan = (m_scan as mutUTScan).Wrapper;
            }
        }

        /// <summary>
        /// Probe resolved for the receive side; it is normally filled by RXProbeId from shot 0's
        /// focal law, or set directly by AssignArrayRxProbe.
        /// </summary>
        mutProbe m_probe_rx;

        mutProbe m_probe_tx;

        /// <summary>
        /// RX Probe.
        /// </summary>
        public mutProbe RXProbe
        {
            get { return m_probe_rx;  }
            set { m_probe_rx = value;  }
        }

        /// <summary>
        /// TX probe.
        /// </summary>
        public mutProbe TXProbe
        {
            get { return m_probe_tx; }
            set { m_probe_tx = value; }
        }

        /// <summary>
        /// -1 means no probe; both the field initialiser and the constructor start here.
        /// </summary>
        int m_probe_rx_id = -1;
        /// <summary>
        /// 
        /// </summary>
        public int RXProbeId
        {
            get { return m_probe_rx_id; }
            set 
            { 
                m_probe_rx_id = value;
                // Setting -1 clears the probe but leaves the focal laws holding their previous
                // probe ids.
                if (m_probe_rx_id == -1)
                {
                    m_probe_rx = null;
                }
                else
                {
                    // Every shot's RX focal law gets the id so that each of them resolves its own
                    // probe; the cast gives null for focal laws of another type, and those then
                    // throw when their property is written.
                    foreach (ivF1FocalLaw l in Scan.Shots.Select(s => s.FocalLawRX as ivF1FocalLaw))
                    {
                        l.RXProbeId = m_probe_rx_id;
                    }

                    // With no shots there is no focal law to resolve through, so the id is kept
                    // but the probe becomes null; for example, id 3 with two shots gives both
                    // focal laws id 3 and takes RXProbe from shot 0.
                    if (Scan.Shots.Count > 0)
                    {
                        m_probe_rx = (Scan.Shots[0].FocalLawRX as ivF1FocalLaw).RXProbe;
                    }
                    else
                    {
                        m_probe_rx = null;
                    }
                }
            }
        }

        int m_probe_tx_id = -1;
        /// <summary>
        /// 
        /// </summary>
        public int TXProbeId
        {
            get { return m_probe_tx_id; }
            set
            {
                // Same flow as RXProbeId: store the id, clear on -1, otherwise push the id to each
                // shot's focal law and take the probe from shot 0.
                m_probe_tx_id = value;

                if (m_probe_tx_id == -1)
                {
                    m_probe_tx = null;
                }
                else
                {
                    // The id goes into the object held in each shot's FocalLawRX slot, the same
                    // objects RXProbeId updates.
                    foreach (ivF1FocalLaw l in Scan.Shots.Select(s => s.FocalLawRX as ivF1FocalLaw))
                    {
                        l.TXProbeId = m_probe_tx_id;
                    }

                    // An empty shot list leaves TXProbe null while the id stays set.
                    if (Scan.Shots.Count > 0)
                    {
                        m_probe_tx = (Scan.Shots[0].FocalLawRX as ivF1FocalLaw).TXProbe;
                    }
                    else
                    {
                        m_probe_tx = null;
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public ivSetting SettingRX {
            get { return m_rx; }
            set 
            { 
                // The field is stored first because AssignArrayRxProbe reads the setting back
                // through SettingRX.
                m_rx = value;

                // Runs even for a null setting, so clearing SettingRX also clears it on every
                // focal law; Scan must already be set or this throws.
                foreach (ivF1FocalLaw l in Scan.Shots.Select(s => s.FocalLawRX as ivF1FocalLaw))
                {
                    l.SettingRX = m_rx;
                }

                // Probe lookup and the back-reference happen only for a non-null setting; a null
                // setting leaves the current probe id and probe unchanged.
                if (m_rx != null)
                {
                    int id = -1;
                    // A module type without a case here keeps the old probe id but still gets the
                    // back-reference below.
                    switch (m_rx.ModuleType)
                    {
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                            // The module's RXIdProbes table maps a receive channel index to a
                            // probe id; for example, an FPR8 setting with RX = 2 reads
                            // RXIdProbes[2] and passes it to RXProbeId, which updates the focal
                            // laws and RXProbe.
                            id = (m_rx.F1Module as ivFPR8).RXIdProbes[(int)(m_rx as ivSettingFPR8).RX];
                            RXProbeId = id;                            
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                            id = (m_rx.F1Module as ivFPR8A).RXIdProbes[(int)(m_rx as ivSettingFPR8A).RX];
                            RXProbeId = id;
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                            id = (m_rx.F1Module as ivFTT2).RXIdProbes[(int)(m_rx as ivSettingFTT2).RX];
                            RXProbeId = id;
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                            id = (m_rx.F1Module as ivFPRHF1).RXIdProbes[(int)(m_rx as ivSettingFPRHF1).RX];
                            RXProbeId = id;
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                            // Array modules have no per-channel table; the probe is found from the
                            // data scan's receive channel range and does nothing while DataScan is
                            // null.
                            AssignArrayRxProbe();
                            break;
                    }

                    // The setting keeps a reference back to this channel; SettingTX does not set
                    // one on the transmit setting.
                    m_rx.PhysicalChannel = this;
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public ivSetting SettingTX
        {
            get { return m_tx; }
            set 
            { 
                // Stored first so that AssignArrayTxProbe can read it back through SettingTX.
                m_tx = value;

                foreach (ivF1FocalLaw l in Scan.Shots.Select(s => s.FocalLawRX as ivF1FocalLaw))
                {
                    l.SettingTX = m_tx;
                }

                // A null setting is still pushed into the focal laws above, but the probe id is
                // left as it was.
                if (m_tx != null)
                {
                    int id = -1;
                    // Mirrors the SettingRX switch, using TXIdProbes indexed by the setting's TX
                    // channel; for example, an FTT2 setting with TX = 1 reads TXIdProbes[1].
                    switch (m_tx.ModuleType)
                    {
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                            id = (m_tx.F1Module as ivFPR8).TXIdProbes[(int)(m_tx as ivSettingFPR8).TX];
                            TXProbeId = id; 
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                            id = (m_tx.F1Module as ivFPR8A).TXIdProbes[(int)(m_tx as ivSettingFPR8A).TX];
                            TXProbeId = id; 
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                            id = (m_tx.F1Module as ivFTT2).TXIdProbes[(int)(m_tx as ivSettingFTT2).TX];
                            TXProbeId = id;
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                            id = (m_tx.F1Module as ivFPRHF1).TXIdProbes[(int)(m_tx as ivSettingFPRHF1).TX];
                            TXProbeId = id;
                            break;
                        case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                            // Does nothing while DataScan is null, so the TX probe of an array
                            // channel depends on the data scan being assigned first.
                            AssignArrayTxProbe();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// 
        /// </summary>
        public ivF1Channel.CALIBRATION_MODE CalibrationMode { get; set; }
        
        /// <summary>
        /// Calibration technique
        /// </summary>
        public ivACQChannel.CALIBRATION_TECHNIQUE CalibrationTechnique { get; set; }
        
        /// <summary>
        /// 
        /// </summary>
        public uint RXId
        {
            // Holds only what the AssignMembers methods parsed; it stays 0 for channels that were
            // not loaded from XML.
            get { return m_rx_id; }
        }

        /// <summary>
        /// 
        /// </summary>
        public uint TXId
        {
            get { return m_tx_id; }
        }

        #region Constructor
		/// <summary>
		/// Constructor, creates a configuration channel with the specified units
		/// by default.
		/// </summary>
		/// <param name="units"></param>
		/// <returns></returns>
		public ivF1PhysicalChannel(ivF1 equipment, mutMeasureUnits units) : base(units) 
        {
            // The equipment reference is needed later when a data scan is resolved during
            // deserialisation.
            m_equipment = equipment;

			m_wrapper = new WivF1PhysicalChannel();
            // These resets repeat the field initialisers and leave the channel with no settings,
            // no probes and ids of 0.
            m_probe_rx_id = -1;
            m_probe_rx = null;
            m_probe_tx_id = -1;
            m_probe_tx = null;
            m_rx = null;
            m_tx = null;
            m_rx_id = 0;
            m_tx_id = 0;

            // amplitudes

            mutUnit unit = new mutUnit();
            // Each unit's Id is taken from the list count just before it is added, so Ids match
            // list positions; the fixed indexes 1 and 2 used later in this class rely on this
            // order of additions.
            unit.Type = mutUnit.UnitsType.utAmplitude;
            unit.SubType = mutUnit.SubTypeUnit.subUF1Amplitude;
            unit.ConversionFactorToBase = 1;    // parado
            // Only the first amplitude unit sets an origin offset; the "-dB" unit sets 0 and the
            // percentage unit leaves it at whatever mutUnit starts with.
            unit.OrigintToBase = -100;
            unit.Name = "decibel";
            unit.Label = "dB";
            unit.Default = true;
            unit.Protected = true;
            unit.Id = (uint)AmplitudeUnits.Count;
            unit.Format = mutUnit.Formats.F0;
            AmplitudeUnits.Add(unit);

            unit = new mutUnit();
            unit.Type = mutUnit.UnitsType.utAmplitude;
            unit.SubType = mutUnit.SubTypeUnit.subUF1_05Amplitude;
            unit.ConversionFactorToBase = 1;    // parado
            unit.OrigintToBase = 0;
            unit.Name = "decibel";
            unit.Label = "-dB";
            unit.Default = false;
            unit.Protected = true;
            unit.Id = (uint)AmplitudeUnits.Count;
            unit.Format = mutUnit.Formats.F0;
            AmplitudeUnits.Add(unit);

            unit = new mutUnit();
            unit.Type = mutUnit.UnitsType.utAmplitude;
            unit.SubType = mutUnit.SubTypeUnit.subUF1PercentageAmplitude;
            unit.ConversionFactorToBase = 1;    // parado
            // Third amplitude entry (index 2 if the list started empty); UpdateProperties selects
            // it for linear signal modes.
            unit.Name = "percentage";
            unit.Label = "%";
            unit.Default = false;
            unit.Protected = true;
            unit.Id = (uint)AmplitudeUnits.Count;
            unit.Format = mutUnit.Formats.F0;
            AmplitudeUnits.Add(unit);

            // spaths

            unit = new mutUnit();
            unit.Type = mutUnit.UnitsType.utSoundPath;
            // Sound path factors are on the millimetre scale, whose own factor is 1: centimetre
            // 10, micron 0.001, inch 25.4 and mils 0.001 × 25.4 = 0.0254.
            unit.ConversionFactorToBase = 10;
            unit.Name = "centimeter";
            unit.Label = "cm";
            unit.Default = false;
            unit.Protected = true;
            unit.Id = (uint)SoundPathUnits.Count;
            unit.Format = mutUnit.Formats.F0F1;
            unit.SubType = mutUnit.SubTypeUnit.subUF2PathSoundPath;
            SoundPathUnits.Add(unit);

            unit = new mutUnit();
            unit.Type = mutUnit.UnitsType.utSoundPath;
            unit.ConversionFactorToBase = 1;
            unit.Name = "milimeter";
            unit.Label = "mm";
            unit.Default = true;
            unit.Protected = true;
            unit.Id = (uint)SoundPathUnits.Count;
            unit.Format = mutUnit.Formats.F0F2;
            unit.SubType = mutUnit.SubTypeUnit.subUF2PathSoundPath;
            SoundPathUnits.Add(unit);

            unit = new mutUnit();
            unit.Type = mutUnit.UnitsType.utSoundPath;
            unit.ConversionFactorToBase = 0.001;
            unit.Name = "micron";
            unit.Label = "µm";
            unit.Default = false;
            unit.Protected = true;
            unit.Id = (uint)SoundPathUnits.Count;
            unit.Format = mutUnit.Formats.F0;
            unit.SubType = mutUnit.SubTypeUnit.subUF2PathSoundPath;
            SoundPathUnits.Add(unit);

            unit = new mutUnit();
            unit.Type = mutUnit.UnitsType.utSoundPath;
            unit.ConversionFactorToBase = 25.4;
            unit.Name = "inch";
            unit.Label = "in";
            unit.Default = false;
            unit.Protected = true;
            unit.Id = (uint)SoundPathUnits.Count;
            unit.Format = mutUnit.Formats.F0;
            unit.SubType = mutUnit.SubTypeUnit.subUF2PathSoundPath;
            SoundPathUnits.Add(unit);

            unit = new mutUnit();
            unit.Type = mutUnit.UnitsType.utSoundPath;
            // One thousandth of an inch, so its factor is the inch factor scaled by 0.001, which
            // gives 0.0254.
            unit.ConversionFactorToBase = 0.001 * 25.4;
            unit.Name = "inch/1000";
            unit.Label = "mils";
            unit.Default = false;
            unit.Protected = true;
            unit.Id = (uint)SoundPathUnits.Count;
            unit.Format = mutUnit.Formats.F0D;
            unit.SubType = mutUnit.SubTypeUnit.subUF2PathSoundPath;
            SoundPathUnits.Add(unit);
            
            unit = new mutUnit();
            unit.Type = mutUnit.UnitsType.utSoundPath;
            // The microsecond and nanosecond units share the sound path type but carry the time
            // subtype, so code filtering on SubType can keep them apart from the distance units.
            unit.ConversionFactorToBase = 0.000001;
            unit.Name = "microsecond";
            unit.Label = "µs";
            unit.Default = false;
            unit.Protected = true;
            unit.Id = (uint)SoundPathUnits.Count;
            unit.Format = mutUnit.Formats.F0;
            unit.SubType = mutUnit.SubTypeUnit.subUF2PathTime;
            SoundPathUnits.Add(unit);

            unit = new mutUnit();
            unit.Type = mutUnit.UnitsType.utSoundPath;
            unit.ConversionFactorToBase = 0.000000001;
            unit.Name = "nanosecond";
            unit.Label = "ns";
            unit.Default = false;
            unit.Protected = true;
            unit.Id = (uint)SoundPathUnits.Count;
            unit.Format = mutUnit.Formats.F0;
            unit.SubType = mutUnit.SubTypeUnit.subUF2PathTime;
            SoundPathUnits.Add(unit);

            unit = new mutUnit();
            unit.Type = mutUnit.UnitsType.utSoundPath;
            // The sample unit has its own subtype, and its factor of 1 is the same number the
            // millimetre uses.
            unit.ConversionFactorToBase = 1;
            unit.Name = "sample";
            unit.Label = "sample";
            unit.Default = false;
            unit.Protected = true;
            unit.Id = (uint)SoundPathUnits.Count;
            unit.Format = mutUnit.Formats.F0D;
            unit.SubType = mutUnit.SubTypeUnit.subUF2PathSample;
            SoundPathUnits.Add(unit);

            // Index 1 is the "-dB" unit, not the "dB" unit that has Default set; UpdateProperties
            // may later switch to index 2.
            m_amplitude_unit = AmplitudeUnits[1];
            // Index 1 is the millimetre unit, the sound path entry marked Default.
            m_sound_path_unit = SoundPathUnits[1];
		}
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="other"></param>
        public ivF1PhysicalChannel(ivF1PhysicalChannel other) : base(other as ivPhysicalChannel)
        {
            // The copy gets a fresh wrapper of its own and shares the equipment; the settings,
            // probes and ids set in the other constructor are not copied here.
            m_wrapper = new WivF1PhysicalChannel();
            m_equipment = other.m_equipment;
        }
        #endregion

        #region Destructor
        /// <summary>
        /// Destructor, return software and hardware resources before destroy.
        /// </summary>
        public override void Dispose()
        {
            // The base is disposed first, then the scan and the wrapper, so the scan and wrapper
            // must not be shared with another live channel.
            base.Dispose();
            m_scan.Dispose();
            m_wrapper.Dispose();
        }
        #endregion

        #region ToString
        /// <summary>
        /// Return the name of the channel
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            //return the text that will be displayed in property grid as selector object.
            return m_name;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Shared projection from a shot to its RX focal law; non-F1 focal laws become null
        /// entries.
        /// </summary>
        static Func<mutShot, ivF1FocalLaw> en = s => s.FocalLawRX as ivF1FocalLaw;

        /// <summary>
        /// 
        /// </summary>        
        public ivF1FocalLaw ActiveFocalLaw
        {
            get
            {
                // m_active_shot must index an existing shot, or the list indexer throws.
                return Scan.Shots[m_active_shot].FocalLawRX as ivF1FocalLaw;
            }
        }

        /// <summary>
        /// 
        /// </summary>        
        public IEnumerable<ivF1FocalLaw> AllRxFocalLaws
        {
            get
            {
                // Select is deferred, so the sequence reflects the shots that are present at
                // enumeration time, not at the moment the property is read.
                return Scan.Shots.Select(en);
            }
        }

        public bool HWInterfaceGateDetected
        {
            get
            {
                // No local copy is kept; the wrapper alone holds this flag.
                return m_wrapper.InterfaceGateDetected;
            }
            set
            {
                m_wrapper.InterfaceGateDetected = value;
            }
        }

        public bool HWInterfaceGateDetectedACK
        {
            get
            {
                // The ACK flag is likewise stored only on the wrapper.
                return m_wrapper.InterfaceGateACKDetected;
            }
            set
            {
                m_wrapper.InterfaceGateACKDetected = value;
            }
        }
        #endregion

		#region ISerialize Members

        /// <summary>
        /// 
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="doc"></param>
        /// <returns></returns>
		public override XmlNode Serialize(XmlNode parent, XmlDocument doc)
		{
            // The base writes its own node first, and the F1 node is nested inside it; DeSerialize
            // reads in the same order.
            XmlNode node_base = base.Serialize(parent, doc);

            // Version "4" is what DeSerialize maps to AssignMembers3, which reads everything
            // written here, including DDRTxOff.
            XmlNode channel_node = mutXMLTools.AddObjectNode("F1PhysicalChannel", "4", this.GetType(), doc);
            node_base.AppendChild(channel_node);


            XmlAttribute attr;

            attr = mutXMLTools.CreateAttribute("AcqSysId", channel_node, doc);
            attr.Value = m_acq_sys_id.ToString();

            attr = mutXMLTools.CreateAttribute("SettingRxId", channel_node, doc);
            // Both settings must be set before saving, because their Id is read directly.
            attr.Value = m_rx.Id.ToString();

            attr = mutXMLTools.CreateAttribute("SettingTxId", channel_node, doc);
            attr.Value = m_tx.Id.ToString();

            attr = mutXMLTools.CreateAttribute("AmplitudeUnitId", channel_node, doc);
            // IndexOf gives -1 for a unit not in the list; on load the -1 check skips it, so the
            // constructor default stays in place.
            attr.Value = AmplitudeUnits.IndexOf(m_amplitude_unit).ToString();

            attr = mutXMLTools.CreateAttribute("SoundPathUnitId", channel_node, doc);
            attr.Value = SoundPathUnits.IndexOf(m_sound_path_unit).ToString();

            // The attribute is omitted without a data scan, so loading leaves DataScan untouched.
            if (DataScan != null)
            {
                attr = mutXMLTools.CreateAttribute("DataScan", channel_node, doc);
                attr.Value = DataScan.ScanId.ToString();
            }

            attr = mutXMLTools.CreateAttribute("DDRTxOff", channel_node, doc);
            attr.Value = DDRTxOff.ToString();

            return channel_node;
		}

        /// <summary>
        /// 
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        public override XmlNode DeSerialize(XmlNode parent) 
		{        
			// The base node is returned even when the F1 child node is missing or has an unknown
			// version, in which case no member is assigned.
			XmlNode node_base = base.DeSerialize(parent);

            XmlNode node_channel = null;
            // VerifyNode finds the F1PhysicalChannel child and returns its version; each newer
            // reader adds attributes to an older one (4 = 3 + DDRTxOff, 3 = 2 + DataScan), and
            // version 1 also rebuilds the shot list.
            switch (mutXMLTools.VerifyNode(node_base, "F1PhysicalChannel", ref node_channel))
            {
                case 4:
                    AssignMembers3(node_channel);
                    break;
                case 3:
                    AssignMembers2(node_channel);
                    break;
                case 2:
                    AssignMembers1(node_channel);
                    break;
                case 1:
                    AssignMembers(node_channel);
                    break;
            }

            return node_base;
		}

        void AssignMembers3(XmlNode node_channel)
        {
            // The version 3 fields are read first, then the DDR flag that only version 4 writes.
            AssignMembers2(node_channel);
            XmlAttribute attr;
            attr = node_channel.Attributes["DDRTxOff"];
            // AttributeToBool takes the field by ref, so it writes m_DDRTxOff directly rather than
            // going through the property.
            mutXMLTools.AttributeToBool(attr, ref m_DDRTxOff);
        }

		protected void AssignMembers(XmlNode node_channel) 
		{
            bool b;
            uint id;
            int i;

            XmlAttribute attr;

            // Access id
            attr = node_channel.Attributes["AcqSysId"];
            // Each attribute is applied only when it is present and parses; otherwise the current
            // value is kept.
            if(attr != null && uint.TryParse(attr.Value, out id))
            {
                m_acq_sys_id = id;
            }

            
            // setting rx id
            attr = node_channel.Attributes["SettingRxId"];
            if (attr != null && uint.TryParse(attr.Value, out id))
            {
                m_rx_id = id;
            }

            // setting tx id
            attr = node_channel.Attributes["SettingTxId"];
            if (attr != null && uint.TryParse(attr.Value, out id))
            {
                m_tx_id = id;
            }

            // Identifiers of firmware, acquisition and raw projects
            ivF1FocalLaw fl = null;           

            // we assume we could reuse SCAN (only on single channel instruments)
            Scan.Shots.Clear();


            {
                // After the Clear above the list is empty, so a single shot with new RX and TX
                // focal laws is always created; its RX focal law receives the ids below.
                if (Scan.Shots.Count == 0)
                {
                    mutShot s = new mutShot();
                    s.FocalLawRX = new ivF1FocalLaw();
                    s.FocalLawTX = new ivF1FocalLaw();
                    Scan.AddShot(s);
                }

                fl = Scan.Shots[0].FocalLawRX as ivF1FocalLaw;

                // Older files name these attributes with "RF"; the values go into the focal law's
                // FW ids.
                attr = node_channel.Attributes["ChannelRFId"];
                if (attr != null && uint.TryParse(attr.Value, out id))
                {
                    fl.ChannelFWId = id;
                }

                attr = node_channel.Attributes["ChannelATId"];
                if (attr != null && uint.TryParse(attr.Value, out id))
                {
                    fl.ChannelATId = id;
                }

                attr = node_channel.Attributes["ChannelRAWId"];
                if (attr != null && uint.TryParse(attr.Value, out id))
                {
                    fl.ChannelRAWId = id;
                }

                attr = node_channel.Attributes["ProjectRFId"];
                if (attr != null && uint.TryParse(attr.Value, out id))
                {
                    fl.ProjectFWId = id;
                }

                attr = node_channel.Attributes["ProjectATId"];
                if (attr != null && uint.TryParse(attr.Value, out id))
                {
                    fl.ProjectATId = id;
                }

                attr = node_channel.Attributes["ProjectRAWId"];
                if (attr != null && uint.TryParse(attr.Value, out id))
                {
                    fl.ProjectRAWId = id;
                }

                // calibrated file                    
                attr = node_channel.Attributes["Calibrated"];
                // A missing or unparsable Calibrated attribute counts as calibrated; only an
                // explicit false clears it.
                if (attr != null && bool.TryParse(attr.Value, out b))
                {
                    fl.Calibrated = b;
                }
                else
                {
                    fl.Calibrated = true;
                }
            }

            // amplitude units id
            attr = node_channel.Attributes["AmplitudeUnitId"];
            // Index -1 and any index at or past the end are ignored; for example, with three
            // amplitude units, "2" selects percentage and "3" keeps the current unit.
            if (attr != null && int.TryParse(attr.Value, out i) && i != -1 && i < AmplitudeUnits.Count)
            {
                m_amplitude_unit = AmplitudeUnits[i];
            }

            // sound path units id
            attr = node_channel.Attributes["SoundPathUnitId"];
            if (attr != null && int.TryParse(attr.Value, out i) && i != -1 && i < SoundPathUnits.Count)
            {
                m_sound_path_unit = SoundPathUnits[i];
            }
		}

        //'1' sw load assign members
        protected void AssignMembers1(XmlNode node_channel)
        {
            // Version 2 reads the same ids and units as version 1 but keeps the existing shots and
            // focal laws untouched.
            uint id;
            int i;

            XmlAttribute attr;
            // Access id
            attr = node_channel.Attributes["AcqSysId"];
            if (attr != null && uint.TryParse(attr.Value, out id))
            {
                m_acq_sys_id = id;
            }

            // setting rx id
            attr = node_channel.Attributes["SettingRxId"];
            if (attr != null && uint.TryParse(attr.Value, out id))
            {
                m_rx_id = id;
            }

            // setting tx id
            attr = node_channel.Attributes["SettingTxId"];
            if (attr != null && uint.TryParse(attr.Value, out id))
            {
                m_tx_id = id;
            }

            // amplitude units id
            attr = node_channel.Attributes["AmplitudeUnitId"];
            // The unit index checks are the same as in AssignMembers.
            if (attr != null && int.TryParse(attr.Value, out i) && i != -1 && i < AmplitudeUnits.Count)
            {
                m_amplitude_unit = AmplitudeUnits[i];
            }

            // sound path units id
            attr = node_channel.Attributes["SoundPathUnitId"];
            if (attr != null && int.TryParse(attr.Value, out i) && i != -1 && i < SoundPathUnits.Count)
            {
                m_sound_path_unit = SoundPathUnits[i];
            }
        }

        //'2' sw load assign members
        protected void AssignMembers2(XmlNode node_channel)
        {
            // Version 3 adds the DataScan reference on top of the version 2 fields.
            uint id;
            int i;

            XmlAttribute attr;
            // Access id
            attr = node_channel.Attributes["AcqSysId"];
            if (attr != null && uint.TryParse(attr.Value, out id))
            {
                m_acq_sys_id = id;
            }

            // setting rx id
            attr = node_channel.Attributes["SettingRxId"];
            if (attr != null && uint.TryParse(attr.Value, out id))
            {
                m_rx_id = id;
            }

            // setting tx id
            attr = node_channel.Attributes["SettingTxId"];
            if (attr != null && uint.TryParse(attr.Value, out id))
            {
                m_tx_id = id;
            }

            // amplitude units id
            attr = node_channel.Attributes["AmplitudeUnitId"];
            if (attr != null && int.TryParse(attr.Value, out i) && i != -1 && i < AmplitudeUnits.Count)
            {
                m_amplitude_unit = AmplitudeUnits[i];
            }

            // sound path units id
            attr = node_channel.Attributes["SoundPathUnitId"];
            if (attr != null && int.TryParse(attr.Value, out i) && i != -1 && i < SoundPathUnits.Count)
            {
                m_sound_path_unit = SoundPathUnits[i];
            }

            attr = node_channel.Attributes["DataScan"];
            if (attr != null)
            {
                // The attribute text must be a valid Guid or the constructor throws
                // FormatException; GetScanById decides what DataScan becomes for an unknown id.
                DataScan = m_equipment.ScanManager.GetScanById(new Guid(attr.Value));
            }
        }

        void AssignArrayTxProbe()
        {
            // Without a data scan there is no channel range, so the TX probe is left as it was.
            if (DataScan != null)
            {
                ivFPA128M f1_module = (SettingTX.F1Module as ivFPA128M);
                // The range is built from the module's aperture size; the cast assumes the TX
                // setting belongs to an FPA128M module, which is the only case that calls this
                // method.
                ivDataScan.ivDataPhasedArrayChannelRange range = DataScan.GetTxChannelRange(f1_module.ApertureSize, true);

                List<ivF1ArrayProbe> probes = f1_module.FindProbeInRange(range);
                // Only the first matching probe is used; with no match both the id and the probe
                // stay unchanged.
                if (probes.Count > 0)
                {
                    // clone Probe for specific tolerance configuration by equipment
                    TXProbeId = probes[0].ProbeId;
                    // Order matters: TXProbeId first pushes the id and resolves a probe from shot
                    // 0, then TXProbe overwrites that result with the array probe object itself.
                    TXProbe = probes[0].Probe;
                }
            }
        }

        void AssignArrayRxProbe()
        {
            // Mirrors AssignArrayTxProbe, but uses the receive channel range of the data scan and
            // the RX setting's module.
            if (DataScan != null)
            {
                ivFPA128M f1_module = (SettingRX.F1Module as ivFPA128M);
                ivDataScan.ivDataPhasedArrayChannelRange range = DataScan.GetRxChannelRange(f1_module.ApertureSize, true);

                List<ivF1ArrayProbe> probes = f1_module.FindProbeInRange(range);
                if (probes.Count > 0)
                {
                    // clone Probe for specific tolerance configuration by equipment
                    RXProbeId = probes[0].ProbeId;
                    // Set after RXProbeId so that the setter's lookup through shot 0 does not
                    // replace this probe.
                    RXProbe = probes[0].Probe;
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="acquistion_projects"></param>
        public override void SolveProjectsIdentifiers(List<mutAppProject> acquistion_projects)
        {
            // Every project is flagged as array or not before the focal laws use the list, so
            // their resolution sees the flag.
            foreach(mutAppProject project in acquistion_projects)
            {
                project.MetaChannel.Array = this.IsArray;
            }

            // Both focal laws of every shot resolve their project ids against the same list, given
            // the shot and the scan as context.
            foreach (mutShot shot in Scan.Shots)
            {
                (shot.FocalLawRX as ivFocalLaw).SolveProjectsIdentifiers(acquistion_projects, shot, Scan);
                (shot.FocalLawTX as ivFocalLaw).SolveProjectsIdentifiers(acquistion_projects, shot, Scan);
            }
        }

        public void SolveFocalLawsIdentifiers()
        {
            // Only FPA128M settings need focal law ids; for any other setting type the method
            // leaves the focal laws unchanged.
            if (m_rx is ivSettingFPA128M)
            {
                ivSettingFPA128M setting_fpa128m = m_rx as ivSettingFPA128M;
                foreach (mutShot shot in Scan.Shots)
                {
                    (shot.FocalLawRX as ivF1FocalLaw).SolveFocalLawId(setting_fpa128m);
                }
            }

            // When RX and TX share one FPA128M setting, both focal laws of each shot are solved
            // against that same object.
            if (m_tx is ivSettingFPA128M)
            {
                ivSettingFPA128M setting_fpa128m = m_tx as ivSettingFPA128M;
                foreach (mutShot shot in Scan.Shots)
                {
                    (shot.FocalLawTX as ivF1FocalLaw).SolveFocalLawId(setting_fpa128m);
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override string Description
        {
            get
            {
                // Builds the TX part first and then the RX part; module and channel numbers are
                // shown 1-based by adding 1 to the stored indexes.
                string res = "";

                // Both settings must be non-null here; a module type without a case adds no TX
                // text.
                switch (m_tx.ModuleType)
                {
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                        ivSettingFPR8 setting_fpr8 = m_tx as ivSettingFPR8;
                        // Example: TX = 0 on module Id 2 gives "FPR8:3 TX:1 ".
                        res += String.Format("FPR8:{1} TX:{0} ", setting_fpr8.TX + 1, setting_fpr8.F1Module.Id + 1);
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                        ivSettingFPR8A setting_fpr8a = m_tx as ivSettingFPR8A;
                        res += String.Format("FPR8A:{1} TX:{0} ", setting_fpr8a.TX + 1, setting_fpr8a.F1Module.Id + 1);
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                        ivSettingFTT2 setting_ftt2 = m_tx as ivSettingFTT2;
                        res += String.Format("FTT2:{1} TX:{0} ", setting_ftt2.TX + 1, setting_ftt2.F1Module.Id + 1);
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                        ivSettingFPRHF1 setting_fprhf1 = m_tx as ivSettingFPRHF1;
                        res += String.Format("FPRHF1:{1} TX:{0} ", setting_fprhf1.TX + 1, setting_fprhf1.F1Module.Id + 1);
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                        ivSettingFPA128M setting_fpa128m = m_tx as ivSettingFPA128M;
                        res += String.Format("FPA128M:{1} TX:{0} ", setting_fpa128m.TX + 1, setting_fpa128m.F1Module.Id + 1);
                        break;
                }

                switch (m_rx.ModuleType)
                {
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                        ivSettingFPR8 setting_fpr8 = m_rx as ivSettingFPR8;
                        
                        // When one setting object serves both directions, the module prefix is
                        // already in the TX part, so only the RX number is added; for example, a
                        // shared FPR8 setting on module 0 with TX 0 and RX 1 gives "FPR8:1 TX:1
                        // RX:2 ".
                        if (m_tx != m_rx)
                            res += String.Format("FPR8:{1} RX:{0} ", setting_fpr8.RX + 1, setting_fpr8.F1Module.Id + 1);
                        else
                            res += String.Format("RX:{0} ", setting_fpr8.RX + 1);
                        
                        // The probe name goes on a new line; "NOT ASSIGNED" is appended directly
                        // after the RX text with no newline.
                        if (RXProbe != null)
                            res += "\nProbe: " + RXProbe.Name;
                        else
                            res += "NOT ASSIGNED";

                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                        ivSettingFPR8A setting_fpr8a = m_rx as ivSettingFPR8A;
                        
                        if (m_tx != m_rx)
                            res += String.Format("FPR8A:{1} RX:{0} ", setting_fpr8a.RX + 1, setting_fpr8a.F1Module.Id + 1);
                        else
                            res += String.Format("RX:{0} ", setting_fpr8a.RX + 1);
                        
                        if (RXProbe != null)
                            res += "\nProbe: " + RXProbe.Name;
                        else
                            res += "NOT ASSIGNED";
                        
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                        ivSettingFTT2 setting_ftt2 = m_rx as ivSettingFTT2;
                        
                        if (m_tx != m_rx)
                            res += String.Format("FTT2:{1} RX:{0} ", setting_ftt2.RX + 1, setting_ftt2.F1Module.Id + 1);
                        else
                            res += String.Format("RX:{0} ", setting_ftt2.RX + 1);
                        
                        if (RXProbe != null)
                            res += "\nProbe: " + RXProbe.Name;
                        else
                            res += "NOT ASSIGNED";

                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                        ivSettingFPRHF1 setting_fprhf1 = m_rx as ivSettingFPRHF1;
                        
                        if (m_tx != m_rx)
                            res += String.Format("FPRHF1:{1} RX:{0} ", setting_fprhf1.RX + 1, setting_fprhf1.F1Module.Id + 1);
                        else
                            res += String.Format("RX:{0} ", setting_fprhf1.RX + 1);
                        
                        if (RXProbe != null)
                            res += "\nProbe: " + RXProbe.Name;
                        else
                            res += "NOT ASSIGNED";
                        
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                        ivSettingFPA128M setting_fpa128m = m_rx as ivSettingFPA128M;
                        
                        if (m_tx != m_rx)
                            res += String.Format("FPA128M:{1} RX:{0} ", setting_fpa128m.RX + 1, setting_fpa128m.F1Module.Id + 1);
                        else
                            res += String.Format("RX:{0} ", setting_fpa128m.RX + 1);
                        
                        if (RXProbe != null)
                            res += "\nProbe: " + RXProbe.Name;
                        else
                            res += "NOT ASSIGNED";

                        break;
                }
                
                return res;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override bool IsRawScanEnable
        {
            get
            {
                // Stays false when the RX module type has no case below.
                bool enable = false;

                // Only the receive setting is consulted; the transmit setting's raw scan flag
                // plays no part.
                switch (m_rx.ModuleType)
                {
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                        ivSettingFPR8 setting_fpr8 = m_rx as ivSettingFPR8;
                        enable = setting_fpr8.RawSCAN.Enable;
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                        ivSettingFPR8A setting_fpr8a = m_rx as ivSettingFPR8A; 
                        enable = setting_fpr8a.RawSCAN.Enable;
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                        ivSettingFTT2 setting_ftt2 = m_rx as ivSettingFTT2;
                        enable = setting_ftt2.RawSCAN.Enable;
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                        ivSettingFPRHF1 setting_fprhf1 = m_rx as ivSettingFPRHF1;
                        enable = setting_fprhf1.RawSCAN.Enable;
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                        ivSettingFPA128M setting_fpa128m = m_rx as ivSettingFPA128M;
                        enable = setting_fpa128m.RawSCAN.Enable;
                        break;
                }

                return enable;
            }
        }

        /// <summary>
        /// Reaches XML only through version 4 nodes; loading older versions keeps its current
        /// value.
        /// </summary>
        bool m_DDRTxOff = false;
        /// <summary>
        /// 
        /// </summary>
        public bool DDRTxOff
        {
            get { return m_DDRTxOff; }
            set { m_DDRTxOff = value; }
        }
        #endregion

        #region ChannelMethods
        /// <summary>
        /// 
        /// </summary>
        public override void UpdateProperties()
        {
            // Every RX focal law refreshes its own properties before the amplitude unit and filter
            // are updated; m_rx must be non-null for the switch that follows.
            foreach (ivF1FocalLaw l in Scan.Shots.Select(s => s.FocalLawRX as ivF1FocalLaw))
            {
                l.UpdateProperties();
            }

            // Picks the amplitude unit from the RX signal mode: logarithmic modes select index 1
            // ("-dB") and all others select index 2 (%); then the IIR filter is recomputed for the
            // new sampling frequency.
            switch (m_rx.ModuleType)
            {
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8:

                    ivSettingFPR8 setting_fpr8 = m_rx as ivSettingFPR8;
                    switch (setting_fpr8.SignalMode)
                    {
                        case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC:
                            // All three logarithmic FPR8 modes map to the same unit and differ
                            // only in their case label.
                            AmplitudeUnit = AmplitudeUnits[1] as mutUnit;
                            break;
                        case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                            AmplitudeUnit = AmplitudeUnits[1] as mutUnit;
                            break;
                        case WF1_FPR8_SIGNAL_MODE.WF1_FPR8_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                            AmplitudeUnit = AmplitudeUnits[1] as mutUnit;
                            break;
                        default:
                            AmplitudeUnit = AmplitudeUnits[2] as mutUnit;
                            break;
                    }

                    // for FPR8-
                    setting_fpr8.IIRFilter.SamplingFrequency = 62.5;
                    // SamplingFrequency is set before Compute so that the filter is built for that
                    // frequency; FPRHF1 does neither.
                    setting_fpr8.IIRFilter.Compute();
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:

                    ivSettingFPR8A setting_fpr8a = m_rx as ivSettingFPR8A;
                    switch (setting_fpr8a.SignalMode)
                    {
                        case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC:
                            AmplitudeUnit = AmplitudeUnits[1] as mutUnit;
                            break;
                        case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                            AmplitudeUnit = AmplitudeUnits[1] as mutUnit;
                            break;
                        case WF1_FPR8A_SIGNAL_MODE.WF1_FPR8A_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                            AmplitudeUnit = AmplitudeUnits[1] as mutUnit;
                            break;
                        default:
                            AmplitudeUnit = AmplitudeUnits[2] as mutUnit;
                            break;
                    }

                    // for FPR8A
                    setting_fpr8a.IIRFilter.SamplingFrequency = 62.5;
                    setting_fpr8a.IIRFilter.Compute();
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    
                    ivSettingFTT2 setting_ftt2 = m_rx as ivSettingFTT2;
                    // FTT2 lists only the full-wave and true-envelope logarithmic modes; any other
                    // mode falls through to percentage.
                    switch (setting_ftt2.SignalMode)
                    {
                        case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                            AmplitudeUnit = AmplitudeUnits[1] as mutUnit;
                            break;
                        case WF1_FTT2_SIGNAL_MODE.WF1_FTT2_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                            AmplitudeUnit = AmplitudeUnits[1] as mutUnit;
                            break;
                        default:
                            AmplitudeUnit = AmplitudeUnits[2] as mutUnit;
                            break;
                    }

                    // for FTT2
                    setting_ftt2.IIRFilter.SamplingFrequency = 62.5;
                    setting_ftt2.IIRFilter.Compute();
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:

                    ivSettingFPRHF1 setting_fprhf1 = m_rx as ivSettingFPRHF1;
                    // The switch has only a default branch, so every FPRHF1 signal mode uses
                    // percentage, and no IIR filter is touched.
                    switch (setting_fprhf1.SignalMode)
                    {
                        default:
                            AmplitudeUnit = AmplitudeUnits[2] as mutUnit;
                            break;
                    }
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                    
                    ivSettingFPA128M setting_fpa128m = m_rx as ivSettingFPA128M;
                    // Same mapping as FTT2: full-wave and true-envelope logarithmic modes use
                    // "-dB", and the rest use percentage.
                    switch (setting_fpa128m.SignalMode)
                    {
                        case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                            AmplitudeUnit = AmplitudeUnits[1] as mutUnit;
                            break;
                        case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                            AmplitudeUnit = AmplitudeUnits[1] as mutUnit;
                            break;
                        default:
                            AmplitudeUnit = AmplitudeUnits[2] as mutUnit;
                            break;
                    }

                    // for FPA128M
                    setting_fpa128m.IIRFilter.SamplingFrequency = 62.5;
                    setting_fpa128m.IIRFilter.Compute();
                    break;
            }     
        }

        /// <summary>
        /// 
        /// </summary>
        public void UpdateChannelsProjects()
        {
            // Each RX focal law updates its own channel projects; TX focal laws are not visited.
            foreach (ivF1FocalLaw l in Scan.Shots.Select(s => s.FocalLawRX as ivF1FocalLaw))
            {
                l.UpdateChannelsProjects();
            }
        }
        #endregion
    }
}
