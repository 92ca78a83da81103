/*
 * Implements tool-based channel conditions and part of the F1 acquisition system. A shared
 * current-tool manager holds the master and slave tools. A verifier tests a condition's tool pair
 * against that manager, with ANY acting as a wildcard. The condition type adds tool-only equality,
 * an overlap test between conditions and XML round-tripping of its attributes. The partial
 * acquisition-system class calibrates a channel from a sound speed, measures the distance between
 * two echoes, copies gate and A-scan settings to grouped channels and then reprograms them, and
 * switches the hardware trigger between external and PRF modes as acquisition and recording change
 * state.
 */
using System;
using System.Windows.Forms;
using System.Xml;

using ivF1.ActiveChannelCondition.Interfaces;
using ivF1.MachineTool.Interfaces;

namespace ivF1.MachineTool.Implementations
{
    /// <summary>
    /// Holds the master and slave tools currently in effect; the verifier reads both on every
    /// check, so changes made here affect later checks.
    /// </summary>
    public class ivF1CurrentToolManager : IivF1CurrentToolManager
    {
        public F1Enums.F1_MACHINE_TOOL_ENUM MasterTool { get; set; }
        public F1Enums.F1_MACHINE_TOOL_ENUM SlaveTool { get; set; }

        /// <summary>
        /// Both tools start as NONE, so until they are set only a condition slot holding ANY or
        /// NONE can match.
        /// </summary>
        public ivF1CurrentToolManager()
        {
            MasterTool = F1Enums.F1_MACHINE_TOOL_ENUM.NONE;
            SlaveTool = F1Enums.F1_MACHINE_TOOL_ENUM.NONE;
        }
    }

    public class ivF1MachineToolActiveChannelConditionVerifier : IivF1ActiveChannelConditionVerifier<ivF1MachineToolActiveChannelCondition>
    {
        /// <summary>
        /// Manager whose current MasterTool and SlaveTool are read on each ConditionsIsSatisfied
        /// call rather than captured at construction.
        /// </summary>
        private IivF1CurrentToolManager m_tool_manager;

        public ivF1MachineToolActiveChannelConditionVerifier(IivF1CurrentToolManager toolManager)
        {
            m_tool_manager = toolManager;
        }

        /// <summary>
        /// Each slot passes if the condition holds ANY or the same tool as the manager, and both
        /// slots must pass. Example: condition (ANY, X) against manager (A, X) gives true, while
        /// (A, Y) against (A, X) fails on the slave slot and gives false. A null condition throws
        /// ArgumentException rather than returning false.
        /// </summary>
        public bool ConditionsIsSatisfied(ivF1MachineToolActiveChannelCondition toolCondition)
        {
            if (toolCondition == null)
                throw new ArgumentException("toolCondition must be not null");

            if (toolCondition.MasterTool != F1Enums.F1_MACHINE_TOOL_ENUM.ANY
                && toolCondition.MasterTool != m_tool_manager.MasterTool)
            {
                return false;
            }

            if (toolCondition.SlaveTool != F1Enums.F1_MACHINE_TOOL_ENUM.ANY
                && toolCondition.SlaveTool != m_tool_manager.SlaveTool)
            {
                return false;
            }

            return true;
        }
    }

