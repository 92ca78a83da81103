/*
 * Binds one hardware focal law to up to three acquisition channels and their projects (FW, AT,
 * RAW), together with the TX/RX module settings and the custom probes. Numeric ids are set by the
 * caller or read by DeSerialize, and SolveProjectsIdentifiers later turns them into project and
 * channel objects and rebuilds the logical-channel list. SolveFocalLawId then resolves the array
 * focal law for this law and its children. The calibration methods derive a sound-path origin and
 * a per-sample resolution from one or two echoes or from a given sound speed, write them to a
 * channel, and then refresh reconstructers, DAC and the interface gate. VerifyASCANWindow converts
 * the channel's sound-path A-scan window into module sample counts, and UpdateProperties converts
 * the module setting back into sound path.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using mutKernel;
using ivKernel;
using WivF1;
using mutApplication;
using mutGUIKernel;


namespace ivF1
{
    /// <summary>
    /// Focal law
    /// </summary>
    public class ivF1FocalLaw: ivKernel.ivFocalLaw
    {
        #region members
        /// <summary>
        /// Transmit setting, stored and returned through SettingTX.
        /// </summary>
        private ivSetting m_tx;
        /// <summary>
        /// Receive setting. Its ModuleType selects the branch in UpdateInterfaceGate,
        /// UpdateProperties and the interface-gate calibrations, and each branch casts it to the
        /// matching concrete setting class, so the object's type must agree with ModuleType or the
        /// cast throws.
        /// </summary>
        private ivSetting m_rx;

        /// <summary>
        /// Array focal law picked by SolveFocalLawId. For FPA128M modules its PostTrigger and
        /// AcqASCAN take the place of the RX setting's fields. It also receives the channel
        /// references assigned through ChannelFW, ChannelAT and ChannelRAW.
        /// </summary>
        private ivFPA128MFocalLaw m_focal_law;
        /// <summary>
        /// Index into the setting's RX or TX focal-law list. The constructor sets it to -1, and
        /// SolveFocalLawId skips any index outside the list.
        /// </summary>
        private int m_focal_law_id;

        /// <summary>
        /// FW channel. Its SamplingFrequency, DigitalizationFrequency and
        /// InterfaceGate.SamplingFrequency are the reference grid when A-scan windows move between
        /// FW samples and RAW samples.
        /// </summary>
        private ivF1Channel m_channel_fw;
        /// <summary>
        /// Position of the FW channel in the FW project's MetaChannel, as read from XML or set by a
        /// caller; SolveProjectsIdentifiers turns it into m_channel_fw.
        /// </summary>
        private UInt32 m_channel_fw_id;

        /// <summary>
        /// AT channel; its calibration is set by the AT calibration methods and it is added to the
        /// logical channels between RAW and a monitor FW channel.
        /// </summary>
        private ivF1Channel m_channel_at;
        /// <summary>
        /// Position of the AT channel in the AT project's MetaChannel, resolved by
        /// SolveProjectsIdentifiers.
        /// </summary>
        private UInt32 m_channel_at_id;

        /// <summary>
        /// RAW channel. Its CalSoundPathResolution, CalSoundPathOrigin and CurrentFactorCompression
        /// turn interface-gate and A-scan sample positions into sound path, so most window and gate
        /// conversions need it to be set.
        /// </summary>
        private ivF1Channel m_channel_raw;
        /// <summary>
        /// Position of the RAW channel in the RAW project's MetaChannel, resolved by
        /// SolveProjectsIdentifiers.
        /// </summary>
        private UInt32 m_channel_raw_id;

        /// <summary>
        /// FW project. MainProject returns it first, and the probe-id setters search its
        /// ProbeHolder before the AT project's.
        /// </summary>
        private mutAppProject m_project_fw;
        /// <summary>
        /// Index into the acquisition project list passed to SolveProjectsIdentifiers.
        /// </summary>
        private UInt32 m_project_fw_id;

        /// <summary>
        /// AT project; it is searched for probes only when there is no FW project.
        /// </summary>
        private mutAppProject m_project_at;
        /// <summary>
        /// Index into the acquisition project list for the AT project.
        /// </summary>
        private UInt32 m_project_at_id;

        /// <summary>
        /// RAW project; the RAW calibrations write the measured velocity into part 0 of its piece.
        /// </summary>
        private mutAppProject m_project_raw;
        /// <summary>
        /// Index into the acquisition project list for the RAW project.
        /// </summary>
        private UInt32 m_project_raw_id;

        /// <summary>
        /// Base delay. After a version-1 read it is filled from the array focal law's PostTrigger
        /// on the next FocalLaw assignment; a version-2 read takes it from XML.
        /// </summary>
        private UInt32 m_base_delay;
        /// <summary>
        /// Delay correction, kept as given and round-tripped through XML.
        /// </summary>
        private int m_delay_correction;


        /// <summary>
        /// RX probe object. It is replaced only by the RXProbe setter or by a successful RXProbeId
        /// lookup.
        /// </summary>
        private mutProbe m_probe_rx;
        /// <summary>
        /// RX probe id; -1 means no probe.
        /// </summary>
        private int m_probe_rx_id;

        /// <summary>
        /// TX probe object, kept in step with m_probe_tx_id by the TXProbeId setter.
        /// </summary>
        private mutProbe m_probe_tx;
        /// <summary>
        /// TX probe id; -1 means no probe.
        /// </summary>
        private int m_probe_tx_id;

        /// <summary>
        /// Set by AssignMembers and cleared by AssignMembers2 or by the first FocalLaw assignment;
        /// while set, that assignment copies PostTrigger into BaseDelay.
        /// </summary>
        private bool m_must_initialize_base_delay;

        #endregion

        #region accessors

        /// <summary>
        /// Accessor that gets/sets the rx setting
        /// </summary>
        public ivSetting SettingRX
        {
            set
            {
                m_rx = value;
            }

            get
            {
                return m_rx;
            }
        }

        /// <summary>
        /// Accessor that gets/sets the tx setting
        /// </summary>
        public ivSetting SettingTX
        {
            set
            {
                m_tx = value;
            }

            get
            {
                return m_tx;
            }
        }

        /// <summary>
        /// Accessor that gets/sets the array focal law
        /// </summary>
        public ivFPA128MFocalLaw FocalLaw
        {
            get
            {
                return m_focal_law;
            }

            set
            {
                // The value must not be null, because its IndexId is read right away and cached as
                // the index used by IndexFocalLaw and Serialize.
                m_focal_law = value;
                m_focal_law_id = value.IndexId;

                // Only the first assignment after a version-1 read copies PostTrigger into
                // BaseDelay. Clearing the flag keeps later reassignments from overwriting a
                // BaseDelay the user may have changed.
                if (m_must_initialize_base_delay)
                {
                    BaseDelay = value.PostTrigger;
                    m_must_initialize_base_delay = false;
                }

            }
        }

        /// <summary>
        /// Accessor that gets the index focal law id
        /// </summary>
        public int IndexFocalLaw
        {
            // Returns -1 until an index is read from XML or a focal law is assigned.
            get
            {
                return m_focal_law_id;
            }
        }

        /// <summary>
        /// Accessor that gets/sets the rx custom probe
        /// </summary>
        public mutProbe RXProbe
        {
            // Assigning the probe object directly changes neither RXProbeId nor the probes on the
            // logical channels; the RXProbeId setter is the one that propagates.
            set
            {
                m_probe_rx = value;
            }

            get
            {
                return m_probe_rx;
            }
        }

        /// <summary>
        /// Accessor that gets/sets the tx custom probe
        /// </summary>
        public mutProbe TXProbe
        {
            // Like RXProbe, this only replaces the local reference.
            set
            {
                m_probe_tx = value;
            }

            get
            {
                return m_probe_tx;
            }
        }

        /// <summary>
        /// Accessor that gets/sets the rx probe id
        /// </summary>
        public int RXProbeId
        {
            set
            {
                // The id is stored before the lookup, so the getter returns the new id even when
                // no probe with that id is found.
                m_probe_rx_id = value;

                // -1 clears only the local probe; the logical channels keep whatever probes they
                // already have.
                if (m_probe_rx_id == -1)
                {
                    m_probe_rx = null;
                    return;
                }

                mutProbe probe = null;

                // Only one project is searched: the FW project if it is set, otherwise the AT
                // project. The RAW project is not consulted, so with only a RAW project the lookup
                // finds nothing.
                if (m_project_fw != null)
                {
                    probe = m_project_fw.ProbeHolder.ProbesById(m_probe_rx_id);
                }
                else if (m_project_at != null)
                {
                    probe = m_project_at.ProbeHolder.ProbesById(m_probe_rx_id);
                }

                
                // For an unknown id, m_probe_rx keeps its previous object while m_probe_rx_id
                // already holds the new id.
                if (probe == null)
                {
                    return;
                }

                m_probe_rx = probe;

                // Pushes both the id and the probe to every channel in the logical-channel list,
                // so UpdateChannelsProjects must already have run for the channels to receive
                // them.
                foreach (ivLogicalChannel logical_channel in LogicalChannels)
                {
                    logical_channel.Channel.RXProbeId = m_probe_rx_id;
                    logical_channel.Channel.RXProbe = probe;
                }
            }

            get
            {
                return m_probe_rx_id;
            }
        }

        /// <summary>
        /// Accessor that gets/sets the tx probe id
        /// </summary>
        public int TXProbeId
        {
            set
            {
                // Same flow as RXProbeId: the id is stored first, -1 clears only the local probe,
                // and an unknown id leaves the old probe in place.
                m_probe_tx_id = value;

                if (m_probe_tx_id == -1)
                {
                    m_probe_tx = null;
                    return;
                }

                mutProbe probe = null;

                // Looked up in the FW project, or in the AT project when there is no FW project.
                if (m_project_fw != null)
                {
                    probe = m_project_fw.ProbeHolder.ProbesById(m_probe_tx_id);
                }
                else if (m_project_at != null)
                {
                    probe = m_project_at.ProbeHolder.ProbesById(m_probe_tx_id);
                }

                if (probe == null)
                {
                    return;
                }

                m_probe_tx = probe;

                // Propagates to the channels currently in the logical-channel list.
                foreach (ivLogicalChannel logical_channel in LogicalChannels)
                {
                    logical_channel.Channel.TXProbeId = m_probe_tx_id;
                    logical_channel.Channel.TXProbe = probe;
                }
            }

            get
            {
                return m_probe_tx_id;
            }
        }

        /// <summary>
        /// Accessor that gets/sets the id of the FW channel
        /// </summary>
        public UInt32 ChannelFWId
        {
            // Changing this has no effect on ChannelFW until SolveProjectsIdentifiers runs again.
            get
            {
                return m_channel_fw_id;
            }

            set
            {
                m_channel_fw_id = value;
            }
        }

        /// <summary>
        /// Accessor that gets/sets the id of the AT channel
        /// </summary>
        public UInt32 ChannelATId
        {
            get
            {
                return m_channel_at_id;
            }

            set
            {
                m_channel_at_id = value;
            }
        }

        /// <summary>
        /// Accessor that gets/sets the id of the RAW channel
        /// </summary>
        public UInt32 ChannelRAWId
        {
            get
            {
                return m_channel_raw_id;
            }

            set
            {
                m_channel_raw_id = value;
            }
        }

        /// <summary>
        /// Accessor that gets/sets the id of the FW project
        /// </summary>
        public UInt32 ProjectFWId
        {
            // Changing this has no effect on ProjectFW until SolveProjectsIdentifiers runs again.
            get
            {
                return m_project_fw_id;
            }

            set
            {
                m_project_fw_id = value;
            }
        }

        /// <summary>
        /// Accessor that gets/sets the id of the AT project
        /// </summary>
        public UInt32 ProjectATId
        {
            get
            {
                return m_project_at_id;
            }

            set
            {
                m_project_at_id = value;
            }
        }

        /// <summary>
        /// Accessor that gets/sets the id of the RAW project
        /// </summary>
        public UInt32 ProjectRAWId
        {
            get
            {
                return m_project_raw_id;
            }

            set
            {
                m_project_raw_id = value;
            }
        }

        /// <summary>
        /// Accessor that gets/sets the focal law fw channel
        /// </summary>
        public ivF1Channel ChannelFW
        {
            get
            {
                return m_channel_fw;
            }

            set
            {
                // Assigning through this property rather than the field also forwards the channel
                // to the array focal law if one is already set. A focal law assigned later does
                // not receive channels set before it.
                m_channel_fw = value;

                if (m_focal_law != null)
                {
                    m_focal_law.ChannelFW = value;
                }
            }
        }

        /// <summary>
        /// Accessor that gets/sets the focal law at channel
        /// </summary>
        public ivF1Channel ChannelAT
        {
            get
            {
                return m_channel_at;
            }

            set
            {
                // Forwarded to the array focal law only if one is already set.
                m_channel_at = value;

                if (m_focal_law != null)
                {
                    m_focal_law.ChannelAT = value;
                }
            }
        }

        /// <summary>
        /// Accessor that gets/sets the focal law raw channel
        /// </summary>
        public ivF1Channel ChannelRAW
        {
            get
            {
                return m_channel_raw;
            }

            set
            {
                // Forwarded to the array focal law only if one is already set.
                m_channel_raw = value;

                if (m_focal_law != null)
                {
                    m_focal_law.ChannelRAW = value;
                }
            }
        }

        /// <summary>
        /// Accessor that gets/sets the focal law fw project
        /// </summary>
        public mutAppProject ProjectFW
        {
            get
            {
                return m_project_fw;
            }

            set
            {
                m_project_fw = value;
            }
        }

        /// <summary>
        /// Accessor that gets/sets the focal law at project
        /// </summary>
        public mutAppProject ProjectAT
        {
            get
            {
                return m_project_at;
            }

            set
            {
                m_project_at = value;
            }
        }

        /// <summary>
        /// Accessor that gets/sets the focal law raw project
        /// </summary>
        public mutAppProject ProjectRAW
        {
            get
            {
                return m_project_raw;
            }

            set
            {
                m_project_raw = value;
            }
        }

        /// <summary>
        /// Accessor that gets the focal law main project
        /// </summary>
        public mutAppProject MainProject
        {
            get
            {
                // Priority is FW, then AT, then RAW; the result is null only when all three are
                // unset.
                return m_project_fw != null ? m_project_fw : (m_project_at != null ? m_project_at : m_project_raw);
            }
        }

        /// <summary>
        /// Accessor that gets/sets the base delay of the focal law
        /// </summary>
        public UInt32 BaseDelay
        {
            get
            {
                return m_base_delay;
            }
            set
            {
                m_base_delay = value;
            }
        }

        /// <summary>
        /// Accessor that gets/sets the delay correction written in the focal law hw setting
        /// </summary>
        public int DelayCorrection
        {
            get
            {
                return m_delay_correction;
            }
            set
            {
                m_delay_correction = value;
            }
        }

        #endregion
        /// <summary>
        /// Channel and project ids start at 0, while the probe ids and the focal-law index start at
        /// -1. The settings, BaseDelay, DelayCorrection and the base-delay flag keep their default
        /// values (null, 0 or false).
        /// </summary>
        public ivF1FocalLaw()
        {
            m_channel_fw = null;
            m_channel_at = null;
            m_channel_raw = null;
            m_project_fw = null;
            m_project_at = null;
            m_project_raw = null;
            m_channel_fw_id = 0;
            m_channel_at_id = 0;
            m_channel_raw_id = 0;
            m_project_fw_id = 0;
            m_project_at_id = 0;
            m_project_raw_id = 0;
            m_probe_rx = null;
            m_probe_tx = null;
            m_probe_rx_id = -1;
            m_probe_tx_id = -1;
            m_focal_law_id = -1;
        }

        /// <summary>
        /// Method that solves the identifier projets and channel of the focal law given the projects aquisition list id
        /// </summary>
        /// <param name="acquistion_projects">The aquistion projects lists</param>
        /// <param name="shot">The shot associated to the focal law</param>
        /// <param name="scan">The scan associated to the focal law</param>
        public override void SolveProjectsIdentifiers(List<mutAppProject> acquistion_projects, mutShot shot, mutUTScan scan)
        {
            int channels_count;

            // The ids are unsigned, so only an upper bound is checked. An id at or past the list
            // count leaves that project as it was (null after construction). Example: with two
            // projects, FW id 1 takes index 1 and AT id 2 is skipped.
            if (m_project_fw_id < acquistion_projects.Count)
            {
                m_project_fw = acquistion_projects[(int)m_project_fw_id];
            }

            if (m_project_at_id < acquistion_projects.Count)
            {
                m_project_at = acquistion_projects[(int)m_project_at_id];
            }

            if (m_project_raw_id < acquistion_projects.Count)
            {
                m_project_raw = acquistion_projects[(int)m_project_raw_id];
            }
            
            // Channels are looked up in each project's MetaChannel by index. Assigning through
            // ChannelFW rather than the field also forwards the channel to the array focal law.
            if (m_project_fw != null)
            {
                channels_count = m_project_fw.MetaChannel.ChannelsCount();

                if (m_channel_fw_id < channels_count)
                {
                    ChannelFW = (ivF1Channel)m_project_fw.MetaChannel.Channels(((int)m_channel_fw_id));
                    // Each resolved channel is tagged with the shot and the scan, and the scan is
                    // registered on that project's MetaChannel. If two ids name the same project,
                    // ScansAdd is called on it once per channel.
                    m_channel_fw.Shot = shot;
                    m_channel_fw.Scan = scan;
                    m_project_fw.MetaChannel.ScansAdd(scan);
                }
            }

            if (m_project_at != null)
            {
                channels_count = m_project_at.MetaChannel.ChannelsCount();
                // Same bound check for the AT channel; an out-of-range id leaves ChannelAT as it
                // was.
                if (m_channel_at_id < channels_count)
                {
                    ChannelAT = (ivF1Channel)m_project_at.MetaChannel.Channels((int)m_channel_at_id);
                    m_channel_at.Shot = shot;
                    m_channel_at.Scan = scan;
                    m_project_at.MetaChannel.ScansAdd(scan);
                }
            }

            if (m_project_raw != null)
            {
                channels_count = m_project_raw.MetaChannel.ChannelsCount();
                // Same bound check for the RAW channel.
                if (m_channel_raw_id < channels_count)
                {
                    ChannelRAW = (ivF1Channel)m_project_raw.MetaChannel.Channels((int)m_channel_raw_id);
                    m_channel_raw.Shot = shot;
                    m_channel_raw.Scan = scan;
                    m_project_raw.MetaChannel.ScansAdd(scan);
                }
            }

            // Rebuilds the logical channels from the newly resolved channels, which the probe-id
            // setters and UpdateProperties iterate.
            UpdateChannelsProjects();
        }

        /// <summary>
        /// Method that updates the link between the channels and projects associated to the focal law
        /// </summary>
        public void UpdateChannelsProjects()
        {
            // The base-class list is locked while it is cleared and refilled, so code that takes
            // the same lock sees either the old contents or the new ones.
            lock (m_logical_channels)
            {
                m_logical_channels.Clear();

                // Entry order is a non-monitor FW channel, then RAW, then AT, with a monitor FW
                // channel placed last instead of first. The two FW conditions exclude each other,
                // so FW appears at most once, and at most three entries are added.
                if (m_channel_fw != null && !m_channel_fw.Monitor)
                {
                    ivLogicalChannel logical_fw = new ivLogicalChannel();
                    logical_fw.Channel = m_channel_fw;
                    logical_fw.Project = m_project_fw;
                    m_logical_channels.Add(logical_fw);
                }
                if (m_channel_raw != null)
                {
                    ivLogicalChannel logical_raw = new ivLogicalChannel();
                    logical_raw.Channel = m_channel_raw;
                    logical_raw.Project = m_project_raw;
                    m_logical_channels.Add(logical_raw);
                }
                if (m_channel_at != null)
                {
                    ivLogicalChannel logical_at = new ivLogicalChannel();
                    logical_at.Channel = m_channel_at;
                    logical_at.Project = m_project_at;
                    m_logical_channels.Add(logical_at);
                }
                if (m_channel_fw != null && m_channel_fw.Monitor)
                {
                    ivLogicalChannel logical_fw = new ivLogicalChannel();
                    logical_fw.Channel = m_channel_fw;
                    logical_fw.Project = m_project_fw;
                    m_logical_channels.Add(logical_fw);
                }
            }
            
        }

        /// <summary>
        /// Serialization method overrided from ivFocalLaw
        /// </summary>
        /// <param name="parent">The parent node</param>
        /// <param name="doc">The XML document</param>
        /// <returns>The node associated to this serialization proccess</returns>
        public override XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            // The base class writes its node first; this class's node, tagged with version "2", is
            // appended under it so that DeSerialize reads it with AssignMembers2.
            XmlNode node_parent = base.Serialize(parent, doc);
            XmlNode node = mutXMLTools.AddObjectNode("F1FocalLaw", "2", GetType(), doc);
            node_parent.AppendChild(node);

            // Ids are written from the resolved objects' Id properties, not from the stored index
            // fields, and -1 marks an unresolved object. The attribute names use RF where the
            // fields use fw.
            mutXMLTools.CreateAttribute("ChannelRFId", node, doc).Value = m_channel_fw != null ? m_channel_fw.Id.ToString() : "-1";
            mutXMLTools.CreateAttribute("ChannelATId", node, doc).Value = m_channel_at != null ? m_channel_at.Id.ToString() : "-1";
            mutXMLTools.CreateAttribute("ChannelRAWId", node, doc).Value = m_channel_raw != null ? m_channel_raw.Id.ToString() : "-1";
            mutXMLTools.CreateAttribute("ProjectRFId", node, doc).Value = m_project_fw != null ? m_project_fw.Id.ToString() : "-1";
            mutXMLTools.CreateAttribute("ProjectATId", node, doc).Value = m_project_at != null ? m_project_at.Id.ToString() : "-1";
            mutXMLTools.CreateAttribute("ProjectRAWId", node, doc).Value = m_project_raw != null ? m_project_raw.Id.ToString() : "-1";
            // FLId, BaseDelay and DelayCorrection are written straight from the fields.
            mutXMLTools.CreateAttribute("FLId", node, doc).Value = m_focal_law_id.ToString();
            mutXMLTools.CreateAttribute("BaseDelay", node, doc).Value = m_base_delay.ToString();
            mutXMLTools.CreateAttribute("DelayCorrection", node, doc).Value = m_delay_correction.ToString();
            return node;

        }

        /// <summary>
        /// De-Serializatiion method overrided from ivFocalLaw
        /// </summary>
        /// <param name="parent">The parent node</param>
        /// <returns>The node associated to this de-serialization proccess</returns>
        public override XmlNode DeSerialize(XmlNode parent)
        {
            // The base class reads its node first.
            XmlNode node_parent = base.DeSerialize(parent);
            XmlNode node = null;

            // VerifyNode's result selects the reader by version: 1 for AssignMembers, 2 for
            // AssignMembers2. Any other result leaves every field as it was.
            switch (mutXMLTools.VerifyNode(node_parent, "F1FocalLaw", ref node))
            {
                case 1:
                    AssignMembers(node);
                    break;
                case 2:
                    AssignMembers2(node);
                    break;
            }

            // Returns the base node, not the F1FocalLaw child node.
            return node_parent;
        }

        /// <summary>
        /// genral de-serialization method
        /// </summary>
        /// <param name="node_channel">The initial node </param>
        protected void AssignMembers(XmlNode node_channel)
        {
            // Reader for version-1 nodes. Ids are parsed as UInt32, so a value of -1 fails
            // TryParse and that field keeps its current value; a missing attribute does the same.
            UInt32 auxUint;
            int auxInt;

            XmlAttribute atribute;

            if ((atribute = node_channel.Attributes["ChannelRFId"]) != null)
            {
                atribute = node_channel.Attributes["ChannelRFId"];
                if (UInt32.TryParse(atribute.Value, out auxUint))
                {
                    m_channel_fw_id = auxUint;
                }
            }

            if ((atribute = node_channel.Attributes["ChannelATId"]) != null)
            {
                atribute = node_channel.Attributes["ChannelATId"];
                if (UInt32.TryParse(atribute.Value, out auxUint))
                {
                    m_channel_at_id = auxUint;
                }
            }

            if ((atribute = node_channel.Attributes["ChannelRAWId"]) != null)
            {
                atribute = node_channel.Attributes["ChannelRAWId"];
                if (UInt32.TryParse(atribute.Value, out auxUint))
                {
                    m_channel_raw_id = auxUint;
                }
            }

            if ((atribute = node_channel.Attributes["ProjectRFId"]) != null)
            {
                atribute = node_channel.Attributes["ProjectRFId"];
                if (UInt32.TryParse(atribute.Value, out auxUint))
                {
                    m_project_fw_id = auxUint;
                }
            }

            if ((atribute = node_channel.Attributes["ProjectATId"]) != null)
            {
                atribute = node_channel.Attributes["ProjectATId"];
                if (UInt32.TryParse(atribute.Value, out auxUint))
                {
                    m_project_at_id = auxUint;
                }
            }

            if ((atribute = node_channel.Attributes["ProjectRAWId"]) != null)
            {
                atribute = node_channel.Attributes["ProjectRAWId"];
                if (UInt32.TryParse(atribute.Value, out auxUint))
                {
                    m_project_raw_id = auxUint;
                }
            }

            if ((atribute = node_channel.Attributes["FLId"]) != null)
            {
                atribute = node_channel.Attributes["FLId"];
                // The focal-law index is signed, so -1 parses and is stored as given.
                if (Int32.TryParse(atribute.Value, out auxInt))
                {
                    m_focal_law_id = auxInt;
                }
            }

            // A version-1 node carries no BaseDelay, so the flag makes the next FocalLaw
            // assignment copy the focal law's PostTrigger into it.
            m_must_initialize_base_delay = true;
        }

        /// <summary>
        /// genral de-serialization method
        /// </summary>
        /// <param name="node_channel">The initial node </param>
        protected void AssignMembers2(XmlNode node_channel)
        {
            // Reader for version-2 nodes. Ids are parsed as Int32 and then cast. In C#'s default
            // unchecked context, -1 becomes 4294967295, which fails every bound check in
            // SolveProjectsIdentifiers, so that object stays unresolved.
            UInt32 auxUint;
            int auxInt;

            XmlAttribute atribute;

            if ((atribute = node_channel.Attributes["ChannelRFId"]) != null)
            {
                atribute = node_channel.Attributes["ChannelRFId"];
                if (Int32.TryParse(atribute.Value, out auxInt))
                {
                    m_channel_fw_id = (UInt32)auxInt;
                }
            }

            if ((atribute = node_channel.Attributes["ChannelATId"]) != null)
            {
                atribute = node_channel.Attributes["ChannelATId"];
                if (Int32.TryParse(atribute.Value, out auxInt))
                {
                    m_channel_at_id = (UInt32)auxInt;
                }
            }

            if ((atribute = node_channel.Attributes["ChannelRAWId"]) != null)
            {
                atribute = node_channel.Attributes["ChannelRAWId"];
                if (Int32.TryParse(atribute.Value, out auxInt))
                {
                    m_channel_raw_id = (UInt32)auxInt;
                }
            }

            if ((atribute = node_channel.Attributes["ProjectRFId"]) != null)
            {
                atribute = node_channel.Attributes["ProjectRFId"];
                if (Int32.TryParse(atribute.Value, out auxInt))
                {
                    m_project_fw_id = (UInt32)auxInt;
                }
            }

            if ((atribute = node_channel.Attributes["ProjectATId"]) != null)
            {
                atribute = node_channel.Attributes["ProjectATId"];
                if (Int32.TryParse(atribute.Value, out auxInt))
                {
                    m_project_at_id = (UInt32)auxInt;
                }
            }

            if ((atribute = node_channel.Attributes["ProjectRAWId"]) != null)
            {
                atribute = node_channel.Attributes["ProjectRAWId"];
                if (Int32.TryParse(atribute.Value, out auxInt))
                {
                    m_project_raw_id = (UInt32)auxInt;
                }
            }

            if ((atribute = node_channel.Attributes["FLId"]) != null)
            {
                atribute = node_channel.Attributes["FLId"];
                if (Int32.TryParse(atribute.Value, out auxInt))
                {
                    m_focal_law_id = auxInt;
                }
            }

            // BaseDelay and DelayCorrection are restored directly; a missing or unparsable
            // attribute keeps the current value.
            if ((atribute = node_channel.Attributes["BaseDelay"]) != null)
            {
                atribute = node_channel.Attributes["BaseDelay"];
                if (UInt32.TryParse(atribute.Value, out auxUint))
                {
                    m_base_delay = auxUint;
                }
            }

            if ((atribute = node_channel.Attributes["DelayCorrection"]) != null)
            {
                atribute = node_channel.Attributes["DelayCorrection"];
                if (Int32.TryParse(atribute.Value, out auxInt))
                {
                    m_delay_correction = auxInt;
                }
            }

            // BaseDelay came from XML, so the next FocalLaw assignment must not overwrite it with
            // PostTrigger.
            m_must_initialize_base_delay = false;
        }

        /// <summary>
        /// Method that updates the focal law interface gate field from the actual settings
        /// </summary>
        public void UpdateInterfaceGate()
        {
            // With no RAW channel these defaults make the conversion an identity, so gate sample n
            // maps to sound path n.
            double scale_x_axis = 1;
            double offset_x_axis = 0;

            // Each branch casts SettingRX to its own setting class. The FPR8, FPR8A, FTT2 and
            // FPA128M branches compute the same thing; FPRHF1 adds a rescale first. A module type
            // with no case leaves InterfaceGate untouched.
            switch (m_rx.ModuleType)
            {
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                    {
                        ivSettingFPR8 rx = (ivSettingFPR8)SettingRX;

                        InterfaceGate.EnableHW = rx.InterfaceGate.Enable;

                        if (m_channel_raw != null)
                        {
                            // Resolution per stored (compressed) RAW sample, divided by the
                            // compression factor, gives the sound path per gate sample. Example:
                            // resolution 0.5, compression 4 and origin 2 give a scale of 0.125, so
                            // gate start 80 maps to 80 * 0.125 + 2 = 12.
                            scale_x_axis = m_channel_raw.CalSoundPathResolution / m_channel_raw.CurrentFactorCompression;
                            offset_x_axis = m_channel_raw.CalSoundPathOrigin;
                        }

                        InterfaceGate.Start = rx.InterfaceGate.Start * scale_x_axis + offset_x_axis;
                        InterfaceGate.End = rx.InterfaceGate.End * scale_x_axis + offset_x_axis;

                        // Polarity sets the thresholds: BOTH gives +Threshold and -Threshold,
                        // NEGATIVE gives 0 and -Threshold, POSITIVE gives Threshold and 0. Any
                        // other polarity value leaves the thresholds and polarity as they were.
                        switch (rx.InterfaceGate.Polarity)
                        {
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
                                InterfaceGate.UpperThreshold = rx.InterfaceGate.Threshold;
                                InterfaceGate.LowerThreshold = -rx.InterfaceGate.Threshold;
                                InterfaceGate.Polarity = mutGate.PolarityType.BOTH;
                                break;
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
                                InterfaceGate.UpperThreshold = 0;
                                InterfaceGate.LowerThreshold = -rx.InterfaceGate.Threshold;
                                InterfaceGate.Polarity = mutGate.PolarityType.NEGATIVE;
                                break;
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
                                InterfaceGate.UpperThreshold = rx.InterfaceGate.Threshold;
                                InterfaceGate.LowerThreshold = 0;
                                InterfaceGate.Polarity = mutGate.PolarityType.POSITIVE;
                                break;
                        }
                    }
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                    {
                        ivSettingFPR8A rx = (ivSettingFPR8A)SettingRX;

                        InterfaceGate.EnableHW = rx.InterfaceGate.Enable;

                        if (m_channel_raw != null)
                        {
                            // Same scale and offset as the FPR8 branch.
                            scale_x_axis = m_channel_raw.CalSoundPathResolution / m_channel_raw.CurrentFactorCompression;
                            offset_x_axis = m_channel_raw.CalSoundPathOrigin;
                        }

                        InterfaceGate.Start = rx.InterfaceGate.Start * scale_x_axis + offset_x_axis;
                        InterfaceGate.End = rx.InterfaceGate.End * scale_x_axis + offset_x_axis;

                        switch (rx.InterfaceGate.Polarity)
                        {
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
                                InterfaceGate.UpperThreshold = rx.InterfaceGate.Threshold;
                                InterfaceGate.LowerThreshold = -rx.InterfaceGate.Threshold;
                                InterfaceGate.Polarity = mutGate.PolarityType.BOTH;
                                break;
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
                                InterfaceGate.UpperThreshold = 0;
                                InterfaceGate.LowerThreshold = -rx.InterfaceGate.Threshold;
                                InterfaceGate.Polarity = mutGate.PolarityType.NEGATIVE;
                                break;
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
                                InterfaceGate.UpperThreshold = rx.InterfaceGate.Threshold;
                                InterfaceGate.LowerThreshold = 0;
                                InterfaceGate.Polarity = mutGate.PolarityType.POSITIVE;
                                break;
                        }
                    }
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    {
                        ivSettingFTT2 rx = (ivSettingFTT2)SettingRX;

                        InterfaceGate.EnableHW = rx.InterfaceGate.Enable;

                        if (m_channel_raw != null)
                        {
                            // Same scale and offset as the FPR8 branch.
                            scale_x_axis = m_channel_raw.CalSoundPathResolution / m_channel_raw.CurrentFactorCompression;
                            offset_x_axis = m_channel_raw.CalSoundPathOrigin;
                        }

                        InterfaceGate.Start = rx.InterfaceGate.Start * scale_x_axis + offset_x_axis;
                        InterfaceGate.End = rx.InterfaceGate.End * scale_x_axis + offset_x_axis;

                        switch (rx.InterfaceGate.Polarity)
                        {
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
                                InterfaceGate.UpperThreshold = rx.InterfaceGate.Threshold;
                                InterfaceGate.LowerThreshold = -rx.InterfaceGate.Threshold;
                                InterfaceGate.Polarity = mutGate.PolarityType.BOTH;
                                break;
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
                                InterfaceGate.UpperThreshold = 0;
                                InterfaceGate.LowerThreshold = -rx.InterfaceGate.Threshold;
                                InterfaceGate.Polarity = mutGate.PolarityType.NEGATIVE;
                                break;
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
                                InterfaceGate.UpperThreshold = rx.InterfaceGate.Threshold;
                                InterfaceGate.LowerThreshold = 0;
                                InterfaceGate.Polarity = mutGate.PolarityType.POSITIVE;
                                break;
                        }
                    }
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                    {
                        ivSettingFPRHF1 rx = (ivSettingFPRHF1)SettingRX;

                        InterfaceGate.EnableHW = rx.InterfaceGate.Enable;

                        if (m_channel_raw != null)
                        {
                            scale_x_axis = m_channel_raw.CalSoundPathResolution / m_channel_raw.CurrentFactorCompression;
                            offset_x_axis = m_channel_raw.CalSoundPathOrigin;
                        }

                        // Without a RAW channel both values stay 0, so the gate start and end both
                        // collapse to the offset, which is also 0.
                        double start_aux = 0;
                        double end_aux = 0;

                        if (m_channel_raw != null)
                        {
                            // FPRHF1 gate positions are first multiplied by
                            // DigitalizationFrequency / 2000. Example: frequency 100 gives a
                            // factor of 0.05, so start 400 becomes 20 before the sound-path
                            // scaling.
                            start_aux = rx.InterfaceGate.Start * (m_channel_raw.DigitalizationFrequency / 2000);
                            end_aux = rx.InterfaceGate.End * (m_channel_raw.DigitalizationFrequency / 2000);
                        }

                        InterfaceGate.Start = start_aux * scale_x_axis + offset_x_axis;
                        InterfaceGate.End = end_aux * scale_x_axis + offset_x_axis;

                        switch (rx.InterfaceGate.Polarity)
                        {
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
                                InterfaceGate.UpperThreshold = rx.InterfaceGate.Threshold;
                                InterfaceGate.LowerThreshold = -rx.InterfaceGate.Threshold;
                                InterfaceGate.Polarity = mutGate.PolarityType.BOTH;
                                break;
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
                                InterfaceGate.UpperThreshold = 0;
                                InterfaceGate.LowerThreshold = -rx.InterfaceGate.Threshold;
                                InterfaceGate.Polarity = mutGate.PolarityType.NEGATIVE;
                                break;
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
                                InterfaceGate.UpperThreshold = rx.InterfaceGate.Threshold;
                                InterfaceGate.LowerThreshold = 0;
                                InterfaceGate.Polarity = mutGate.PolarityType.POSITIVE;
                                break;
                        }
                    }
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                    {
                        ivSettingFPA128M rx = (ivSettingFPA128M)SettingRX;

                        InterfaceGate.EnableHW = rx.InterfaceGate.Enable;

                        if (m_channel_raw != null)
                        {
                            // Same scale and offset as the FPR8 branch.
                            scale_x_axis = m_channel_raw.CalSoundPathResolution / m_channel_raw.CurrentFactorCompression;
                            offset_x_axis = m_channel_raw.CalSoundPathOrigin;
                        }

                        InterfaceGate.Start = rx.InterfaceGate.Start * scale_x_axis + offset_x_axis;
                        InterfaceGate.End = rx.InterfaceGate.End * scale_x_axis + offset_x_axis;

                        switch (rx.InterfaceGate.Polarity)
                        {
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
                                InterfaceGate.UpperThreshold = rx.InterfaceGate.Threshold;
                                InterfaceGate.LowerThreshold = -rx.InterfaceGate.Threshold;
                                InterfaceGate.Polarity = mutGate.PolarityType.BOTH;
                                break;
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
                                InterfaceGate.UpperThreshold = 0;
                                InterfaceGate.LowerThreshold = -rx.InterfaceGate.Threshold;
                                InterfaceGate.Polarity = mutGate.PolarityType.NEGATIVE;
                                break;
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
                                InterfaceGate.UpperThreshold = rx.InterfaceGate.Threshold;
                                InterfaceGate.LowerThreshold = 0;
                                InterfaceGate.Polarity = mutGate.PolarityType.POSITIVE;
                                break;
                        }
                    }
                    break;
                    
            }
            
        }

        /// <summary>
        /// Method that updates the calibration of the channels associated to the focal law using one point
        /// echo not reference, WEDGE 
        /// </summary>
        /// <param name="material_speed">The material speed equivalent to sound_path_1 and sample1</param>
        /// <param name="sound_path_1">The soudn path point one </param>
        /// <param name="sample1">The sample point one</param>
        /// <param name="update_reconstructer">True for recalcuating the rrconstructer, False in other case</param>
        public void CalibrateATOneEcho(double material_speed, double sound_path_1, double sample1, bool update_reconstructer)
        {
            // Both AT and FW channels are required because the echo sample is given on the FW
            // channel's sample grid.
            if (m_channel_at == null || m_channel_fw == null)
            {
                return;
            }

            // The channel stores the speed as given; only the local copy is halved below.
            this.ChannelAT.MaterialSoundSpeed = material_speed;

            // The two wedge techniques halve the speed used for the resolution, and the immersion
            // techniques keep it. Any technique not listed also keeps it.
            switch (this.ChannelAT.CalibrationTechnique)
            {
                case ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE:
                case ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE_REFERENCE:
                    material_speed = material_speed / 2.0;
                    break;
                case ivACQChannel.CALIBRATION_TECHNIQUE.IMMERSION:
                case ivACQChannel.CALIBRATION_TECHNIQUE.IMMERSION_REFERENCE:
                    break;
            }
            
            // The FW sample is converted to time, then to an AT sample index. Example: sample 200
            // at FW frequency 100 gives 200 / 100e6 = 2e-6, and at AT frequency 50 that is sample
            // 100.
            double sound_path_period_1 = sample1 / (this.ChannelFW.DigitalizationFrequency * 1e6);
            double sample_period_1 = sound_path_period_1  * (this.ChannelAT.DigitalizationFrequency * 1e6);

            // Sound path per AT sample. Example: a halved speed of 2950 at frequency 50 gives 2950
            // / 50e6 = 5.9e-5.
            double sound_path_period = material_speed / (this.ChannelAT.DigitalizationFrequency * 1e6);

            // Initial calibration
            double sound_path_origin = sound_path_1 - sound_path_period * sample_period_1;

            // The origin is chosen so that the converted echo sample maps exactly to sound_path_1,
            // i.e. origin + resolution * sample = sound_path_1.
            this.ChannelAT.CalSoundPathOrigin = sound_path_origin;
            this.ChannelAT.CalSoundPathResolution = sound_path_period;

            // The reconstructer refresh is skipped when the AT project has no manager, but
            // ProjectAT itself must be non-null when update_reconstructer is true.
            if (update_reconstructer)
            {
                if (this.ProjectAT.ReconstructerManager != null)
                    this.ProjectAT.ReconstructerManager.UpdateSetup();
            }
            
            // Refresh order is DAC, then AT gates, then the focal law's interface gate. The
            // interface gate is converted with the RAW channel's calibration, not AT's.
            this.ChannelAT.UpdateDAC();
            this.ChannelAT.UpdateGatesField(true);
            UpdateInterfaceGate();
        }

        /// <summary>
        /// Method that updates the calibration of the channels associated to the focal law using one point
        /// echo not reference, WEDGE 
        /// </summary>
        /// <param name="material_speed">The material speed equivalent to sound_path_1 and sample1</param>
        /// <param name="sound_path_1">The soudn path point one </param>
        /// <param name="sample1">The sample point one</param>
        /// <param name="update_reconstructer">True for recalcuating the rrconstructer, False in other case</param>
        public void CalibrateFWOneEcho(double material_speed, double sound_path_1, double sample1, bool update_reconstructer)
        {
            // Only the FW channel is needed here, because the echo sample is already on the FW
            // grid.
            if (m_channel_fw == null)
            {
                return;
            }

            // The channel stores the unhalved speed; the piece and the resolution use the value
            // after the technique switch.
            this.ChannelFW.MaterialSoundSpeed = material_speed;

            switch (this.ChannelFW.CalibrationTechnique)
            {
                case ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE:
                case ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE_REFERENCE:
                    material_speed = material_speed / 2.0;
                    break;
                case ivACQChannel.CALIBRATION_TECHNIQUE.IMMERSION:
                case ivACQChannel.CALIBRATION_TECHNIQUE.IMMERSION_REFERENCE:
                    break;
            }

            // The speed goes into part 0 of the FW project's piece: shear velocity for
            // TRANSVERSAL, longitudinal velocity for every other wave type or when there is no RX
            // probe. The probe's own Part is not used here, unlike in CalibrateTwoEchoesFW, and
            // ProjectFW must be non-null.
            if (this.ChannelFW.RXProbe != null)
            {
                switch (this.ChannelFW.RXProbe.Wave)
                {
                    case WaveType.LONGITUDINAL:
                        this.ProjectFW.Piece.Parts(0).LongitudinalWaveVelocity = material_speed;
                        break;
                    case WaveType.TRANSVERSAL_LONGITUDINAL:
                        this.ProjectFW.Piece.Parts(0).LongitudinalWaveVelocity = material_speed;
                        break;
                    case WaveType.TRANSVERSAL:
                        this.ProjectFW.Piece.Parts(0).ShearWaveVelocity = material_speed;
                        break;
                    case WaveType.TRANSVERSAL_SURFACE_LONGITUDINAL:
                        this.ProjectFW.Piece.Parts(0).LongitudinalWaveVelocity = material_speed;
                        break;
                    case WaveType.SURFACE_LONGITUDINAL:
                        this.ProjectFW.Piece.Parts(0).LongitudinalWaveVelocity = material_speed;
                        break;
                    default:
                        this.ProjectFW.Piece.Parts(0).LongitudinalWaveVelocity = material_speed;
                        break;
                }
            }
            else
            {
                this.ProjectFW.Piece.Parts(0).LongitudinalWaveVelocity = material_speed;    
            }

            // Example: a halved speed of 2950 at FW frequency 100 gives 2.95e-5 per sample; with
            // sound_path_1 = 10 and sample1 = 200 the origin becomes 10 - 0.0059 = 9.9941.
            double sound_path_period = material_speed / (this.ChannelFW.DigitalizationFrequency * 1e6);

            // Initial calibration
            double sound_path_origin = sound_path_1 - sound_path_period * sample1;

            this.ChannelFW.CalSoundPathOrigin = sound_path_origin;
            this.ChannelFW.CalSoundPathResolution = sound_path_period;

            // The reconstructer refresh is optional and skipped when the FW project has no
            // manager.
            if (update_reconstructer)
            {
                if (this.ProjectFW.ReconstructerManager != null)
                    this.ProjectFW.ReconstructerManager.UpdateSetup();
            }
            
            // Only the DAC is refreshed; FW gates and the interface gate are left as they are.
            this.ChannelFW.UpdateDAC();
        }
        /// <summary>
        /// Method that updates the calibration of focal law raw channel using one point echo to no reference proccess
        /// </summary>
        /// <param name="material_speed">The material speed equivalent to sound_path_1 and sample_1</param>
        /// <param name="sound_path_1">The sound path of the point one</param>
        /// <param name="sample1">The sample of the point one</param>
        /// <param name="update_reconstructer">True for updating the reconstructer object, False for other case</param>
        public void CalibrateRAWOneEchoNoReference(double material_speed, double sound_path_1, double sample1, bool update_reconstructer)
        {
            // Only the RAW channel is needed, because sample1 is already a stored RAW sample.
            if (m_channel_raw == null)
            {
                return;
            }
            

            // Copy the setting to the channel
            this.ChannelRAW.MaterialSoundSpeed = material_speed;

            switch (this.ChannelRAW.CalibrationTechnique)
            {
                case ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE:
                case ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE_REFERENCE:
                    material_speed = material_speed / 2.0;
                    break;
                case ivACQChannel.CALIBRATION_TECHNIQUE.IMMERSION:
                case ivACQChannel.CALIBRATION_TECHNIQUE.IMMERSION_REFERENCE:
                    break;
            }

            // Initial calibration
            double sample_period = (material_speed / (this.ChannelRAW.DigitalizationFrequency * 1e6)) * this.ChannelRAW.CurrentFactorCompression;
            // The period is multiplied by CurrentFactorCompression because one stored sample spans
            // that many digitized samples. Example: a halved speed of 2950 at frequency 100 with
            // compression 4 gives 2950 / 100e6 * 4 = 1.18e-4 per stored sample, and the origin
            // puts sample1 at sound_path_1.
            double sound_path_origin = sound_path_1 - sample_period * sample1;
            this.ChannelRAW.CalSoundPathOrigin = sound_path_origin;
            this.ChannelRAW.CalSoundPathResolution = sample_period;

            // update the reconstructers if it is necessary
            if (update_reconstructer)
            {
                // ProjectRAW must be non-null when update_reconstructer is true; a missing manager
                // only skips the refresh.
                if (this.ProjectRAW.ReconstructerManager != null)
                    this.ProjectRAW.ReconstructerManager.UpdateSetup();
            }

            // Initial DAC updating
            this.ChannelRAW.UpdateDAC();
            // The interface gate is converted with the RAW resolution and origin, so it must be
            // refreshed after they change.
            UpdateInterfaceGate();
        }

        /// <summary>
        /// Method that updatesthe calibration of focal law raw channel using one point echo proccess
        /// </summary>
        /// <param name="material_speed">The material speed equivalent to sound_path_1 and sample_1</param>
        /// <param name="sound_path_1">The sound path of the point one</param>
        /// <param name="sample1">The sample of the point one</param>
        /// <param name="update_reconstructer">True for updating the reconstructer object, False for other case</param>
        public void CalibrateRAWOneEcho(double material_speed, double sound_path_1, double sample1, bool update_reconstructer)
        {
            // Both channels are needed because the echo is measured on the FW grid and calibrated
            // on the RAW one.
            if (m_channel_fw == null || m_channel_raw == null)
            {
                return;
            }

            //according with the linear transformation 
            // material_speed / fw_dig_frequency = sample_period * fw_dig_freqeuncy
            //sample_fw = sample_raw * raw_factor
            //sample_raw = sample_fw / raw_factor
            //sample_fw = sample_raw * raw_factor

            double sample_period_fw = (sample1 / (this.ChannelFW.DigitalizationFrequency * 1e6));
            // The FW sample is converted to time, then to a RAW digitized sample, then divided by
            // compression to get a stored sample. Example: FW sample 400 at 100 gives 4e-6; at RAW
            // frequency 100 that is 400, and compression 4 gives 100.
            double sample_period_1 = (sample_period_fw  * (m_channel_raw.DigitalizationFrequency * 1e6)) / this.ChannelRAW.CurrentFactorCompression;

            // The speed and the sound path pass through unchanged; only the sample index has been
            // converted.
            CalibrateRAWOneEchoNoReference(material_speed, sound_path_1, sample_period_1, update_reconstructer);
        }

        /// <summary>
        /// Method that updates the calibration of focal law at channel using two point echo no reference proccess
        /// </summary>
        /// <param name="material_speed">The material speed</param>
        /// <param name="sound_path_1">The sound path of the point one</param>
        /// <param name="sound_path_2">The sound path of the point two</param>
        /// <param name="sample1">The sample of the point one</param>
        /// <param name="sample2">The sample of the point two</param>
        public void CalibrateTwoEchoesAT(ref double material_speed, double sound_path_1, double sound_path_2, double sample1, double sample2)
        {
            if (this.ChannelAT == null)
            {
                return;
            }

            // A linear fit through the two echoes, with resolution = change in path / change in
            // sample. Example: paths 10 and 30 at samples 100 and 500 give 0.05 per sample and an
            // origin of 10 - 0.05 * 100 = 5. Equal samples divide by zero and give an infinite or
            // NaN resolution.
            double sample_period = (sound_path_2 - sound_path_1) / (sample2 - sample1);
            double sound_path_origin = sound_path_1 - sample_period * sample1;

            this.ChannelAT.CalSoundPathOrigin = sound_path_origin;
            this.ChannelAT.CalSoundPathResolution = sample_period;

            // This reverses the one-echo halving. Wedge techniques return 2 * resolution *
            // frequency * 1e6, and the others return the same product without the factor 2.
            // Example: 0.05 at frequency 50 gives 2.5e6, or 5e6 for a wedge technique.
            switch (this.ChannelAT.CalibrationTechnique)
            {
                case ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE:
                    material_speed = 2.0 * sample_period * this.ChannelAT.DigitalizationFrequency * 1e6;
                    break;
                case ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE_REFERENCE:
                    material_speed = 2.0 * sample_period * this.ChannelAT.DigitalizationFrequency * 1e6;
                    break;
                case ivACQChannel.CALIBRATION_TECHNIQUE.IMMERSION:
                    material_speed = sample_period * this.ChannelAT.DigitalizationFrequency * 1e6;
                    break;
                case ivACQChannel.CALIBRATION_TECHNIQUE.IMMERSION_REFERENCE:
                    material_speed = sample_period * this.ChannelAT.DigitalizationFrequency * 1e6;
                    break;
                default:
                    material_speed = sample_period * this.ChannelAT.DigitalizationFrequency * 1e6;
                    break;
            }
            // The velocity goes to the RX probe's own Part when it has one, otherwise to part 0 of
            // the AT project's piece. TRANSVERSAL sets shear velocity and every other wave type
            // sets longitudinal velocity; with no RX probe, part 0 gets longitudinal velocity.
            if (this.ChannelAT.RXProbe != null)
            {
                switch (this.ChannelAT.RXProbe.Wave)
                {
                    case WaveType.LONGITUDINAL:
                        if (this.ChannelAT.RXProbe.Part != null)
                            this.ChannelAT.RXProbe.Part.LongitudinalWaveVelocity = material_speed;
                        else
                            this.ProjectAT.Piece.Parts(0).LongitudinalWaveVelocity = material_speed;
                        break;
                    case WaveType.TRANSVERSAL_LONGITUDINAL:
                        if (this.ChannelAT.RXProbe.Part != null)
                            this.ChannelAT.RXProbe.Part.LongitudinalWaveVelocity = material_speed;
                        else
                            this.ProjectAT.Piece.Parts(0).LongitudinalWaveVelocity = material_speed;
                        break;
                    case WaveType.TRANSVERSAL:
                        if (this.ChannelAT.RXProbe.Part != null)
                            this.ChannelAT.RXProbe.Part.ShearWaveVelocity = material_speed;
                        else
                            this.ProjectAT.Piece.Parts(0).ShearWaveVelocity = material_speed;
                        break;
                    case WaveType.TRANSVERSAL_SURFACE_LONGITUDINAL:
                        if (this.ChannelAT.RXProbe.Part != null)
                            this.ChannelAT.RXProbe.Part.LongitudinalWaveVelocity = material_speed;
                        else
                            this.ProjectAT.Piece.Parts(0).LongitudinalWaveVelocity = material_speed;
                        break;
                    case WaveType.SURFACE_LONGITUDINAL:
                        if (this.ChannelAT.RXProbe.Part != null)
                            this.ChannelAT.RXProbe.Part.LongitudinalWaveVelocity = material_speed;
                        else
                            this.ProjectAT.Piece.Parts(0).LongitudinalWaveVelocity = material_speed;
                        break;
                    default:
                        if (this.ChannelAT.RXProbe.Part != null)
                            this.ChannelAT.RXProbe.Part.LongitudinalWaveVelocity = material_speed;
                        else
                            this.ProjectAT.Piece.Parts(0).LongitudinalWaveVelocity = material_speed;
                        break;
                }
            }
            else
            {
                this.ProjectAT.Piece.Parts(0).LongitudinalWaveVelocity = material_speed;
            }
            // The computed speed is both stored on the channel and returned to the caller through
            // material_speed.
            this.ChannelAT.MaterialSoundSpeed = material_speed;
            // ProjectAT and its ReconstructerManager must both be non-null here, because the
            // refresh is unconditional.
            this.ProjectAT.ReconstructerManager.UpdateSetup();// update the reconstructers

            // Same refresh order as the one-echo AT calibration: DAC, gates, then the interface
            // gate.
            this.ChannelAT.UpdateDAC();
            this.ChannelAT.UpdateGatesField(true);
            UpdateInterfaceGate();
        }

        /// <summary>
        /// Method that updates the calibration of focal law raw channel using two point echoes calibration
        /// </summary>
        /// <param name="sound_path_1">The sound path of the point one</param>
        /// <param name="sound_path_2">The sound path of the point two</param>
        /// <param name="sample1">The sample of the point one</param>
        /// <param name="sample2">The sample of the point two</param>
        public void CalibrateTwoEchoesRAW(double sound_path_1, double sound_path_2, double sample1, double sample2)
        {
            // Both channels are required; if either is missing, nothing changes.
            if (this.ChannelFW == null || this.ChannelRAW == null)
            {
                return;
            }

            //according with the linear transformation 
            // material_speed / fw_dig_frequency = sample_period * fw_dig_freqeuncy
            //sample_fw = sample_raw * raw_factor
            //sample_raw = sample_fw / raw_factor
            //sample_fw = sample_raw * raw_factor

            double sample_period_fw1 = sample1 / (this.ChannelFW.DigitalizationFrequency * 1e6);
            // Both FW echo samples go through the same FW-to-stored-RAW conversion as
            // CalibrateRAWOneEcho.
            double sample_period_fw2 = sample2 / (this.ChannelFW.DigitalizationFrequency * 1e6);

            double sample_period_ch1 = (sample_period_fw1 * (ChannelRAW.DigitalizationFrequency * 1e6)) / ChannelRAW.CurrentFactorCompression;
            double sample_period_ch2 = (sample_period_fw2 * (ChannelRAW.DigitalizationFrequency * 1e6)) / ChannelRAW.CurrentFactorCompression;

            // A local placeholder: the callee writes the computed speed to the channel and the
            // piece, but this overload does not return it to its caller.
            double material_speed = 0;

            // The sound paths are passed through unchanged; only the samples were converted.
            CalibrateTwoEchoesRAWNoReference(ref material_speed, sound_path_1, sound_path_2, sample_period_ch1, sample_period_ch2);
        }

        /// <summary>
        /// Method that updates the calibration of the focal law raw channel using two points echoes no
        /// reference proccess
        /// </summary>
        /// <param name="material_speed">The computed material speed</param>
        /// <param name="sound_path_1">The sound path of the point one</param>
        /// <param name="sound_path_2">The sound path of the point two</param>
        /// <param name="sample1">The sample of the point one</param>
        /// <param name="sample2">The sample of the point two</param>
        public void CalibrateTwoEchoesRAWNoReference(ref double material_speed, double sound_path_1, double sound_path_2, double sample1, double sample2)
        {
            if (this.ChannelRAW == null)
            {
                return;
            }

            // The samples are stored RAW samples, so the resolution is per stored sample and the
            // origin puts sample1 at sound_path_1.
            double sample_period = (sound_path_2 - sound_path_1) / (sample2 - sample1);
            double sound_path_origin = sound_path_1 - sample_period * sample1;

            // The speed is divided by the compression factor to return to the per-digitized-sample
            // rate. Example: 0.2 per stored sample at frequency 100 with compression 4 gives 0.2 *
            // 100e6 / 4 = 5e6, doubled to 1e7 for wedge techniques.
            switch (this.ChannelRAW.CalibrationTechnique)
            {
                case ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE:
                    material_speed = 2.0 * sample_period * this.ChannelRAW.DigitalizationFrequency * 1e6 / ChannelRAW.CurrentFactorCompression;
                    break;
                case ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE_REFERENCE:
                    material_speed = 2.0 * sample_period * this.ChannelRAW.DigitalizationFrequency * 1e6 / ChannelRAW.CurrentFactorCompression;
                    break;
                case ivACQChannel.CALIBRATION_TECHNIQUE.IMMERSION:
                    material_speed = sample_period * this.ChannelRAW.DigitalizationFrequency * 1e6 / ChannelRAW.CurrentFactorCompression;
                    break;
                case ivACQChannel.CALIBRATION_TECHNIQUE.IMMERSION_REFERENCE:
                    material_speed = sample_period * this.ChannelRAW.DigitalizationFrequency * 1e6 / ChannelRAW.CurrentFactorCompression;
                    break;
                default:
                    material_speed = sample_period * this.ChannelRAW.DigitalizationFrequency * 1e6 / ChannelRAW.CurrentFactorCompression;
                    break;
            }

            // This always writes to part 0 of the RAW project's piece, never to the probe's Part:
            // shear velocity for TRANSVERSAL, longitudinal velocity otherwise.
            if (this.ChannelRAW.RXProbe != null)
            {
                switch (this.ChannelRAW.RXProbe.Wave)
                {
                    case WaveType.LONGITUDINAL:
                        this.ProjectRAW.Piece.Parts(0).LongitudinalWaveVelocity = material_speed;
                        break;
                    case WaveType.TRANSVERSAL_LONGITUDINAL:
                        this.ProjectRAW.Piece.Parts(0).LongitudinalWaveVelocity = material_speed;
                        break;
                    case WaveType.TRANSVERSAL:
                        this.ProjectRAW.Piece.Parts(0).ShearWaveVelocity = material_speed;
                        break;
                    case WaveType.TRANSVERSAL_SURFACE_LONGITUDINAL:
                        this.ProjectRAW.Piece.Parts(0).LongitudinalWaveVelocity = material_speed;
                        break;
                    case WaveType.SURFACE_LONGITUDINAL:
                        this.ProjectRAW.Piece.Parts(0).LongitudinalWaveVelocity = material_speed;
                        break;
                    default:
                        this.ProjectRAW.Piece.Parts(0).LongitudinalWaveVelocity = material_speed;
                        break;
                }
            }
            else
            {
                this.ProjectRAW.Piece.Parts(0).LongitudinalWaveVelocity = material_speed;
            }

            // UpdateSetup runs both before and after the channel's calibration is written, and
            // only the second call sees the new origin, resolution and speed. ProjectRAW and its
            // manager must be non-null.
            this.ProjectRAW.ReconstructerManager.UpdateSetup();// update the reconstructers

            this.ChannelRAW.CalSoundPathOrigin = sound_path_origin;
            this.ChannelRAW.CalSoundPathResolution = sample_period;
            this.ChannelRAW.MaterialSoundSpeed = material_speed;
            this.ProjectRAW.ReconstructerManager.UpdateSetup();// update the reconstructers
            // DAC first, then the interface gate, which reads the RAW calibration just written.
            this.ChannelRAW.UpdateDAC();
            UpdateInterfaceGate();
        }

        /// <summary>
        /// Method that updates the calibration of focal law raw channel using two point echo to no reference proccess
        /// </summary>
        /// <param name="material_speed">The material speed equivalent to sound_path_1 and sample_1</param>
        /// <param name="sound_path_1">The sound path of the point one</param>
        /// <param name="sound_path_2">The sound path of the point two</param>
        /// <param name="sample1">The sample of the point one</param>
        /// <param name="sample2">The sample of the point two</param>
        public void CalibrateTwoEchoesRAW(ref double material_speed, double sound_path_1, double sound_path_2, double sample1, double sample2)
        {
            // If either channel is missing, the method returns at once and material_speed comes
            // back unchanged.
            if (this.ChannelFW == null || this.ChannelRAW == null)
            {
                return;
            }

            //according with the linear transformation 
            // material_speed / fw_dig_frequency = sample_period * fw_dig_freqeuncy
            //sample_fw = sample_raw * raw_factor
            //sample_raw = sample_fw / raw_factor
            //sample_fw = sample_raw * raw_factor

            double sample_period_fw1 = sample1 / (this.ChannelFW.DigitalizationFrequency * 1e6);
            double sample_period_fw2 = sample2 / (this.ChannelFW.DigitalizationFrequency * 1e6);

            // Both echoes are converted from FW samples to stored RAW samples, as in the overload
            // without ref.
            double sample_period_ch1 = (sample_period_fw1 * (ChannelRAW.DigitalizationFrequency * 1e6)) / ChannelRAW.CurrentFactorCompression;
            double sample_period_ch2 = (sample_period_fw2 * (ChannelRAW.DigitalizationFrequency * 1e6)) / ChannelRAW.CurrentFactorCompression;

            // The speed computed by the callee is returned to the caller through material_speed.
            CalibrateTwoEchoesRAWNoReference(ref material_speed, sound_path_1, sound_path_2, sample_period_ch1, sample_period_ch2);
        }

        /// <summary>
        /// Method that updates the calibration of focal law fw channel using two point echoes non reference proccess
        /// </summary>
        /// <param name="material_speed">The actual material speed</param>
        /// <param name="sound_path_1">The sound path of the point one</param>
        /// <param name="sound_path_2">The sound path of the point two</param>
        /// <param name="sample1">The sample of the point one</param>
        /// <param name="sample2">The sample of the point two</param>
        public void CalibrateTwoEchoesFW(ref double material_speed, double sound_path_1, double sound_path_2, double sample1, double sample2)
        {
            // If there is no FW channel, the method returns at once and material_speed is
            // unchanged.
            if (this.ChannelFW == null)
            {
                return;
            }

            // The same two-point fit as for AT, on the FW sample grid. Example: paths 0 and 50 at
            // samples 0 and 1000 give 0.05 per sample and an origin of 0.
            double sample_period = (sound_path_2 - sound_path_1) / (sample2 - sample1);
            double sound_path_origin = sound_path_1 - sample_period * sample1;

            this.ChannelFW.CalSoundPathOrigin = sound_path_origin;
            this.ChannelFW.CalSoundPathResolution = sample_period;

            // Wedge techniques double the product of resolution and frequency, so 0.05 at
            // frequency 100 gives 5e6, or 1e7 for wedge.
            switch (this.ChannelFW.CalibrationTechnique)
            {
                case ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE:
                    material_speed =  2.0 * sample_period * this.ChannelFW.DigitalizationFrequency * 1e6;
                    break;
                case ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE_REFERENCE:
                    material_speed = 2.0 * sample_period * this.ChannelFW.DigitalizationFrequency * 1e6;
                    break;
                case ivACQChannel.CALIBRATION_TECHNIQUE.IMMERSION:
                    material_speed = sample_period * this.ChannelFW.DigitalizationFrequency * 1e6;
                    break;
                case ivACQChannel.CALIBRATION_TECHNIQUE.IMMERSION_REFERENCE:
                    material_speed = sample_period * this.ChannelFW.DigitalizationFrequency * 1e6;
                    break;
                default:
                    material_speed = sample_period * this.ChannelFW.DigitalizationFrequency * 1e6;
                    break;
            }

            // The velocity goes to the RX probe's Part when it has one, otherwise to part 0 of the
            // FW project's piece; TRANSVERSAL is the only wave type that sets shear velocity.
            if (this.ChannelFW.RXProbe != null)
            {
                switch (this.ChannelFW.RXProbe.Wave)
                {
                    case WaveType.LONGITUDINAL:
                        if (this.ChannelFW.RXProbe.Part != null)
                            this.ChannelFW.RXProbe.Part.LongitudinalWaveVelocity = material_speed;
                        else
                            this.ProjectFW.Piece.Parts(0).LongitudinalWaveVelocity = material_speed;
                        break;
                    case WaveType.TRANSVERSAL_LONGITUDINAL:
                        if (this.ChannelFW.RXProbe.Part != null)
                            this.ChannelFW.RXProbe.Part.LongitudinalWaveVelocity = material_speed;
                        else
                            this.ProjectFW.Piece.Parts(0).LongitudinalWaveVelocity = material_speed;
                        break;
                    case WaveType.TRANSVERSAL:
                        if (this.ChannelFW.RXProbe.Part != null)
                            this.ChannelFW.RXProbe.Part.ShearWaveVelocity = material_speed;
                        else
                            this.ProjectFW.Piece.Parts(0).ShearWaveVelocity = material_speed;
                        break;
                    case WaveType.TRANSVERSAL_SURFACE_LONGITUDINAL:
                        if (this.ChannelFW.RXProbe.Part != null)
                            this.ChannelFW.RXProbe.Part.LongitudinalWaveVelocity = material_speed;
                        else
                            this.ProjectFW.Piece.Parts(0).LongitudinalWaveVelocity = material_speed;
                        break;
                    case WaveType.SURFACE_LONGITUDINAL:
                        if (this.ChannelFW.RXProbe.Part != null)
                            this.ChannelFW.RXProbe.Part.LongitudinalWaveVelocity = material_speed;
                        else
                            this.ProjectFW.Piece.Parts(0).LongitudinalWaveVelocity = material_speed;
                        break;
                    default:
                        if (this.ChannelFW.RXProbe.Part != null)
                            this.ChannelFW.RXProbe.Part.LongitudinalWaveVelocity = material_speed;
                        else
                            this.ProjectFW.Piece.Parts(0).LongitudinalWaveVelocity = material_speed;
                        break;
                }
            }
            else
            {
                this.ProjectFW.Piece.Parts(0).LongitudinalWaveVelocity = material_speed;
            }

            // ProjectFW and its ReconstructerManager must be non-null, because the refresh is
            // unconditional.
            this.ChannelFW.MaterialSoundSpeed = material_speed;
            this.ProjectFW.ReconstructerManager.UpdateSetup();// update the reconstructers

            // Only the DAC is refreshed; FW gates and the interface gate are not.
            this.ChannelFW.UpdateDAC();
        }

        /// <summary>
        /// Method that updates the interface gate field of the channels associated by one point echo no reference proccess
        /// </summary>
        /// <param name="material_speed">The material speed</param>
        /// <param name="sound_path_1">The sound path of the point one</param>
        /// <param name="sample1">The sample of the point one</param>
        public void CalibrateInterfaceGateOneEchoNoReference(double material_speed, double sound_path_1, double sample1)
        {
            
            // All three channels must exist or nothing changes, but each channel's InterfaceGate
            // may still be null and is skipped on its own.
            if (m_channel_fw == null || m_channel_at == null || m_channel_raw == null)
            {
                return;
            }

            // The gates store the unhalved speed; only the local copy is halved below, following
            // the FW channel's technique.
            if (m_channel_fw.InterfaceGate != null)
            {
                this.m_channel_fw.InterfaceGate.MaterialVelocity = material_speed;
            }

            if (m_channel_at.InterfaceGate != null)
            {
                this.m_channel_at.InterfaceGate.MaterialVelocity = material_speed;
            }
           
            if (m_channel_raw.InterfaceGate!= null)
            {
                this.m_channel_raw.InterfaceGate.MaterialVelocity = material_speed;
            }

            switch (this.ChannelFW.CalibrationTechnique)
            {
                case ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE:
                case ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE_REFERENCE:
                    material_speed = material_speed / 2.0;
                    break;
                case ivACQChannel.CALIBRATION_TECHNIQUE.IMMERSION:
                case ivACQChannel.CALIBRATION_TECHNIQUE.IMMERSION_REFERENCE:
                    break;
            }

            double sample_period = 1;
            double sound_path_origin = 0;

            // FPR8, FPR8A and FTT2 gates run at twice the RAW digitalization frequency with no
            // compression factor. Other modules use the RAW frequency times compression. Example:
            // a halved speed of 2950 with RAW frequency 50 gives 2950 / 100e6 = 2.95e-5 in the
            // first group, or 2950 / 50e6 * 4 = 2.36e-4 with compression 4.
            switch (this.m_rx.ModuleType)
            {
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    sample_period = material_speed / (2 * ChannelRAW.DigitalizationFrequency * 1e6);
                    // The origin places sample1 at sound_path_1 on the gate's own grid.
                    sound_path_origin = sound_path_1 - sample_period * sample1;

                    // Every gate that exists gets the same origin, resolution, sampling and
                    // digitalization frequencies, all based on the RAW channel.
                    if (m_channel_fw.InterfaceGate != null)
                    {
                        this.m_channel_fw.InterfaceGate.SoundPathOrigin = sound_path_origin;
                        this.m_channel_fw.InterfaceGate.SoundPathResolution = sample_period;
                        this.m_channel_fw.InterfaceGate.SamplingFrequency = 2 * ChannelRAW.DigitalizationFrequency;
                        this.m_channel_fw.InterfaceGate.DigitalizationFrequency = 2 * ChannelRAW.DigitalizationFrequency;
                    }

                    if (m_channel_at.InterfaceGate != null)
                    {
                        this.m_channel_at.InterfaceGate.SoundPathOrigin = sound_path_origin;
                        this.m_channel_at.InterfaceGate.SoundPathResolution = sample_period;
                        this.m_channel_at.InterfaceGate.SamplingFrequency = 2 * ChannelRAW.DigitalizationFrequency;
                        this.m_channel_at.InterfaceGate.DigitalizationFrequency = 2 * ChannelRAW.DigitalizationFrequency;
                    }

                    if (m_channel_raw.InterfaceGate != null)
                    {
                        
                        this.m_channel_raw.InterfaceGate.SoundPathOrigin = sound_path_origin;
                        this.m_channel_raw.InterfaceGate.SoundPathResolution = sample_period;
                        this.m_channel_raw.InterfaceGate.SamplingFrequency = 2 * ChannelRAW.DigitalizationFrequency;
                        this.m_channel_raw.InterfaceGate.DigitalizationFrequency = 2 * ChannelRAW.DigitalizationFrequency;
                    }
                    break;
                default:
                    // This uses the same formula as CalibrateRAWOneEchoNoReference, so in this
                    // branch the gates share the RAW channel's stored-sample grid.
                    sample_period = (material_speed / (this.ChannelRAW.DigitalizationFrequency * 1e6)) * this.ChannelRAW.CurrentFactorCompression;
                    sound_path_origin = sound_path_1 - sample_period * sample1;

                    if (m_channel_fw.InterfaceGate != null)
                    {
                        this.m_channel_fw.InterfaceGate.SoundPathOrigin = sound_path_origin;
                        this.m_channel_fw.InterfaceGate.SoundPathResolution = sample_period;
                        this.m_channel_fw.InterfaceGate.SamplingFrequency = ChannelRAW.DigitalizationFrequency;
                        this.m_channel_fw.InterfaceGate.DigitalizationFrequency = ChannelRAW.DigitalizationFrequency;
                    }

                    if (m_channel_at.InterfaceGate != null)
                    {
                        this.m_channel_at.InterfaceGate.SoundPathOrigin = sound_path_origin;
                        this.m_channel_at.InterfaceGate.SoundPathResolution = sample_period;
                        this.m_channel_at.InterfaceGate.SamplingFrequency = ChannelRAW.DigitalizationFrequency;
                        this.m_channel_at.InterfaceGate.DigitalizationFrequency = ChannelRAW.DigitalizationFrequency;
                    }

                    if (m_channel_raw.InterfaceGate != null)
                    {

                        this.m_channel_raw.InterfaceGate.SoundPathOrigin = sound_path_origin;
                        this.m_channel_raw.InterfaceGate.SoundPathResolution = sample_period;
                        this.m_channel_raw.InterfaceGate.SamplingFrequency = ChannelRAW.DigitalizationFrequency;
                        this.m_channel_raw.InterfaceGate.DigitalizationFrequency = ChannelRAW.DigitalizationFrequency;
                    }
                    break;

            }
        }

        /// <summary>
        /// Method that updates the interface gate field of the channels associated to two points echoes non reference
        /// proccess
        /// </summary>
        /// <param name="material_speed">The actual material speed</param>
        /// <param name="sound_path_1">The sound path of the point one</param>
        /// <param name="sound_path_2">The sound path of the point two</param>
        /// <param name="sample1">The sample of the point one</param>
        /// <param name="sample2">The sample of the point two</param>
        public void CalibrateInterfaceGateTwoEchoesNoReference(ref double material_speed, double sound_path_1, double sound_path_2, double sample1, double sample2)
        {
            // All three channels must exist; if not, nothing changes and material_speed is
            // returned unchanged.
            if (m_channel_fw == null || m_channel_at == null || m_channel_raw == null)
            {
                return;
            }

            double sample_period = 1;
            double sound_path_origin = 0;

            switch (this.m_rx.ModuleType)
            {
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    // Stored RAW samples are expanded to gate samples by compression times 2 for
                    // this module group. Example: samples 25 and 125 with compression 4 become 200
                    // and 1000.
                    sample1 *= ChannelRAW.CurrentFactorCompression * 2;
                    sample2 *= ChannelRAW.CurrentFactorCompression * 2;
                    // The two-point fit on the gate grid. Example: paths 10 and 50 at gate samples
                    // 200 and 1000 give 0.05 per sample and an origin of 0.
                    sample_period = (sound_path_2 - sound_path_1) / (sample2 - sample1);
                    sound_path_origin = sound_path_1 - sample_period * sample1;

                    // The RAW channel's technique decides. The speed uses the doubled gate
                    // frequency, and wedge techniques double it again. Example: 0.05 at RAW
                    // frequency 50 gives 0.05 * 100e6 = 5e6, or 1e7 for wedge.
                    switch (this.ChannelRAW.CalibrationTechnique)
                    {
                        case ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE:
                            material_speed = 2.0 * sample_period * 2 * ChannelRAW.DigitalizationFrequency * 1e6;
                            break;
                        case ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE_REFERENCE:
                            material_speed = 2.0 * sample_period * 2 * ChannelRAW.DigitalizationFrequency * 1e6;
                            break;
                        case ivACQChannel.CALIBRATION_TECHNIQUE.IMMERSION:
                            material_speed = sample_period * 2 * ChannelRAW.DigitalizationFrequency * 1e6;
                            break;
                        case ivACQChannel.CALIBRATION_TECHNIQUE.IMMERSION_REFERENCE:
                            material_speed = sample_period * 2 * ChannelRAW.DigitalizationFrequency * 1e6;
                            break;
                        default:
                            material_speed = sample_period * 2 * ChannelRAW.DigitalizationFrequency * 1e6;
                            break;
                    }

                    // Every gate that exists gets the origin, resolution, computed speed and the
                    // doubled frequency; the same speed is also returned to the caller.
                    if (m_channel_fw.InterfaceGate != null)
                    {
                        this.m_channel_fw.InterfaceGate.SoundPathOrigin = sound_path_origin;
                        this.m_channel_fw.InterfaceGate.SoundPathResolution = sample_period;
                        this.m_channel_fw.InterfaceGate.MaterialVelocity = material_speed;
                        this.m_channel_fw.InterfaceGate.SamplingFrequency = 2 * ChannelRAW.DigitalizationFrequency;
                        this.m_channel_fw.InterfaceGate.DigitalizationFrequency = 2 * ChannelRAW.DigitalizationFrequency;
                    }

                    if (m_channel_at.InterfaceGate != null)
                    {
                        this.m_channel_at.InterfaceGate.SoundPathOrigin = sound_path_origin;
                        this.m_channel_at.InterfaceGate.SoundPathResolution = sample_period;
                        this.m_channel_at.InterfaceGate.MaterialVelocity = material_speed;
                        this.m_channel_at.InterfaceGate.SamplingFrequency = 2 * ChannelRAW.DigitalizationFrequency;
                        this.m_channel_at.InterfaceGate.DigitalizationFrequency = 2 * ChannelRAW.DigitalizationFrequency;
                    }

                    if (m_channel_raw.InterfaceGate != null)
                    {
                        this.m_channel_raw.InterfaceGate.SoundPathOrigin = sound_path_origin;
                        this.m_channel_raw.InterfaceGate.SoundPathResolution = sample_period;
                        this.m_channel_raw.InterfaceGate.MaterialVelocity = material_speed;
                        this.m_channel_raw.InterfaceGate.SamplingFrequency = 2 * ChannelRAW.DigitalizationFrequency;
                        this.m_channel_raw.InterfaceGate.DigitalizationFrequency = 2 * ChannelRAW.DigitalizationFrequency;
                    }

                    
                    break;
                default:
                    // Other modules expand by the compression factor only, and the gate frequency
                    // is the RAW digitalization frequency.
                    sample1 *= ChannelRAW.CurrentFactorCompression;
                    sample2 *= ChannelRAW.CurrentFactorCompression;
                    sample_period = (sound_path_2 - sound_path_1) / (sample2 - sample1);
                    sound_path_origin = sound_path_1 - sample_period * sample1;

                    // Same technique rule as above, without the doubled frequency.
                    switch (this.ChannelRAW.CalibrationTechnique)
                    {
                        case ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE:
                            material_speed = 2.0 * sample_period * ChannelRAW.DigitalizationFrequency * 1e6;
                            break;
                        case ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE_REFERENCE:
                            material_speed = 2.0 * sample_period * ChannelRAW.DigitalizationFrequency * 1e6;
                            break;
                        case ivACQChannel.CALIBRATION_TECHNIQUE.IMMERSION:
                            material_speed = sample_period * ChannelRAW.DigitalizationFrequency * 1e6;
                            break;
                        case ivACQChannel.CALIBRATION_TECHNIQUE.IMMERSION_REFERENCE:
                            material_speed = sample_period * ChannelRAW.DigitalizationFrequency * 1e6;
                            break;
                        default:
                            material_speed = sample_period * ChannelRAW.DigitalizationFrequency * 1e6;
                            break;
                    }
                    // Every gate that exists gets the same values based on the RAW frequency.
                    if (m_channel_fw.InterfaceGate != null)
                    {
                        this.m_channel_fw.InterfaceGate.SoundPathOrigin = sound_path_origin;
                        this.m_channel_fw.InterfaceGate.SoundPathResolution = sample_period;
                        this.m_channel_fw.InterfaceGate.MaterialVelocity = material_speed;
                        this.m_channel_fw.InterfaceGate.SamplingFrequency = ChannelRAW.DigitalizationFrequency;
                        this.m_channel_fw.InterfaceGate.DigitalizationFrequency = ChannelRAW.DigitalizationFrequency;
                    }

                    if (m_channel_at.InterfaceGate != null)
                    {
                        this.m_channel_at.InterfaceGate.SoundPathOrigin = sound_path_origin;
                        this.m_channel_at.InterfaceGate.SoundPathResolution = sample_period;
                        this.m_channel_at.InterfaceGate.MaterialVelocity = material_speed;
                        this.m_channel_at.InterfaceGate.SamplingFrequency = ChannelRAW.DigitalizationFrequency;
                        this.m_channel_at.InterfaceGate.DigitalizationFrequency = ChannelRAW.DigitalizationFrequency;
                    }

                    if (m_channel_raw.InterfaceGate != null)
                    {
                        this.m_channel_raw.InterfaceGate.SoundPathOrigin = sound_path_origin;
                        this.m_channel_raw.InterfaceGate.SoundPathResolution = sample_period;
                        this.m_channel_raw.InterfaceGate.MaterialVelocity = material_speed;
                        this.m_channel_raw.InterfaceGate.SamplingFrequency = ChannelRAW.DigitalizationFrequency;
                        this.m_channel_raw.InterfaceGate.DigitalizationFrequency = ChannelRAW.DigitalizationFrequency;
                    }
                    break;
            }
        
        }

        /// <summary>
        /// Method that updates the FW channel calibration taking into account the sound speed in the material and its calibration technique
        /// </summary>
        /// <param name="sound_speed">The sound speed in the material</param>
        /// <param name="technique">The calibration technique</param>
        /// <returns>True if calibration successed, False in other case</returns>
        public bool CalibrateFWWithSoundSpeed(double sound_speed, ivACQChannel.CALIBRATION_TECHNIQUE technique)
        {
            // Returns false without changing anything when the FW project or channel is missing.
            if (m_project_fw == null || m_channel_fw == null)
            {
                return false;
            }

            // Also returns false with no change, not even to the technique, when the project has
            // no ReconstructerManager.
            if (m_project_fw != null && m_project_fw.ReconstructerManager != null)
            {
                m_channel_fw.CalibrationTechnique = technique;
                // The speed is used as given, without technique-based halving, and the origin is
                // set to 0. Example: 5900 at frequency 100 gives 5.9e-5 per sample.
                double timebase = sound_speed / (m_channel_fw.DigitalizationFrequency * 1e6);
                double offset = 0;

                this.m_channel_fw.CalSoundPathOrigin = offset;
                this.m_channel_fw.CalSoundPathResolution = timebase;

                // The reconstructers are refreshed before the DAC, as in the other FW
                // calibrations.
                m_project_fw.ReconstructerManager.UpdateSetup();// update the reconstructers
                m_channel_fw.UpdateDAC();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Method that updates the AT channel calibration taking into account the sound speed in the material and its calibration technique
        /// </summary>
        /// <param name="sound_speed">The sound speed in the material</param>
        /// <param name="technique">The calibration technique</param>
        /// <returns>True if calibration successed, False in other case</returns>
        public bool CalibrateATWithSoundSpeed(double sound_speed, ivACQChannel.CALIBRATION_TECHNIQUE technique)
        {
            // Returns false without changes when the AT project, its channel or the project's
            // ReconstructerManager is missing.
            if (m_project_at == null || m_channel_at == null)
            {
                return false;
            }

            if (m_project_at != null && m_project_at.ReconstructerManager != null)
            {
                m_channel_at.CalibrationTechnique = technique;
                // Origin 0 and resolution = speed / (frequency * 1e6), taken as given.
                double timebase = sound_speed / (m_channel_at.DigitalizationFrequency * 1e6);
                double offset = 0;

                this.m_channel_at.CalSoundPathOrigin = offset;
                this.m_channel_at.CalSoundPathResolution = timebase;

                m_project_at.ReconstructerManager.UpdateSetup();// update the reconstructers
                m_channel_at.UpdateDAC();
                // AT also refreshes its gates and the focal law's interface gate, like the other
                // AT calibrations.
                m_channel_at.UpdateGatesField(true);
                UpdateInterfaceGate();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Method that updates the RAW channel calibration taking into account the sound speed in the material and its calibration technique
        /// </summary>
        /// <param name="sound_speed">The sound material</param>
        /// <param name="technique">The calibration technique</param>
        /// <returns>True if calibration successed, False in other case</returns>
        public bool CalibrateRAWWithSoundSpeed(double sound_speed, ivACQChannel.CALIBRATION_TECHNIQUE technique)
        {
            // Returns false without changes when the RAW project, its channel or the project's
            // ReconstructerManager is missing.
            if (m_project_raw == null || m_channel_raw == null)
            {
                return false;
            }

            if (m_project_raw != null && m_project_raw.ReconstructerManager != null)
            {
                m_channel_raw.CalibrationTechnique = technique;
                // Multiplied by compression so that the resolution is per stored sample. Example:
                // 5900 at frequency 100 with compression 4 gives 2.36e-4.
                double timebase = (sound_speed / (m_channel_raw.DigitalizationFrequency * 1e6)) * m_channel_raw.CurrentFactorCompression;
                double offset = 0;

                this.m_channel_raw.CalSoundPathOrigin = offset;
                this.m_channel_raw.CalSoundPathResolution = timebase;

                m_project_raw.ReconstructerManager.UpdateSetup();// update the reconstructers
                m_channel_raw.UpdateDAC();
                // The interface gate is refreshed because it is converted with the RAW calibration
                // just written.
                UpdateInterfaceGate();
                return true;
            }
            return false;
        }

    
        /// <summary>
        /// Method that verifies the aquisition times of the A-SCAN associated to the channels FW and RAW
        /// </summary>
        /// <param name="traslation">If true perfons a tranlation of the A-SCAN, false enhaces the length resoution</param>
        public override void VerifyASCANWindow(bool traslation)
        {
            // With the hardware interface gate enabled, the window is placed relative to the gate;
            // otherwise it is placed relative to the trigger and post-trigger.
            if (base.InterfaceGate.EnableHW == true)
            {
                VerifyASCANWindowInterfaceGate(traslation);
            }
            else
            {
                VerifyASCANWindowPostTrigger();
            }
        }

        /// <summary>
        /// Methods that verifies the aquisition times of the channels associted to the focal law based on the interface gate
        /// </summary>
        /// <param name="translation">If true performs a translation of the A-SCAN</param>
        private  void VerifyASCANWindowInterfaceGate(bool translation)
        {
            // Numerator of the per-module conversion between RAW sample units and gate points.
            // FPRHF1 uses twice the value, and an unlisted module keeps the initial 62.5.
            double gate_end_aux = 62.5; // nanosenconds
            double bias = 0;
            double start_aux = 0;
            double end_aux = 0;
            double difference = 0;

            WF1_MODULE_TYPE moduleType = SettingRX.F1Module.ModuleType;

            switch (moduleType)
            {
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    gate_end_aux = 62.5;
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                    gate_end_aux = 62.5 * 2;
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                    gate_end_aux = 62.5;
                    break;
            }

            // The detected interface position is in FW interface-gate samples; it is rescaled to
            // RAW samples and then turned into sound path by the RAW channel.
            bias = m_interface_gate_sample_position;

            //bias to raw points
            bias /= m_channel_fw.InterfaceGate.SamplingFrequency / m_channel_raw.SamplingFrequency;

            // This, like most of the method, needs m_channel_fw, its InterfaceGate and
            // m_channel_raw to be non-null.
            bias = m_channel_raw.SampleToSoundPath(bias);

            // The same per-gate-sample scale as UpdateInterfaceGate. offset_x_axis stays 0, so the
            // window is measured relative to the bias or to InterfaceGate.End only.
            double scale_x_axis =  m_channel_raw.CalSoundPathResolution / m_channel_raw.CurrentFactorCompression;
            double offset_x_axis = 0;

            // The window start is taken relative to the detected interface echo when one was
            // found, otherwise relative to the configured gate end.
            if (m_interface_gate_detected == true)
            {
                start_aux = m_start_ascan - bias - offset_x_axis;
            }
            else
            {
                start_aux = m_start_ascan - InterfaceGate.End - offset_x_axis;
            }
           
            //raw points
            start_aux /= scale_x_axis;

            //gate points
            start_aux /= (gate_end_aux / m_channel_fw.DigitalizationFrequency);

            // The end is converted the same way: relative sound path, then RAW points, then gate
            // points.
            if (m_interface_gate_detected == true)
            {
                end_aux = m_end_ascan - bias - offset_x_axis;
            }
            else
            {
                end_aux = m_end_ascan - InterfaceGate.End - offset_x_axis;
            }

            end_aux /= scale_x_axis;

            //gate points
            end_aux /= (gate_end_aux / m_channel_fw.DigitalizationFrequency);

            // Translation keeps the window's width: a window starting before 0 is shifted to start
            // at 0, and one ending past 32766 is shifted to end there. Example: start -10 and end
            // 90 become 0 and 100.
            if (translation == true)
            {
                difference = end_aux - start_aux;

                if (start_aux < 0)
                {
                    start_aux = 0;
                    end_aux = difference;
                }
                if (end_aux > 32766)
                {
                    end_aux = 32766;
                    start_aux = 32766 - difference;
                }
            }

            // range verification                
            if (start_aux < 0)
            {
                start_aux = 0;
            }

            // The start is clamped to 0 through 32766 whether or not translation ran; the end is
            // clamped separately further down.
            if (start_aux > 32766)
            {
                start_aux = 32766;
            }

            // The rounded-up start goes into the module's AcqASCAN. FPA128M writes into the array
            // focal law's AcqASCAN instead of the setting's.
            switch (SettingRX.F1Module.ModuleType)
            {
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                    ((ivSettingFPR8)SettingRX).AcqASCAN.Start = (uint)(Math.Ceiling(start_aux));
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                    ((ivSettingFPR8A)SettingRX).AcqASCAN.Start = (uint)(Math.Ceiling(start_aux));
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    ((ivSettingFTT2)SettingRX).AcqASCAN.Start = (uint)(Math.Ceiling(start_aux));
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                    ((ivSettingFPRHF1)SettingRX).AcqASCAN.Start = (uint)(Math.Ceiling(start_aux));
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                    m_focal_law.AcqASCAN.Start = (uint)(Math.Ceiling(start_aux));
                    break;
            }

            //gate points
            start_aux *= (gate_end_aux / m_channel_fw.DigitalizationFrequency);

            // m_start_ascan is rebuilt from the clamped but unrounded start, so it can differ from
            // the written hardware value by less than one gate point.
            if (m_interface_gate_detected == true)
            {
                m_start_ascan = start_aux * scale_x_axis + offset_x_axis + bias;
            }
            else
            {
                m_start_ascan = start_aux * scale_x_axis + offset_x_axis + InterfaceGate.End;
            }

            // The end is forced to at least 1, then above the start, then to at most 32767, in
            // that order. Example: start 32766 with end 500 becomes end 32767.
            if (end_aux < 1)
            {
                end_aux = 1;
            }

            if (end_aux <= start_aux)
            {
                end_aux = start_aux + 1;
            }
            if (end_aux > 32767)
            {
                end_aux = 32767;
            }

            // Same per-module routing as for the start.
            switch (this.SettingRX.F1Module.ModuleType)
            {
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                    ((ivSettingFPR8)SettingRX).AcqASCAN.End = (uint)(Math.Ceiling(end_aux));
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                    ((ivSettingFPR8A)SettingRX).AcqASCAN.End = (uint)(Math.Ceiling(end_aux));
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    ((ivSettingFTT2)SettingRX).AcqASCAN.End = (uint)(Math.Ceiling(end_aux));
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                    ((ivSettingFPRHF1)SettingRX).AcqASCAN.End = (uint)(Math.Ceiling(end_aux));
                    break;

                case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                    m_focal_law.AcqASCAN.End = (uint)(Math.Ceiling(end_aux));
                    break;
            }

            //gate points
            end_aux *= (gate_end_aux / (m_channel_fw.DigitalizationFrequency));

            // Converts back to absolute sound path with the same reference as the start, so the
            // stored window matches what was written.
            if (m_interface_gate_detected == true)
            {
                
                m_end_ascan = end_aux * scale_x_axis + offset_x_axis + bias;
            }
            else
            {
                m_end_ascan = end_aux * scale_x_axis + offset_x_axis + InterfaceGate.End;
            }
        }


        /// <summary>
        /// Methods that verifies the aquisitions times of the channels associate dto the focal law based on the post-trigger field
        /// </summary>
        private void VerifyASCANWindowPostTrigger()
        {
            // Numerator of the post-trigger scale. The out-of-range path sets it to 2000 for
            // FPRHF1 and to 62.5 for the other modules.
            double auxEnd = 62.5;
            double auxInit = 0;
            double fw_to_raw;

            // The current sound-path window is first turned into RAW samples, then multiplied by
            // the FW/RAW sampling ratio to give FW samples.
            double initCHWinTime = m_channel_raw.SoundPathToSample(m_start_ascan);
            double endCHWinTime = m_channel_raw.SoundPathToSample(m_end_ascan);

            fw_to_raw = m_channel_fw.SamplingFrequency / m_channel_raw.SamplingFrequency; // fw previous times

            initCHWinTime *= fw_to_raw;
            endCHWinTime *= fw_to_raw;

            // For FPA128M the array focal law's PostTrigger, scaled by SamplingFrequency / 1000,
            // is removed so that the window becomes relative to it.
            if (SettingRX.F1Module.ModuleType == WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
            {

                // transfer the post_trigger to ascan points
                initCHWinTime -= m_focal_law.PostTrigger * m_channel_fw.SamplingFrequency / 1000;
                endCHWinTime -= m_focal_law.PostTrigger * m_channel_fw.SamplingFrequency / 1000;
                // A start before the post-trigger restores the previous window and returns without
                // writing any hardware field.
                if (initCHWinTime < 0)
                {
                    this.m_start_ascan = m_prev_start_ascan;
                    this.m_end_ascan = m_prev_end_ascan;
                    return;
                }
            }

            //range verification
            if (initCHWinTime < 0)
            {
                // A negative start is raised to 0.
                initCHWinTime = 0;
            }

            // A negative end is replaced by start + 1.
            if (endCHWinTime < 0)
            {
                endCHWinTime = initCHWinTime + 1;
            }
            // In range: the start goes straight into AcqASCAN.Start and the setting modules get
            // post-trigger 0. FPA128M keeps its own PostTrigger, converted by auxEnd / 1000 so
            // that the end adjustment below can use it.
            if (initCHWinTime < 32766 && endCHWinTime < 32768)
            {
                switch (SettingRX.F1Module.ModuleType)
                {
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                        auxInit = 0;
                        ((ivSettingFPR8)SettingRX).PostTrigger = 0;
                        ((ivSettingFPR8)SettingRX).AcqASCAN.Start = (uint)(Math.Ceiling(initCHWinTime));
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                        auxInit = 0;
                        ((ivSettingFPR8A)SettingRX).PostTrigger = 0;
                        ((ivSettingFPR8A)SettingRX).AcqASCAN.Start = (uint)(Math.Ceiling(initCHWinTime));
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                        auxInit = 0;
                        ((ivSettingFTT2)SettingRX).PostTrigger = 0;
                        ((ivSettingFTT2)SettingRX).AcqASCAN.Start = (uint)(Math.Ceiling(initCHWinTime));
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                        auxInit = 0;
                        ((ivSettingFPRHF1)SettingRX).PostTrigger = 0;
                        ((ivSettingFPRHF1)SettingRX).AcqASCAN.Start = (uint)(Math.Ceiling(initCHWinTime));
                        break;

                    case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                        auxInit = this.m_focal_law.PostTrigger;
                        auxInit *= auxEnd/1000;
                        this.m_focal_law.AcqASCAN.Start = (uint)(Math.Ceiling(initCHWinTime));
                        break;
                }
            }
            else
            {
                // Out of range: AcqASCAN.Start becomes 0 and the whole start offset is moved into
                // the post-trigger instead.
                switch (SettingRX.F1Module.ModuleType)
                {
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                        auxInit = initCHWinTime;
                        auxEnd = 62.5;
                        ((ivSettingFPR8)SettingRX).AcqASCAN.Start = 0;
                        break;

                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                        auxInit = initCHWinTime;
                        auxEnd = 62.5;
                        ((ivSettingFPR8A)SettingRX).AcqASCAN.Start = 0;
                        break;

                    case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                        auxInit = initCHWinTime;
                        auxEnd = 62.5;
                        ((ivSettingFTT2)SettingRX).AcqASCAN.Start = 0;
                        break;

                    case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                        auxInit = initCHWinTime;
                        auxEnd = 2000;
                        ((ivSettingFPRHF1)SettingRX).AcqASCAN.Start = 0;
                        break;

                    case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                        auxInit = m_focal_law.PostTrigger;
                        // FPA128M clamps its sample window directly, because its post-trigger
                        // comes from the focal law and cannot absorb the offset.
                        if (initCHWinTime >= 32766)
                        {
                            initCHWinTime = 32765;
                        }
                        if (endCHWinTime >= 32768)
                        {
                            endCHWinTime = 32767;
                        }
                        
                        auxEnd = 62.5;
                        m_focal_law.AcqASCAN.Start = 0;
                        break;
                }

                // Converts the offset from FW samples to post-trigger units. Example: FPR8 with
                // 40000 samples at frequency 100 gives 40000 * 62.5 / 100 = 25000. The result is
                // then clamped to 0 through 1000000.
                if (SettingRX.F1Module.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
                {
                    auxInit *= auxEnd / m_channel_fw.DigitalizationFrequency;
                }
                else
                {
                    auxInit *= auxEnd/ 1000;
                }
                
                // range verification
               
                if (auxInit < 0)
                {
                    auxInit = 0;
                }
                if (auxInit > 1000000)
                {
                    auxInit = 1000000;
                }
            }

            // Converts the post-trigger back to FW samples. For in-range setting modules auxInit
            // is 0, so this is 0; in the FPR8 example, 25000 / 0.625 gives 40000 again.
            double startCHWinTime = auxInit / (auxEnd / m_channel_fw.DigitalizationFrequency);

            // The setting modules write the rounded-up post-trigger and add their AcqASCAN.Start
            // to give the absolute start. FPA128M only adds its focal law's AcqASCAN.Start.
            switch (SettingRX.F1Module.ModuleType)
            {
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                    ((ivSettingFPR8)SettingRX).PostTrigger = (uint)(Math.Ceiling(auxInit));
                    startCHWinTime += ((ivSettingFPR8)SettingRX).AcqASCAN.Start;
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                    ((ivSettingFPR8A)SettingRX).PostTrigger = (uint)(Math.Ceiling(auxInit));
                    startCHWinTime += ((ivSettingFPR8A)SettingRX).AcqASCAN.Start;
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    ((ivSettingFTT2)SettingRX).PostTrigger = (uint)(Math.Ceiling(auxInit));
                    startCHWinTime += ((ivSettingFTT2)SettingRX).AcqASCAN.Start;
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                    ((ivSettingFPRHF1)SettingRX).PostTrigger = (uint)(Math.Ceiling(auxInit));
                    startCHWinTime += ((ivSettingFPRHF1)SettingRX).AcqASCAN.Start;
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                    startCHWinTime += m_focal_law.AcqASCAN.Start;
                    break;
            }
           
            // The absolute start in FW samples is scaled back to RAW samples and then to sound
            // path.
            this.m_start_ascan = m_channel_raw.SampleToSoundPath(startCHWinTime / fw_to_raw);

            // For setting modules the end is made relative to the new post-trigger; FPA128M
            // already removed its post-trigger at the top.
            if (SettingRX.F1Module.ModuleType != WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
            {
                endCHWinTime -= auxInit / (auxEnd / m_channel_fw.DigitalizationFrequency);
            }

            // An end below 1 is replaced by start + 1.
            if (endCHWinTime < 1)
            {
                endCHWinTime = initCHWinTime + 1;
            }
            // The end is capped at 32767 before it is written.
            if (endCHWinTime > 32767)
            {
                endCHWinTime = 32767;
            }

            // Same per-module routing as for the start.
            switch (SettingRX.F1Module.ModuleType)
            {
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                    ((ivSettingFPR8)SettingRX).AcqASCAN.End = (uint)(Math.Ceiling(endCHWinTime));
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                    ((ivSettingFPR8A)SettingRX).AcqASCAN.End = (uint)(Math.Ceiling(endCHWinTime));
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    ((ivSettingFTT2)SettingRX).AcqASCAN.End = (uint)(Math.Ceiling(endCHWinTime));
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                    ((ivSettingFPRHF1)SettingRX).AcqASCAN.End = (uint)(Math.Ceiling(endCHWinTime));
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                    m_focal_law.AcqASCAN.End = (uint)(Math.Ceiling(endCHWinTime));
                    break;
            }

            // Adds the post-trigger back so that m_end_ascan is absolute again. For FPA128M this
            // term restores the offset removed at the top, because auxInit holds its PostTrigger
            // scaled by auxEnd / 1000.
            endCHWinTime += auxInit / (auxEnd / m_channel_fw.DigitalizationFrequency);
            this.m_end_ascan = m_channel_raw.SampleToSoundPath(endCHWinTime / fw_to_raw);
        }

        /// <summary>
        /// Method that update the actual A-SCAN window of the FW and RAW channels base on the hardware information
        /// </summary>
        public override void UpdateASCANWindow()
        {
            if (base.InterfaceGate.EnableHW == true)
            {
                // nothing to do
            }
            else
            {
                // nothing to do
            }
        }

        /// <summary>
        /// Method that updates the properties of the focal law from the hardware settings
        /// </summary>
        public override void UpdateProperties()
        {

            // Reads the hardware setting back into the focal law: the gate enable is copied to
            // every logical channel, the gate bounds are converted as in UpdateInterfaceGate, and
            // the A-scan window is rebuilt in sound path. A module type without a case, FPA128M
            // among them, changes nothing.
            switch (m_rx.ModuleType)
            {
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                    {
                        ivSettingFPR8 rx = (ivSettingFPR8)m_rx;

                        InterfaceGate.EnableHW = rx.InterfaceGate.Enable;
                        foreach (ivLogicalChannel logical_channel in LogicalChannels)
                        {
                            // Every logical channel must have a non-null InterfaceGate here.
                            logical_channel.Channel.InterfaceGate.Enable = InterfaceGate.EnableHW;
                        }

                        double scale_x_axis = 1;
                        double offset_x_axis = 0;

                        if (m_channel_raw != null)
                        {
                            // Same sound-path scale and offset as UpdateInterfaceGate.
                            scale_x_axis = m_channel_raw.CalSoundPathResolution / m_channel_raw.CurrentFactorCompression;
                            offset_x_axis = m_channel_raw.CalSoundPathOrigin;
                        }

                        InterfaceGate.Start = rx.InterfaceGate.Start * scale_x_axis + offset_x_axis;
                        InterfaceGate.End = rx.InterfaceGate.End * scale_x_axis + offset_x_axis;

                        // Same polarity-to-threshold mapping as UpdateInterfaceGate.
                        switch (rx.InterfaceGate.Polarity)
                        {
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
                                InterfaceGate.UpperThreshold = rx.InterfaceGate.Threshold;
                                InterfaceGate.LowerThreshold = -rx.InterfaceGate.Threshold;
                                InterfaceGate.Polarity = mutGate.PolarityType.BOTH;
                                break;
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
                                InterfaceGate.UpperThreshold = 0;
                                InterfaceGate.LowerThreshold = -rx.InterfaceGate.Threshold;
                                InterfaceGate.Polarity = mutGate.PolarityType.NEGATIVE;
                                break;
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
                                InterfaceGate.UpperThreshold = rx.InterfaceGate.Threshold;
                                InterfaceGate.LowerThreshold = 0;
                                InterfaceGate.Polarity = mutGate.PolarityType.POSITIVE;
                                break;
                        }

                        // Rebuilding the window needs both FW and RAW channels; without them the
                        // stored window stays as it was.
                        if (m_channel_fw != null && m_channel_raw != null)
                        {
                            // The stored start and end are scaled by the RAW/FW sampling ratio,
                            // then offset by the gate end or the post-trigger, then turned into
                            // sound path by the RAW channel. Example: start 100, ratio 0.5 and
                            // post-trigger 40 give 50 + 20 = 70.
                            double start = rx.AcqASCAN.Start;
                            double end = rx.AcqASCAN.End;

                            // raw to fw points
                            start *= m_channel_raw.SamplingFrequency / m_channel_fw.SamplingFrequency;
                            end *= m_channel_raw.SamplingFrequency / m_channel_fw.SamplingFrequency;

                            // With the gate enabled, the offset is the hardware gate end scaled by
                            // FW gate frequency / RAW sampling frequency.
                            if (rx.InterfaceGate.Enable == true)
                            {
                                start += rx.InterfaceGate.End * m_channel_fw.InterfaceGate.SamplingFrequency / m_channel_raw.SamplingFrequency;
                                end += rx.InterfaceGate.End * m_channel_fw.InterfaceGate.SamplingFrequency / m_channel_raw.SamplingFrequency;
                            }
                            else
                            {
                                // Without the gate, the post-trigger is scaled by the same RAW/FW
                                // ratio as the start.
                                start += rx.PostTrigger * m_channel_raw.SamplingFrequency / m_channel_fw.SamplingFrequency;
                                end += rx.PostTrigger * m_channel_raw.SamplingFrequency / m_channel_fw.SamplingFrequency;
                            }

                            m_start_ascan = m_channel_raw.SampleToSoundPath(start);
                            m_end_ascan = m_channel_raw.SampleToSoundPath(end);
                        }
                    }
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                    {
                        // FPR8A mirrors the FPR8 branch step for step.
                        ivSettingFPR8A rx = (ivSettingFPR8A)m_rx;

                        InterfaceGate.EnableHW = rx.InterfaceGate.Enable;
                        foreach (ivLogicalChannel logical_channel in LogicalChannels)
                        {
                            logical_channel.Channel.InterfaceGate.Enable = InterfaceGate.EnableHW;
                        }

                        double scale_x_axis = 1;
                        double offset_x_axis = 0;

                        if (m_channel_raw != null)
                        {
                            scale_x_axis = m_channel_raw.CalSoundPathResolution / m_channel_raw.CurrentFactorCompression;
                            offset_x_axis = m_channel_raw.CalSoundPathOrigin;
                        }

                        InterfaceGate.Start = rx.InterfaceGate.Start * scale_x_axis + offset_x_axis;
                        InterfaceGate.End = rx.InterfaceGate.End * scale_x_axis + offset_x_axis;

                        switch (rx.InterfaceGate.Polarity)
                        {
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
                                InterfaceGate.UpperThreshold = rx.InterfaceGate.Threshold;
                                InterfaceGate.LowerThreshold = -rx.InterfaceGate.Threshold;
                                InterfaceGate.Polarity = mutGate.PolarityType.BOTH;
                                break;
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
                                InterfaceGate.UpperThreshold = 0;
                                InterfaceGate.LowerThreshold = -rx.InterfaceGate.Threshold;
                                InterfaceGate.Polarity = mutGate.PolarityType.NEGATIVE;
                                break;
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
                                InterfaceGate.UpperThreshold = rx.InterfaceGate.Threshold;
                                InterfaceGate.LowerThreshold = 0;
                                InterfaceGate.Polarity = mutGate.PolarityType.POSITIVE;
                                break;
                        }
                        // Same window rebuild as in the FPR8 branch.
                        if (m_channel_fw != null && m_channel_raw != null)
                        {
                            double start = rx.AcqASCAN.Start;
                            double end = rx.AcqASCAN.End;

                            // raw to fw points
                            start *= m_channel_raw.SamplingFrequency / m_channel_fw.SamplingFrequency;
                            end *= m_channel_raw.SamplingFrequency / m_channel_fw.SamplingFrequency;

                            if (rx.InterfaceGate.Enable == true)
                            {
                                start += rx.InterfaceGate.End * m_channel_fw.InterfaceGate.SamplingFrequency / m_channel_raw.SamplingFrequency;
                                end += rx.InterfaceGate.End * m_channel_fw.InterfaceGate.SamplingFrequency / m_channel_raw.SamplingFrequency;
                            }
                            else
                            {
                                start += rx.PostTrigger * m_channel_raw.SamplingFrequency / m_channel_fw.SamplingFrequency;
                                end += rx.PostTrigger * m_channel_raw.SamplingFrequency / m_channel_fw.SamplingFrequency;
                            }

                            m_start_ascan = m_channel_raw.SampleToSoundPath(start);
                            m_end_ascan = m_channel_raw.SampleToSoundPath(end);
                        }
                    }
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    {
                        // FTT2 mirrors the FPR8 branch step for step.
                        ivSettingFTT2 rx = (ivSettingFTT2)m_rx;

                        InterfaceGate.EnableHW = rx.InterfaceGate.Enable;
                        foreach (ivLogicalChannel logical_channel in LogicalChannels)
                        {
                            logical_channel.Channel.InterfaceGate.Enable = InterfaceGate.EnableHW;
                        }

                        double scale_x_axis = 1;
                        double offset_x_axis = 0;

                        if (m_channel_raw != null)
                        {
                            scale_x_axis = m_channel_raw.CalSoundPathResolution / m_channel_raw.CurrentFactorCompression;
                            offset_x_axis = m_channel_raw.CalSoundPathOrigin;
                        }

                        InterfaceGate.Start = rx.InterfaceGate.Start * scale_x_axis + offset_x_axis;
                        InterfaceGate.End = rx.InterfaceGate.End * scale_x_axis + offset_x_axis;

                        switch (rx.InterfaceGate.Polarity)
                        {
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
                                InterfaceGate.UpperThreshold = rx.InterfaceGate.Threshold;
                                InterfaceGate.LowerThreshold = -rx.InterfaceGate.Threshold;
                                InterfaceGate.Polarity = mutGate.PolarityType.BOTH;
                                break;
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
                                InterfaceGate.UpperThreshold = 0;
                                InterfaceGate.LowerThreshold = -rx.InterfaceGate.Threshold;
                                InterfaceGate.Polarity = mutGate.PolarityType.NEGATIVE;
                                break;
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
                                InterfaceGate.UpperThreshold = rx.InterfaceGate.Threshold;
                                InterfaceGate.LowerThreshold = 0;
                                InterfaceGate.Polarity = mutGate.PolarityType.POSITIVE;
                                break;
                        }
                        // Same window rebuild as in the FPR8 branch.
                        if (m_channel_fw != null && m_channel_raw != null)
                        {
                            double start = rx.AcqASCAN.Start;
                            double end = rx.AcqASCAN.End;

                            // raw to fw points
                            start *= m_channel_raw.SamplingFrequency / m_channel_fw.SamplingFrequency;
                            end *= m_channel_raw.SamplingFrequency / m_channel_fw.SamplingFrequency;

                            if (rx.InterfaceGate.Enable == true)
                            {
                                start += rx.InterfaceGate.End * m_channel_fw.InterfaceGate.SamplingFrequency / m_channel_raw.SamplingFrequency;
                                end += rx.InterfaceGate.End * m_channel_fw.InterfaceGate.SamplingFrequency / m_channel_raw.SamplingFrequency;
                            }
                            else
                            {
                                start += rx.PostTrigger * m_channel_raw.SamplingFrequency / m_channel_fw.SamplingFrequency;
                                end += rx.PostTrigger * m_channel_raw.SamplingFrequency / m_channel_fw.SamplingFrequency;
                            }

                            m_start_ascan =m_channel_raw.SampleToSoundPath(start);
                            m_end_ascan = m_channel_raw.SampleToSoundPath(end);
                        }
                    }
                    break;
                case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                    {
                        // FPRHF1 differs from FPR8 only in rescaling the gate bounds by
                        // DigitalizationFrequency / 2000 first.
                        ivSettingFPRHF1 rx = (ivSettingFPRHF1)m_rx;

                        InterfaceGate.EnableHW = rx.InterfaceGate.Enable;
                        foreach (ivLogicalChannel logical_channel in LogicalChannels)
                        {
                            logical_channel.Channel.InterfaceGate.Enable = InterfaceGate.EnableHW;
                        }

                        double scale_x_axis = 1;
                        double offset_x_axis = 0;

                        if (m_channel_raw != null)
                        {
                            scale_x_axis = m_channel_raw.CalSoundPathResolution / m_channel_raw.CurrentFactorCompression;
                            offset_x_axis = m_channel_raw.CalSoundPathOrigin;
                        }

                        double start_aux = 0;
                        double end_aux = 0;

                        // Without a RAW channel both bounds stay 0 and the gate collapses to
                        // offset 0.
                        if (m_channel_raw != null)
                        {
                            start_aux = rx.InterfaceGate.Start * (m_channel_raw.DigitalizationFrequency/2000);
                            end_aux = rx.InterfaceGate.End * (m_channel_raw.DigitalizationFrequency / 2000);
                        }

                        InterfaceGate.Start = start_aux * scale_x_axis + offset_x_axis;
                        InterfaceGate.End = end_aux * scale_x_axis + offset_x_axis;

                        switch (rx.InterfaceGate.Polarity)
                        {
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH:
                                InterfaceGate.UpperThreshold = rx.InterfaceGate.Threshold;
                                InterfaceGate.LowerThreshold = -rx.InterfaceGate.Threshold;
                                InterfaceGate.Polarity = mutGate.PolarityType.BOTH;
                                break;
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_NEGATIVE:
                                InterfaceGate.UpperThreshold = 0;
                                InterfaceGate.LowerThreshold = -rx.InterfaceGate.Threshold;
                                InterfaceGate.Polarity = mutGate.PolarityType.NEGATIVE;
                                break;
                            case WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_POSITIVE:
                                InterfaceGate.UpperThreshold = rx.InterfaceGate.Threshold;
                                InterfaceGate.LowerThreshold = 0;
                                InterfaceGate.Polarity = mutGate.PolarityType.POSITIVE;
                                break;
                        }
                        if (m_channel_fw != null && m_channel_raw != null)
                        {
                            // start_aux and end_aux are reused here for the A-scan window, after
                            // the gate bounds have been written.
                            start_aux = rx.AcqASCAN.Start;
                            end_aux = rx.AcqASCAN.End;

                            // raw to fw points
                            start_aux *= m_channel_raw.SamplingFrequency / m_channel_fw.SamplingFrequency;
                            end_aux *= m_channel_raw.SamplingFrequency / m_channel_fw.SamplingFrequency;

                            if (rx.InterfaceGate.Enable == true)
                            {
                                start_aux += rx.InterfaceGate.End * m_channel_fw.InterfaceGate.SamplingFrequency / m_channel_raw.SamplingFrequency;
                                end_aux += rx.InterfaceGate.End * m_channel_fw.InterfaceGate.SamplingFrequency / m_channel_raw.SamplingFrequency;
                            }
                            else
                            {
                                start_aux += rx.PostTrigger * m_channel_raw.SamplingFrequency / m_channel_fw.SamplingFrequency;
                                end_aux += rx.PostTrigger * m_channel_raw.SamplingFrequency / m_channel_fw.SamplingFrequency;
                            }

                            m_start_ascan = m_channel_raw.SampleToSoundPath(start_aux);
                            m_end_ascan = m_channel_raw.SampleToSoundPath(end_aux);
                        }
                    }
                    break;
                  
            }
            
        }

        /// <summary>
        /// Picks the array focal law from the setting's RX or TX list according to Mode, using the
        /// stored index. An index of -1 or one past the end leaves FocalLaw unchanged, and so does
        /// any other Mode. A successful assignment may also set BaseDelay through the FocalLaw
        /// setter.
        /// </summary>
        public void SolveFocalLawId(ivSettingFPA128M setting)
        {
            switch (Mode)
            {
                case mutFocalLaw.MODE.RX:
                    if (IndexFocalLaw >= 0 && IndexFocalLaw < setting.FocalLawsRX.Count)
                    {
                        FocalLaw = setting.FocalLawsRX[IndexFocalLaw];
                    }
                    break;
                case mutFocalLaw.MODE.TX:
                    if (IndexFocalLaw >= 0 && IndexFocalLaw < setting.FocalLawsTX.Count)
                    {
                        FocalLaw = setting.FocalLawsTX[IndexFocalLaw];
                    }
                    break;
            }

            // Recurses into every child with the same setting. Each child must be an ivF1FocalLaw,
            // or the foreach cast throws.
            foreach (ivF1FocalLaw child in m_children)
            {
                child.SolveFocalLawId(setting);
            }
        }
    }
}