    public class ivF1MachineToolActiveChannelCondition
        : IivF1ActiveChannelCondition,
          mutKernel.mutISerializable
    {
        /// <summary>
        /// Label only; Name takes no part in Equals, GetHashCode or IsDisjoint.
        /// </summary>
        public string Name { get; set; }

        public F1Enums.F1_MACHINE_TOOL_ENUM MasterTool { get; set; }
        public F1Enums.F1_MACHINE_TOOL_ENUM SlaveTool { get; set; }

        public ivF1MachineToolActiveChannelCondition()
        {
        }

        public ivF1MachineToolActiveChannelCondition(string name,
                                                     F1Enums.F1_MACHINE_TOOL_ENUM masterTool,
                                                     F1Enums.F1_MACHINE_TOOL_ENUM slaveTool)
        {
            Name = name;
            MasterTool = masterTool;
            SlaveTool = slaveTool;
        }

        /// <summary>
        /// Compares only the two tools, and ANY is compared as a plain value, so (ANY, A) is not
        /// equal to (B, A) even though the two conditions overlap.
        /// </summary>
        public bool Equals(ivF1MachineToolActiveChannelCondition other)
        {
            if (ReferenceEquals(null, other))
                return false;
            if (ReferenceEquals(this, other))
                return true;
            return Equals(other.MasterTool, MasterTool)
                   && Equals(other.SlaveTool, SlaveTool);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requires the exact runtime type, so an instance of a derived class is never equal to
            // an instance of this class.
            if (obj.GetType() != typeof (ivF1MachineToolActiveChannelCondition))
                return false;
            return Equals((ivF1MachineToolActiveChannelCondition) obj);
        }

        /// <summary>
        /// Combines the same two fields that Equals uses, which keeps equal objects hashing
        /// equally. From 0, the first step yields hash(Master), and the second yields
        /// hash(Master)*397 XOR hash(Slave). The unchecked block lets the multiplication wrap
        /// instead of throwing on overflow.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var result = 0;
                result = (result*397) ^ (MasterTool.GetHashCode());
                result = (result*397) ^ (SlaveTool.GetHashCode());
                return result;
            }
        }

        /// <summary>
        /// Two conditions are disjoint when at least one slot holds two different concrete tools,
        /// because no single tool pair can then satisfy both. ANY overlaps with everything.
        /// Example: (A, ANY) vs (B, X) is disjoint on the master slot, while (ANY, A) vs (B, A) is
        /// not. A condition of any other type is reported as not disjoint.
        /// </summary>
        public bool IsDisjoint(IivF1ActiveChannelCondition condition)
        {
            var other = condition as ivF1MachineToolActiveChannelCondition;
            if (other == null)
                return false;

            var master_disjoint = MasterTool != other.MasterTool &&
                                  MasterTool != F1Enums.F1_MACHINE_TOOL_ENUM.ANY &&
                                  other.MasterTool != F1Enums.F1_MACHINE_TOOL_ENUM.ANY;
            var slave_disjoint = SlaveTool != other.SlaveTool &&
                                 SlaveTool != F1Enums.F1_MACHINE_TOOL_ENUM.ANY &&
                                 other.SlaveTool != F1Enums.F1_MACHINE_TOOL_ENUM.ANY;
            return master_disjoint || slave_disjoint;
        }

        /// <summary>
        /// Writes one object node, appended to parent, with Name, MasterTool and SlaveTool
        /// attributes; the tools are stored as enum member names. Name must be non-null here
        /// because ToString is called on it.
        /// </summary>
        public XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            var node = mutKernel.mutXMLTools.AddObjectNode("MachineToolActiveChannelCondition", "1", GetType(), doc);
            parent.AppendChild(node);

            var attrName = mutKernel.mutXMLTools.CreateAttribute("Name", node, doc);
            attrName.Value = Name.ToString();
            
            var attrMasterTool = mutKernel.mutXMLTools.CreateAttribute("MasterTool", node, doc);
            attrMasterTool.Value = MasterTool.ToString();
            var attrSlaveTool = mutKernel.mutXMLTools.CreateAttribute("SlaveTool", node, doc);
            attrSlaveTool.Value = SlaveTool.ToString();

            return node;
        }

        /// <summary>
        /// Reads the attributes from the given node itself rather than from a child, and returns
        /// that same node.
        /// </summary>
        public XmlNode DeSerialize(XmlNode parent)
        {
            AssignMembers(parent);
            return parent;
        }

        /// <summary>
        /// Every attribute is optional: a missing one leaves the current value in place. A tool
        /// value that Enum.Parse rejects is swallowed by the empty catch, so the previous tool
        /// survives. Enum.Parse here is case-sensitive and also accepts numeric strings.
        /// </summary>
        private void AssignMembers(XmlNode node)
        {
            XmlAttribute att;

            att = node.Attributes["Name"];
            if (att != null)
                Name = att.Value;

            att = node.Attributes["MasterTool"];
            if (att != null)
            {
                try
                {
                    MasterTool = (F1Enums.F1_MACHINE_TOOL_ENUM)Enum.Parse(typeof (F1Enums.F1_MACHINE_TOOL_ENUM),
                                                                          att.Value);
                }
                catch { }
            }

            att = node.Attributes["SlaveTool"];
            if (att != null)
            {
                try
                {
                    SlaveTool = (F1Enums.F1_MACHINE_TOOL_ENUM)Enum.Parse(typeof(F1Enums.F1_MACHINE_TOOL_ENUM),
                                                                          att.Value);
                }
                catch { }
            }
        }
    }
}

namespace ivF1.ActiveChannelCondition.Entities
{
    /// <summary>
    /// Holds an extension for turning a tool value into a display index.
    /// </summary>
    public static class ivF1MachineToolUtils
    {
        /// <summary>
        /// ANY becomes "Any"; any other value becomes its underlying integer plus one. Example: a
        /// member whose underlying value is 2 yields "3".
        /// </summary>
        public static string GetIndex(this F1Enums.F1_MACHINE_TOOL_ENUM tool)
        {
            if (tool == F1Enums.F1_MACHINE_TOOL_ENUM.ANY)
            {
                return "Any";
            }
            return ((int)tool + 1) + "";
        }
    }
}

namespace ivF1.ActiveChannelCondition.Exceptions
{
    public class ivF1ActiveChannelConditionException : Exception
    {
        public ivF1ActiveChannelConditionException(string message)
            : base(message)
        {
        }
    }
}
	
namespace ivF1
{
	public partial class ivF1 : ivKernel.ivAcquisitionSystem, LogicalSignals.Interfaces.IivF1PhysicalSignalHighLevelStatusProvider
	{
		/// <summary>
		/// Pairs a module with a channel number on that module; it is the value type stored in RXTX
		/// and is searched by GetGlobalPhysicalChannelIndex.
		/// </summary>
		public class BoardChannelRXTX
		{
			public ivF1Module Board { get; set; }

			public int Channel { get; set; }
		}

        /// <summary>
        /// The steps are: check the channel type, take the RX focal law of shot shot_id, derive the
        /// sound path, pause the reconstruction for the channel's technique, and run the
        /// technique-specific calibration. On success it also records the speed on the probe's part
        /// and on the channel. A technique other than AT, RAW or FW calibrates nothing and returns
        /// false.
        /// </summary>
        public override bool CalibrateWithSoundSpeed(double sound_speed, ivKernel.ivPhysicalChannel phys_channel, ivKernel.ivACQChannel log_channel, ivKernel.ivACQChannel.CALIBRATION_TECHNIQUE technique, int shot_id)
		{
			if (!(phys_channel is ivF1PhysicalChannel))
			{
				mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.ERROR, "Calibrating with sound speed: No valid Physical Channel", mutKernel.mutLog.CategoryTypes.UT);
				return false;
			}

			ivF1PhysicalChannel physChannel = phys_channel as ivF1PhysicalChannel;
            ivF1FocalLaw focal_law = physChannel.Scan.Shots[shot_id].FocalLawRX as ivF1FocalLaw;

			// The two ECHO2 techniques halve the value before it is passed to the calibration, so
			// 5900 becomes 2950. The two propagation techniques, and any technique not listed,
			// pass it unchanged.
			double sound_path = sound_speed;

			//Apply a factor in the case of Echo 2 techniques
			switch (technique)
			{
				case ivKernel.ivACQChannel.CALIBRATION_TECHNIQUE.AUTO_MAX_ECHO2:
					{
						sound_path /= 2;
						break;
					}
				case ivKernel.ivACQChannel.CALIBRATION_TECHNIQUE.AUTO_MIN_ECHO2:
					{
						sound_path /= 2;
						break;
					}
				case ivKernel.ivACQChannel.CALIBRATION_TECHNIQUE.AUTO_INT_INCREASED_PROPAGATION:
					{
						break;
					}
				case ivKernel.ivACQChannel.CALIBRATION_TECHNIQUE.AUTO_INT_DECREASED_PROPAGATION:
					{
						break;
					}
			}

			//Lock the current reconstructed project
			mutApplication.mutAppProject project = null;
			// Chooses the reconstruction project that matches the logical channel's technique; for
			// any other technique project stays null and no pause happens.
			switch (log_channel.Technique)
			{
				case mutKernel.TechniqueType.AT:
					{
						project = focal_law.ProjectAT;
						break;
					}
				case mutKernel.TechniqueType.RAW:
					{
						project = focal_law.ProjectRAW;
						break;
					}
				case mutKernel.TechniqueType.FW:
					{
						project = focal_law.ProjectFW;
						break;
					}
			}

			// Frame writing is blocked and then the reconstructer is paused before the focal law
			// is changed. The finally block undoes this in the reverse order.
			if (project != null && project.ReconstructerManager!=null)
			{
				BlockWriteFrames(project.ReconstructerManager);
				project.ReconstructerManager.Pause();
			}

			// Stays false when the technique matches none of the calibration cases below.
			bool result = false;
			try
			{

				switch (log_channel.Technique)
				{
					case mutKernel.TechniqueType.AT:
						{
							result = focal_law.CalibrateATWithSoundSpeed(sound_path, technique);
							break;
						}
					case mutKernel.TechniqueType.RAW:
						{
							result = focal_law.CalibrateRAWWithSoundSpeed(sound_path, technique);
							break;
						}
					case mutKernel.TechniqueType.FW:
						{
							result = focal_law.CalibrateFWWithSoundSpeed(sound_path, technique);
							break;
						}
				}

				// Only a successful calibration updates stored velocities, and they receive the
				// original sound_speed rather than the halved path. A shear wave updates
				// ShearWaveVelocity; every other listed wave type updates
				// LongitudinalWaveVelocity.
				if (result)
				{
					if (log_channel.RXProbe != null && log_channel.RXProbe.Part != null)
					{
						switch (log_channel.RXProbe.Wave)
						{
							case mutKernel.WaveType.LONGITUDINAL_WAVE_TYPE:
								log_channel.RXProbe.Part.LongitudinalWaveVelocity = sound_speed;
								break;

							case mutKernel.WaveType.HEADWAVE_WAVE_TYPE:
								log_channel.RXProbe.Part.LongitudinalWaveVelocity = sound_speed;
								break;

							case mutKernel.WaveType.SHEAR_WAVE_TYPE:
								log_channel.RXProbe.Part.ShearWaveVelocity = sound_speed;
								break;

							case mutKernel.WaveType.SURFACE_WAVE_TYPE:
								log_channel.RXProbe.Part.LongitudinalWaveVelocity = sound_speed;
								break;

							case mutKernel.WaveType.UNKNOWN_WAVE_TYPE:
								log_channel.RXProbe.Part.LongitudinalWaveVelocity = sound_speed;
								break;
						}
					}

					(log_channel as ivF1Channel).MaterialSoundSpeed = sound_speed;
				}

			}
			finally
			{
				// Runs even if a calibration call throws, so a paused reconstructer is resumed and
				// frame writing released on every exit path.
				if (project != null && project.ReconstructerManager != null)
				{
					project.ReconstructerManager.Resume();
					ReleaseWriteFrames(project.ReconstructerManager);
				}
			}

			return result;
		}

		/// <summary>
		/// Distance is the absolute difference between the sound paths of the two echo samples,
		/// converted through the AT channel. Echo order therefore does not matter: paths 12.0 and
		/// 30.5 give 18.5. distance stays 0 when the call returns false.
		/// </summary>
		public override bool MeasureTwoEchoes(ivKernel.ivPhysicalChannel phys_channel, int gate, mutKernel.mutEcho echo1, mutKernel.mutEcho echo2, out double distance, int shot_id)
		{
			distance = 0.0;

			ivF1PhysicalChannel physChannel = phys_channel as ivF1PhysicalChannel;
			ivF1FocalLaw focal_law = physChannel.Scan.Shots[shot_id].FocalLawRX as ivF1FocalLaw;

			// Fails when there is no AT channel, when the gate index is outside 0 to
			// GatesHWCount-1, or when that hardware gate has fewer than two echoes.
			if (focal_law.ChannelAT == null || gate < 0 || gate >= focal_law.ChannelAT.GatesHWCount || (focal_law.ChannelAT.GatesHW(gate).EchoesNumber < 2))
			{
				mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.ERROR, "Measuring with two echoes: No valid Physical Channel", mutKernel.mutLog.CategoryTypes.UT);
				return false;
			}
			distance = Math.Abs(focal_law.ChannelAT.SampleToSoundPath(echo2.Sample) - focal_law.ChannelAT.SampleToSoundPath(echo1.Sample));
			return true;
		}

		/// <summary>
		/// Copies the source channel's interface gate settings (enable, start, end, polarity,
		/// threshold) to every other physical channel in the same group that has EnableApplyAll
		/// set. Each updated channel is then reprogrammed with the routine for its module type.
		/// </summary>
		public void ProgramInterfaceGateApplyToAll(ivF1PhysicalChannel channel)
		{
			ivInterfaceGate interface_gate = null;
			// Only the five listed module types have an interface gate; any other type leaves
			// interface_gate null and the method returns without changes.
			switch (channel.SettingRX.ModuleType)
			{
				case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8:
					interface_gate = (channel.SettingRX as ivSettingFPR8).InterfaceGate;
					break;
				case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
					interface_gate = (channel.SettingRX as ivSettingFPR8A).InterfaceGate;
					break;
				case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2:
					interface_gate = (channel.SettingRX as ivSettingFTT2).InterfaceGate;
					break;
				case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
					interface_gate = (channel.SettingRX as ivSettingFPRHF1).InterfaceGate;
					break;
				case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
					interface_gate = (channel.SettingRX as ivSettingFPA128M).InterfaceGate;
					break;
			}

			if (interface_gate == null)
				return;

			foreach (ivF1PhysicalChannel physChannel in m_physical_channels)
			{
				if (physChannel.EnableApplyAll && physChannel != channel && physChannel.GroupId == channel.GroupId)
				{
					ivInterfaceGate dest_interface_gate = null;
					// The destination settings are cast using the source channel's module type, so
					// channels in one group are expected to share that module type.
					switch (channel.SettingRX.ModuleType)
					{
						case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8:
							dest_interface_gate = (physChannel.SettingRX as ivSettingFPR8).InterfaceGate;
							break;
						case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
							dest_interface_gate = (physChannel.SettingRX as ivSettingFPR8A).InterfaceGate;
							break;
						case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2:
							dest_interface_gate = (physChannel.SettingRX as ivSettingFTT2).InterfaceGate;
							break;
						case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
							dest_interface_gate = (physChannel.SettingRX as ivSettingFPRHF1).InterfaceGate;
							break;
						case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
							dest_interface_gate = (physChannel.SettingRX as ivSettingFPA128M).InterfaceGate;
							break;
					}

					// Programming happens per destination channel, right after its fields are
					// copied.
					if (dest_interface_gate != null)
					{
						dest_interface_gate.Enable = interface_gate.Enable;
                        dest_interface_gate.Start = interface_gate.Start;
                        dest_interface_gate.End = interface_gate.End;
						dest_interface_gate.Polarity = interface_gate.Polarity;
						dest_interface_gate.Threshold = interface_gate.Threshold;
						switch (channel.SettingRX.ModuleType)
						{
							case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8:
								ProgramSettingFPR8InterfaceGate(physChannel);
								break;
							case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
								ProgramSettingFPR8AInterfaceGate(physChannel);
								break;
							case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2:
								ProgramSettingFTT2InterfaceGate(physChannel);
								break;
							case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
								ProgramSettingFPRHF1InterfaceGate(physChannel);
								break;
							case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
								ProgramSettingFPA128MInterfaceGate(physChannel);
								break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Does the same as the interface-gate variant for the raw A-scan, copying enable, start,
		/// end and compressed length to grouped channels with EnableApplyAll and then reprogramming
		/// each one.
		/// </summary>
		public void ProgramRawASCANApplyToAll(ivF1PhysicalChannel channel)
		{
			ivRawAscan raw_scan = null;
			switch (channel.SettingRX.ModuleType)
			{
				case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8:
					raw_scan = (channel.SettingRX as ivSettingFPR8).RawSCAN;
					break;
				case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
					raw_scan = (channel.SettingRX as ivSettingFPR8A).RawSCAN;
					break;
				case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2:
					raw_scan = (channel.SettingRX as ivSettingFTT2).RawSCAN;
					break;
				case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
					raw_scan = (channel.SettingRX as ivSettingFPRHF1).RawSCAN;
					break;
				case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
					raw_scan = (channel.SettingRX as ivSettingFPA128M).RawSCAN;
					break;
			}

			if (raw_scan == null)
				return;

			foreach (ivF1PhysicalChannel physChannel in m_physical_channels)
			{
				if (physChannel.EnableApplyAll && physChannel != channel && physChannel.GroupId == channel.GroupId)
				{
					ivRawAscan dest_raw_scan = null;
					switch (channel.SettingRX.ModuleType)
					{
						case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8:
							dest_raw_scan = (physChannel.SettingRX as ivSettingFPR8).RawSCAN;
							break;
						case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2:
							dest_raw_scan = (physChannel.SettingRX as ivSettingFTT2).RawSCAN;
							break;
						case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
							dest_raw_scan = (physChannel.SettingRX as ivSettingFPR8A).RawSCAN;
							break;
						case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
							dest_raw_scan = (physChannel.SettingRX as ivSettingFPRHF1).RawSCAN;
							break;
						case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
							dest_raw_scan = (physChannel.SettingRX as ivSettingFPA128M).RawSCAN;
							break;
					}

					if (dest_raw_scan != null)
					{
						dest_raw_scan.Enable = raw_scan.Enable;
						dest_raw_scan.Start = raw_scan.Start;
						dest_raw_scan.End = raw_scan.End;
						// LengthAfterCompression is copied as a value; it is not recomputed from
						// the new start and end.
						dest_raw_scan.LengthAfterCompression = raw_scan.LengthAfterCompression;

						switch (channel.SettingRX.ModuleType)
						{
							case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8:
								ProgramSettingFPR8FieldRAW(physChannel);
								break;
							case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
								ProgramSettingFPR8AFieldRAW(physChannel);
								break;
							case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2:
								ProgramSettingFTT2FieldRAW(physChannel);
								break;
							case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
								ProgramSettingFPRHF1FieldRAW(physChannel);
								break;
							case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
								ProgramSettingFPA128MFieldRAW(physChannel);
								break;
						}

					}
				}
			}
		}

		/// <summary>
		/// Loops over every shot of the source scan. FPA128M keeps a separate acquisition A-scan
		/// per RX focal law, indexed by the shot index i, and programs that focal law by index. The
		/// other module types have a single AcqASCAN, so the same copy and programming repeat once
		/// per shot.
		/// </summary>
		public void ProgramASCANApplyToAll(ivF1PhysicalChannel channel)
		{
			for (int i = 0; i < channel.Scan.Shots.Count; i++)
			{
				ivKernel.ivFocalLaw focal_law = channel.Scan.Shots[i].FocalLawRX as ivKernel.ivFocalLaw;
				ivF1ACQAscan acq_scan = null;
				switch (channel.SettingRX.ModuleType)
				{
					case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8:
						acq_scan = (channel.SettingRX as ivSettingFPR8).AcqASCAN;
						break;
					case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
						acq_scan = (channel.SettingRX as ivSettingFPR8A).AcqASCAN;
						break;
					case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2:
						acq_scan = (channel.SettingRX as ivSettingFTT2).AcqASCAN;
						break;
					case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
						acq_scan = (channel.SettingRX as ivSettingFPRHF1).AcqASCAN;
						break;
					case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
						acq_scan = (channel.SettingRX as ivSettingFPA128M).FocalLawsRX[i].AcqASCAN;
						break;
				}

				// Uses continue rather than return so the remaining shots are still processed.
				if (acq_scan == null)
					continue;

				foreach (ivF1PhysicalChannel physChannel in m_physical_channels)
				{
					// Uses the same group rule as the other apply-to-all methods: the same
					// GroupId, EnableApplyAll set, and not the source channel itself.
					if (physChannel.EnableApplyAll && physChannel != channel && physChannel.GroupId == channel.GroupId)
					{
						ivF1ACQAscan dest_acq_scan = null;
						switch (channel.SettingRX.ModuleType)
						{
							case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8:
								dest_acq_scan = (physChannel.SettingRX as ivSettingFPR8).AcqASCAN;
								break;
							case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
								dest_acq_scan = (physChannel.SettingRX as ivSettingFPR8A).AcqASCAN;
								break;
							case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2:
								dest_acq_scan = (physChannel.SettingRX as ivSettingFTT2).AcqASCAN;
								break;
							case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
								dest_acq_scan = (physChannel.SettingRX as ivSettingFPRHF1).AcqASCAN;
								break;
							case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
								dest_acq_scan = (physChannel.SettingRX as ivSettingFPA128M).FocalLawsRX[i].AcqASCAN;
								break;
						}

						if (dest_acq_scan != null)
						{

							dest_acq_scan.Enable = acq_scan.Enable;
							dest_acq_scan.Start = acq_scan.Start;
							dest_acq_scan.End = acq_scan.End;
							// Besides the window, the compression, 8-bit mode and prescaler
							// settings are copied so the destination acquires in the same format.
							dest_acq_scan.CompressionOn = acq_scan.CompressionOn;
							dest_acq_scan.Mode8BitsOn = acq_scan.Mode8BitsOn;
							dest_acq_scan.Preescaler = acq_scan.Preescaler;

							switch (channel.SettingRX.ModuleType)
							{
								case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8:
									ProgramSettingFPR8FieldACQ(physChannel);
									break;
								case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
									ProgramSettingFPR8AFieldACQ(physChannel);
									break;
								case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2:
									ProgramSettingFTT2FieldACQ(physChannel);
									break;
								case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
									ProgramSettingFPRHF1FieldACQ(physChannel);
									break;
								case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
									ProgramSettingFPA128MFieldACQ(physChannel, i);
									break;
							}

						}
					}
				}
			}

		}

		/// <summary>
		/// Acts only when the acquisition source trigger is coordinates or external, and only with
		/// a store-based acquisition manager. STARTED selects the external hardware trigger.
		/// STOPPED, PAUSED and PAUSING select the first-period (PRF) trigger. STARTING and STOPPING
		/// leave the trigger untouched. Each change is programmed into the electronics and logged.
		/// </summary>
		public override void OnAcqManagerAfterAcquisitionStart(object sender, EventArgs e)
		{
			ivF1Configuration configuration = (ivF1Configuration)m_configuration;

			if (configuration.AcquisitionTrigger == ivF1Configuration.F1_SOURCE_TRIGGER.TRIGGER_COORDINATES ||
				 configuration.AcquisitionTrigger == ivF1Configuration.F1_SOURCE_TRIGGER.TRIGGER_EXTERNAL)
			{
				if (AcquisitionManager is ivAcquisitionUT.Acquisition.ivAcquisitionStoreManager)
				{
					ivAcquisitionUT.Acquisition.ivAcquisitionStoreManager acq = (ivAcquisitionUT.Acquisition.ivAcquisitionStoreManager)AcquisitionManager;
					switch (acq.State)
					{
						case ivAcquisitionUT.Acquisition.ivAcquisitionStoreManager.STATE.STARTING:
						case ivAcquisitionUT.Acquisition.ivAcquisitionStoreManager.STATE.STOPPING:
							break;
						case ivAcquisitionUT.Acquisition.ivAcquisitionStoreManager.STATE.STARTED:
							configuration.ElectronicConfiguration.Trigger.Mode = WivF1.WF1_TRIGGER_MODE.WF1_TRIGGER_MODE_EXTERNAL;
							configuration.ElectronicConfiguration.Program(configuration.ElectronicConfiguration.Trigger);
							mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.INFORMATION, "Trigger Sync to External", mutKernel.mutLog.CategoryTypes.UT);
							break;
						case ivAcquisitionUT.Acquisition.ivAcquisitionStoreManager.STATE.STOPPED:
						case ivAcquisitionUT.Acquisition.ivAcquisitionStoreManager.STATE.PAUSED:
						case ivAcquisitionUT.Acquisition.ivAcquisitionStoreManager.STATE.PAUSING:
							configuration.ElectronicConfiguration.Trigger.Mode = WivF1.WF1_TRIGGER_MODE.WF1_TRIGGER_MODE_FIRST_PERIOD;
							configuration.ElectronicConfiguration.Program(configuration.ElectronicConfiguration.Trigger);
							mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.INFORMATION, "Trigger Sync to PRF", mutKernel.mutLog.CategoryTypes.UT);
							break;
					}

				}

			}
		}

		public override void OnAcqManagerAcquisitionStopped(object sender, EventArgs e)
		{
		}

		public override void OnAcqManagerBeforeRecordStart(object sender, EventArgs e)
		{
		}

		public override void OnAcqManagerAfterRecordStart(object sender, EventArgs e)
		{
		}

		public override void OnAcqManagerRecordStopped(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Under the same trigger sources as acquisition start, pausing a record sets the hardware
		/// trigger to first-period (PRF) mode, matching the PAUSED mapping used at acquisition
		/// start.
		/// </summary>
		public override void OnAcqManagerRecordPaused(object sender, EventArgs e)
		{
			ivF1Configuration configuration = (ivF1Configuration)m_configuration;

			if (configuration.AcquisitionTrigger == ivF1Configuration.F1_SOURCE_TRIGGER.TRIGGER_COORDINATES ||
				 configuration.AcquisitionTrigger == ivF1Configuration.F1_SOURCE_TRIGGER.TRIGGER_EXTERNAL)
			{
				configuration.ElectronicConfiguration.Trigger.Mode = WivF1.WF1_TRIGGER_MODE.WF1_TRIGGER_MODE_FIRST_PERIOD;
				configuration.ElectronicConfiguration.Program(configuration.ElectronicConfiguration.Trigger);
				mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.INFORMATION, "Trigger Sync to PRF", mutKernel.mutLog.CategoryTypes.UT);
			}
		}

		/// <summary>
		/// Resuming a record restores the external hardware trigger that the pause replaced.
		/// </summary>
		public override void OnAcqManagerRecordResumed(object sender, EventArgs e)
		{
			ivF1Configuration configuration = (ivF1Configuration)m_configuration;

			if (configuration.AcquisitionTrigger == ivF1Configuration.F1_SOURCE_TRIGGER.TRIGGER_COORDINATES ||
				 configuration.AcquisitionTrigger == ivF1Configuration.F1_SOURCE_TRIGGER.TRIGGER_EXTERNAL)
			{
				configuration.ElectronicConfiguration.Trigger.Mode = WivF1.WF1_TRIGGER_MODE.WF1_TRIGGER_MODE_EXTERNAL;
				configuration.ElectronicConfiguration.Program(configuration.ElectronicConfiguration.Trigger);
				mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.INFORMATION, "Trigger Sync to External", mutKernel.mutLog.CategoryTypes.UT);
			}
		}

		public void ClearFocalLaws()
		{
			ivF1Configuration configuration = (ivF1Configuration)m_configuration;
			configuration.ClearFocalLaws();
		}

		/// <summary>
		/// Cleans the configuration before emptying the channel list. It also resets the general
		/// control's change flag when that control exists, and sets the active channel index to -1
		/// so no channel is selected.
		/// </summary>
		public override void ClearPhysicalChannels()
		{
			F1Configuration.Clean();
			m_physical_channels.Clear();
			if (m_general_control != null)
				m_general_control.ChannelsChanged = false;

			m_active_physical_channel = -1;
		}

		/// <summary>
		/// The base class is disposed before the wrapper.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
			m_wrapper.Dispose();
		}

		protected override ivKernel.ivAcquisitionUTAdditionalSettings.ivAcquisitionSystemSpecificSettings GetDefaultSpecificSettings()
		{
			return ivF1SpecificSettings.CreateDefault();
		}

		public override ivKernel.ivAcquisitionUTAdditionalSettings.ivAcquisitionSystemSpecificSettings GetSpecificSettings()
		{
			return SpecificF1Settings;
		}

		public override void SetSpecificSettings(ivKernel.ivAcquisitionUTAdditionalSettings.ivAcquisitionSystemSpecificSettings settings)
		{
			SpecificF1Settings = (ivF1SpecificSettings)settings;
		}

		public override ivCommands.Logic.Server.ivLogicCommandServerInterface GetLogicCommandServer()
		{
            return CommandServer;
		}

		/// <summary>
		/// Falls back to the base label when there is no acquisition manager, no configuration or
		/// electronics, a disabled trigger, or no settings. Otherwise the label follows the trigger
		/// source. Example: TRIGGER_PRF with AcquisitionPRF 1000 gives "Trigger: PRF (1000 Hz)".
		/// </summary>
		public override string GetElectronicPRFLabel()
		{
			if(m_acquisition_manager == null 
                || F1Configuration == null 
                || F1Configuration.ElectronicConfiguration == null)
			{
				return base.GetElectronicPRFLabel();
			}

			var trigger = F1Configuration.ElectronicConfiguration.Trigger;

			if(!trigger.Enable)
			{
				return base.GetElectronicPRFLabel();
			}

			if(F1Configuration.ElectronicConfiguration.Settings == null 
                || F1Configuration.ElectronicConfiguration.Settings.Count == 0)
			{
				return base.GetElectronicPRFLabel();
			}

			// Calibration mode outside test acquisition overrides the acquisition trigger source
			// and reports the calibration PRF instead.
			if(m_acquisition_manager.CalibrationMode && !m_acquisition_manager.TestAdquisitionMode)
			{
				return string.Format("Trigger: PRF ({0} Hz)", F1Configuration.CalibrationPRF);
			}

			switch (F1Configuration.AcquisitionTrigger)
			{
				case ivF1Configuration.F1_SOURCE_TRIGGER.TRIGGER_COORDINATES:
					return "Trigger: Coordinates";
				case ivF1Configuration.F1_SOURCE_TRIGGER.TRIGGER_EXTERNAL:
					return "Trigger: External";
				case ivF1Configuration.F1_SOURCE_TRIGGER.TRIGGER_PRF:
					return string.Format("Trigger: PRF ({0} Hz)", F1Configuration.AcquisitionPRF);
			}
			return base.GetElectronicPRFLabel();

		}


		/// <summary>
		/// Scans the RXTX entries linearly and matches the board by its module MAC and the channel
		/// number on that module. It returns the first matching key, or -1 when none matches.
		/// </summary>
		public int GetGlobalPhysicalChannelIndex(ivF1Module board, int moduleChannelIndex)
		{
			foreach (int key in RXTX.Keys)
			{
				BoardChannelRXTX board_channel = RXTX[key] as BoardChannelRXTX;
				if (board_channel.Board.InfoModule.MAC == board.InfoModule.MAC && board_channel.Channel == moduleChannelIndex)
				{
					return key;
				}
			}
			return -1;
		}

        /// <summary>
        /// When the general control holds equalisation channels, saving is refused with a prompt
        /// and a correction action that deletes those channels. Otherwise the shared AbleToSave
        /// status is returned.
        /// </summary>
        public override ivKernel.ivSaveCalibrationStatus GetSaveCalibrationStatus()
        {
            if(m_general_control!=null && m_general_control.ContainsEqualisationChannels())
            {
                const bool ableToSave = false;
                const string warningMessageForEqualisationChannels = "The calibration contains equalisation channels. They must be deleted before saving. Dou you want to delete them now and continue saving?";
                Action correctionAction = () => m_general_control.DeleteAllEqualisationChannels();
                return new ivKernel.ivSaveCalibrationStatus(ableToSave, warningMessageForEqualisationChannels, correctionAction);
            }
            return ivKernel.ivSaveCalibrationStatus.AbleToSave;
        }

        public void OnHWGatesGridChange()
		{
			// Either echoes panel set may be absent (docked panels only, or forms only).
			if (m_panel_echoes_control != null)
				m_panel_echoes_control.FillHWGatesEchoesSelection();
			if (m_form_echoes_control != null)
				m_form_echoes_control.FillHWGatesEchoesSelection();
		}

		public void OnSWGatesGridChange()
		{
			// Either echoes panel set may be absent (docked panels only, or forms only).
			if (m_panel_echoes_control != null)
				m_panel_echoes_control.FillSWGatesEchoesSelection();
			if (m_form_echoes_control != null)
				m_form_echoes_control.FillSWGatesEchoesSelection();
		}

        /// <summary>
        /// After a calibration is loaded, the FTT2 channel power supply is checked against the
        /// loaded channels.
        /// </summary>
        public override void OnCalibrationLoaded()
        {
            CheckFTT2ChannelPowerSupply();
        }

        /// <summary>
        /// Installs the Null detector implementation as the FTT2 submodule detector.
        /// </summary>
        public void InitializeFTT2SubmoduleDetector()
        {
            m_submodule_detector = new FTT2.SubmoduleDetection.Implementations.NullivFTT2SubmoduleDetector();
        }

        /// <summary>
        /// Clears the detector reference; code using m_submodule_detector after this call sees null
        /// until InitializeFTT2SubmoduleDetector runs again.
        /// </summary>
        public void DestroyFTT2SubmoduleDetector()
        {
            m_submodule_detector = null;
        }
    }
}
