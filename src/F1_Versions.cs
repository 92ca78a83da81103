/*
 * Tracks the version and compatibility state of the application, the driver and each configured
 * hardware module, and combines them into one overall level. ivF1SystemVersionManager subscribes
 * to the equipment's message manager when it is constructed, but drops every message until
 * Initialize has built one ivF1ModuleVersionInfo per configured module; Clear drops that state
 * again. Each incoming standard message is dispatched by id to a handler that finds the module
 * record by the MAC carried in intParam0, updates one compatibility field and raises
 * VersionInfoChanged. The overall level is passed up through FindLessCompatible: first per module,
 * then across modules, then together with the application and driver levels.
 */
using System;
using System.Collections.Generic;

using ivKernel;

using mutKernel;

using System.Xml;
using ivF1.Messages.Entities;
using System.Windows.Forms;

namespace ivF1
{
	/// <summary>
	/// Per-module record: the firmware version is decoded once from the module info at
	/// construction, while the three compatibility results start empty or Unknown and are only
	/// filled in later by the manager's message handlers.
	/// </summary>
	public class ivF1ModuleVersionInfo
	{
		/// <summary>
		/// Always set by the constructor, so it is only null on a record built some other way.
		/// </summary>
		public ivF1Version? FWVersion = null;
		/// <summary>
		/// Null until a parameters-compatibility message arrives for this module;
		/// GetFirmwareParametersCompatibility maps null, true and false to Unknown, Compatible and
		/// Incompatible.
		/// </summary>
		public bool? FirmwareParametersCompatibility = null;
		/// <summary>
		/// Null until a firmware compatibility or function-not-available message arrives for this
		/// module.
		/// </summary>
		public FWCompatibility FirmwareCompatibility = null; // Firmware code compatibility with the driver
		public ivF1CompatibilityLevel DriverCompatibilityLevel = ivF1CompatibilityLevel.Unknown; // Driver code compatibility with the firmware
		public ivF1Module Module;

		/// <summary>
		/// Result of one firmware compatibility message, together with the functions the firmware
		/// has reported as unavailable.
		/// </summary>
		public class FWCompatibility
		{
			public ivF1CompatibilityLevel CompatibilityLevel;
			public ivF1Version? RecommendedFWVersion;
			/// <summary>
			/// Entries are appended by ProccessFwFunctionNotAvailableMessage; a later firmware
			/// compatibility message replaces the whole FWCompatibility object, and with it this
			/// list.
			/// </summary>
			public List<String> NotAvailableFunctions = new List<string>();

			public FWCompatibility(ivF1CompatibilityLevel compatibilityLevel, ivF1Version? recommendedFWVersion)
			{
				CompatibilityLevel = compatibilityLevel;
				RecommendedFWVersion = recommendedFWVersion;
			}
		}

		public ivF1ModuleVersionInfo(ivF1Module module)
		{
			Module = module;

			// Only the low 32 bits of this value are decoded below.
			UInt64 fwVersion = Module.InfoModule.FirmwareVersion;

			// Bits 0-7 give the patch, 8-15 the minor and 16-23 the major number, 24-30 the build
			// field and bit 31 the dirty flag; for example 0x80010203 decodes to major 1, minor 2,
			// patch 3, build 0 and dirty true.
			int patch = (int)((fwVersion >> 0) & 0xFF);
			int minor = (int)((fwVersion >> 8) & 0xFF);
			int major = (int)((fwVersion >> 16) & 0xFF);
			int builtAutomatically = (int)((fwVersion >> 24) & 0x7F);
			bool dirtyFlag = ((fwVersion >> 31) & 0x01) != 0;

			// A major byte of 0xF1 is treated as a special case: major, build field and dirty flag
			// are zeroed, and only minor and patch are kept.
			if (major == 0xF1)
			{
				major = 0;
				builtAutomatically = 0;
				dirtyFlag = false;
			}

			FWVersion = new ivF1Version(major, minor, patch, builtAutomatically, dirtyFlag);
		}

		/// <summary>
		/// Passes the parameters level as the first argument and the firmware and driver levels as
		/// the array, so the module's level is whatever FindLessCompatible picks across all three.
		/// </summary>
		public ivF1CompatibilityLevel GetGlobalCompatibilityLevel()
		{
			return ivF1VersionCompatibility.FindLessCompatible(GetFirmwareParametersCompatibility().Level,
												new ivF1CompatibilityLevel[]
													{
														GetFirmwareCompatibility().Level,
														GetDriverCompatibility().Level
													});

		}

		/// <summary>
		/// With no message received yet, both level and sublevel are Unknown; an answer of either
		/// kind carries sublevel None.
		/// </summary>
		public ivF1VersionCompatibility GetFirmwareParametersCompatibility()
		{
			if (FirmwareParametersCompatibility == null)
			{
				return new ivF1VersionCompatibility(ivF1CompatibilityLevel.Unknown,
													ivF1CompatibilitySublevel.Unknown);
			}

			if ((bool)FirmwareParametersCompatibility)
			{
				return new ivF1VersionCompatibility(ivF1CompatibilityLevel.Compatible,
													ivF1CompatibilitySublevel.None);
			}
			else
			{
				return new ivF1VersionCompatibility(ivF1CompatibilityLevel.Incompatible,
													ivF1CompatibilitySublevel.None);
			}
		}

		/// <summary>
		/// A FWCompatibility that was created only to hold unavailable functions has level Unknown,
		/// so it is reported here as Unknown. Any level other than Compatible or Unknown keeps its
		/// own value and gets sublevel MustHupdateLowLevel.
		/// </summary>
		public ivF1VersionCompatibility GetFirmwareCompatibility()
		{
			if (FirmwareCompatibility == null || FirmwareCompatibility.CompatibilityLevel == ivF1CompatibilityLevel.Unknown)
			{
				return new ivF1VersionCompatibility(ivF1CompatibilityLevel.Unknown,
													ivF1CompatibilitySublevel.Unknown);
			}

			if (FirmwareCompatibility.CompatibilityLevel == ivF1CompatibilityLevel.Compatible)
			{
				return new ivF1VersionCompatibility(ivF1CompatibilityLevel.Compatible,
													ivF1CompatibilitySublevel.None);
			}
			else
			{
				return new ivF1VersionCompatibility(FirmwareCompatibility.CompatibilityLevel,
													ivF1CompatibilitySublevel.MustHupdateLowLevel);
			}

		}

		/// <summary>
		/// Unlike the two methods above, Unknown is reported with sublevel None here. Every other
		/// non-Compatible level gets MustHDriverVersion.
		/// </summary>
		public ivF1VersionCompatibility GetDriverCompatibility()
		{
			return new ivF1VersionCompatibility(DriverCompatibilityLevel,
												(DriverCompatibilityLevel == ivF1CompatibilityLevel.Compatible || DriverCompatibilityLevel == ivF1CompatibilityLevel.Unknown)?
														  ivF1CompatibilitySublevel.None :
														  ivF1CompatibilitySublevel.MustHDriverVersion);
		}
	}

	public class ivF1SystemVersionManager : mutISerializable
	{
		public delegate void VersionInfoChangedDelegate(ivF1SystemVersionManager manager);
		public event VersionInfoChangedDelegate VersionInfoChanged;

		readonly ivF1 m_equipment;
		bool m_initialized = false;
		public bool Initialized { get { return m_initialized; } }
		public ivVersionInfo InspectViewInfo { get; private set; }
		public ivF1DriverVersionInfo DriverInfo { get; private set; }
		public List<ivF1ModuleVersionInfo> ModuleInfo { get; private set; }

		public ivF1SystemVersionManager(ivF1 equipment)
		{
			m_equipment = equipment;
			// The handler checks Initialized, so messages that arrive before Initialize, or after
			// Clear, are discarded rather than queued.
			m_equipment.MessageManager.MessageReceived += MessageManager_MessageReceived;
		}

		/// <summary>
		/// Optional callback that builds a summary node for Serialize; when it is null, Serialize
		/// writes no summary child.
		/// </summary>
		Func<XmlDocument, XmlNode> m_summary_node_function = null;
		public void SetSummaryNodeFunction(Func<XmlDocument, XmlNode> function)
		{
			m_summary_node_function = function;
		}

		/// <summary>
		/// Linear search that returns the first record whose module MAC matches, or null when there
		/// is no match or the manager is not initialized.
		/// </summary>
		public ivF1ModuleVersionInfo GetModuleVersionInfo(uint mac)
		{
			if (!Initialized) return null;

			foreach (ivF1ModuleVersionInfo info in ModuleInfo)
			{
				if (info.Module.InfoModule.MAC == mac)
				{
					return info;
				}
			}
			return null;
		}

		/// <summary>
		/// The event fires only while initialized; the null check skips the call when there are no
		/// subscribers.
		/// </summary>
		public void NotifyChanges()
		{
			if (Initialized)
			{
				if (VersionInfoChanged != null)
					VersionInfoChanged(this);
			}
		}

		/// <summary>
		/// The flag is set before the lists are built so that the NotifyChanges call at the end
		/// actually raises the event.
		/// </summary>
		public void Initialize()
		{
			m_initialized = true;

			InspectViewInfo = new ivVersionInfo()
			{
				ProductVersion = Application.ProductVersion
			};

			DriverInfo = new ivF1DriverVersionInfo()
			{
				CurrentServerVersion = m_equipment.GetServerVersion(),
				CurrentClientVersion = m_equipment.GetClientVersion()
			};

			ModuleInfo = new List<ivF1ModuleVersionInfo>();
			
			// The cast requires the equipment configuration to be an ivF1Configuration; any other
			// type throws InvalidCastException here.
			List<ivF1Module> modules = ((ivF1Configuration)m_equipment.Configuration).ElectronicConfiguration.GetAllModules();
			foreach (ivF1Module module in modules)
			{
				ModuleInfo.Add(new ivF1ModuleVersionInfo(module));
			}

			NotifyChanges();
		}

		/// <summary>
		/// No event is raised. Afterwards lookups return null, levels return Unknown and all
		/// messages are ignored until Initialize runs again.
		/// </summary>
		public void Clear()
		{
			DriverInfo = null;
			ModuleInfo = null;
			m_initialized = false;
		}

		public ivF1CompatibilityLevel GetGlobalCompatibilityLevel()
		{
			if(!Initialized) return ivF1CompatibilityLevel.Unknown;

			return ivF1VersionCompatibility.FindLessCompatible(InspectViewInfo.GetGlobalCompatibilityLevel(),
										new ivF1CompatibilityLevel[]
													{
														DriverInfo.GetGlobalCompatibilityLevel(),
														GetModuleInfoGlobalCompatibilityLevel()
													});
		}

		/// <summary>
		/// Starts from Unknown and passes each module's level through FindLessCompatible in turn,
		/// so with no modules the result stays Unknown.
		/// </summary>
		public ivF1CompatibilityLevel GetModuleInfoGlobalCompatibilityLevel()
		{
			if (!Initialized) return ivF1CompatibilityLevel.Unknown;

			ivF1CompatibilityLevel result = ivF1CompatibilityLevel.Unknown;
			foreach (ivF1ModuleVersionInfo info in ModuleInfo)
			{
				result = ivF1VersionCompatibility.FindLessCompatible(result,
													new ivF1CompatibilityLevel[]
														{
															info.GetGlobalCompatibilityLevel()
														});
			}

			return result;
		}

		/// <summary>
		/// Scans the whole list and keeps the last record with a matching MAC, whereas
		/// GetModuleVersionInfo returns the first; only that one record is removed.
		/// </summary>
		bool DeleteModuleVersionInfo(uint mac)
		{
			if (!Initialized) return false;

			ivF1ModuleVersionInfo moduleToBeDeleted = null;

			foreach (ivF1ModuleVersionInfo info in ModuleInfo)
			{
				if (info.Module.InfoModule.MAC == mac)
				{
					moduleToBeDeleted = info;
				}
			}

			if (moduleToBeDeleted != null)
			{
				ModuleInfo.Remove(moduleToBeDeleted);
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Matches by object identity rather than by MAC, so only this exact record is removed.
		/// </summary>
		bool DeleteModuleVersionInfo(ivF1ModuleVersionInfo infoToBeDeleted)
		{
			if (!Initialized) return false;

			ivF1ModuleVersionInfo moduleToBeDeleted = null;

			foreach (ivF1ModuleVersionInfo info in ModuleInfo)
			{
				if (System.Object.ReferenceEquals(info, infoToBeDeleted))
				{
					moduleToBeDeleted = info;
				}
			}

			if (moduleToBeDeleted != null)
			{
				ModuleInfo.Remove(moduleToBeDeleted);
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// INFO marks the parameters as compatible and ERROR as incompatible. Any other level is
		/// logged and leaves the field unchanged, but the event is still raised.
		/// </summary>
		void ProccessFwpCompatibilityMessage(F1.F1_STANDARD_MESSAGE_S msg)
		{
			if (!Initialized) return;

			ivF1ModuleVersionInfo info = GetModuleVersionInfo((uint)msg.intParam0);

			// If not found simply ignore the message
			if (info != null)
			{
				try
				{
					switch ((F1.F1_MESSAGE_LEVEL_T)msg.level)
					{
						case F1.F1_MESSAGE_LEVEL_T.F1_STLVL_INFO:
							info.FirmwareParametersCompatibility = true;
							break;

						case F1.F1_MESSAGE_LEVEL_T.F1_STLVL_ERROR:
							info.FirmwareParametersCompatibility = false;
							break;

						default:
							mutLog.Add(mutLog.MessageTypes.IV_Error, String.Format("ProccessDriverCompatibilityMessage: F1_MESSAGE_LEVEL_T not expected ({0}). Message ignored", msg.level), mutLog.CategoryTypes.NotAssigned);
							break;
					}
				}
				catch
				{
					// Returning from the catch skips NotifyChanges, so subscribers are not told
					// about a message that failed here.
					return;
				}
				NotifyChanges();
			}
			else
			{
				mutLog.Add(mutLog.MessageTypes.IV_Error, String.Format("ProccessFwpCompatibilityMessage: ivF1ModuleVersionInfo not found for mac  ({0}). Message ignored", msg.intParam0), mutLog.CategoryTypes.NotAssigned);
			}
		}

		/// <summary>
		/// Maps the message level onto the driver level: INFO to Compatible, WARNING to
		/// LackOfFunctionality and ERROR to Incompatible; other levels are logged and leave the
		/// field unchanged.
		/// </summary>
		void ProccessDriverCompatibilityMessage(F1.F1_STANDARD_MESSAGE_S msg)
		{
			if (!Initialized) return;

			ivF1ModuleVersionInfo info = GetModuleVersionInfo((uint)msg.intParam0);

			// If not found simply ignore the message
			if (info != null)
			{
				try
				{
					switch ((F1.F1_MESSAGE_LEVEL_T)msg.level)
					{
						case F1.F1_MESSAGE_LEVEL_T.F1_STLVL_INFO:
							info.DriverCompatibilityLevel = ivF1CompatibilityLevel.Compatible;
							break;

						case F1.F1_MESSAGE_LEVEL_T.F1_STLVL_WARNING:
							info.DriverCompatibilityLevel = ivF1CompatibilityLevel.LackOfFunctionality;
							break;

						case F1.F1_MESSAGE_LEVEL_T.F1_STLVL_ERROR:
							info.DriverCompatibilityLevel = ivF1CompatibilityLevel.Incompatible;
							break;

						default:
							mutLog.Add(mutLog.MessageTypes.IV_Error, String.Format("ProccessDriverCompatibilityMessage: F1_MESSAGE_LEVEL_T not expected {0}. Message ignored", msg.level), mutLog.CategoryTypes.NotAssigned);
							break;
					}
				}
				catch {
					return;
				}
				NotifyChanges();
			}
			else
			{
				mutLog.Add(mutLog.MessageTypes.IV_Error, String.Format("ProccessDriverCompatibilityMessage: ivF1ModuleVersionInfo not found for mac  ({0}). Message ignored", msg.intParam0), mutLog.CategoryTypes.NotAssigned);
			}
		}

		/// <summary>
		/// Uses the same level mapping, and takes the recommended firmware version from intParam1
		/// and intParam2. Assigning a new object discards any unavailable-function list gathered
		/// before.
		/// </summary>
		void ProccessFwCompatibilityMessage(F1.F1_STANDARD_MESSAGE_S msg)
		{
			if (!Initialized) return;

			ivF1ModuleVersionInfo info = GetModuleVersionInfo((uint)msg.intParam0);

			// If not found simply ignore the message
			if (info != null)
			{
				try
				{
					switch ((F1.F1_MESSAGE_LEVEL_T)msg.level)
					{
						case F1.F1_MESSAGE_LEVEL_T.F1_STLVL_INFO:
							info.FirmwareCompatibility = new ivF1ModuleVersionInfo.FWCompatibility(ivF1CompatibilityLevel.Compatible, new ivF1Version(msg.intParam1, msg.intParam2));
							break;

						case F1.F1_MESSAGE_LEVEL_T.F1_STLVL_WARNING:
							info.FirmwareCompatibility = new ivF1ModuleVersionInfo.FWCompatibility(ivF1CompatibilityLevel.LackOfFunctionality, new ivF1Version(msg.intParam1, msg.intParam2));
							break;

						case F1.F1_MESSAGE_LEVEL_T.F1_STLVL_ERROR:
							info.FirmwareCompatibility = new ivF1ModuleVersionInfo.FWCompatibility(ivF1CompatibilityLevel.Incompatible, new ivF1Version(msg.intParam1, msg.intParam2));
							break;

						default:
							mutLog.Add(mutLog.MessageTypes.IV_Error, String.Format("ProccessFwCompatibilityMessage: F1_MESSAGE_LEVEL_T not expected ({0}). Message ignored", msg.level), mutLog.CategoryTypes.NotAssigned);
							break;
					}
				}
				catch {
					return;
				}
				NotifyChanges();
			}
			else
			{
				mutLog.Add(mutLog.MessageTypes.IV_Error, String.Format("ProccessFwCompatibilityMessage: ivF1ModuleVersionInfo not found for mac  ({0}). Message ignored", msg.intParam0), mutLog.CategoryTypes.NotAssigned);
			}
		}

		/// <summary>
		/// The functionality type comes from intParam3. Unlike the other module handlers, a MAC
		/// with no record is ignored here without logging.
		/// </summary>
		void ProccessFwFunctionNotAvailableMessage(F1.F1_STANDARD_MESSAGE_S msg)
		{
			if (!Initialized) return;

			ivF1ModuleVersionInfo info = GetModuleVersionInfo((uint)msg.intParam0);

			// If not found simply ignore the message
			if (info != null)
			{
				string text = "Not supported: ";

				// Get the type of action
				try
				{
					F1.F1_FUNCTIONALITY_TYPE_T functionalityType = (F1.F1_FUNCTIONALITY_TYPE_T)msg.intParam3;
					switch (functionalityType)
					{
						case F1.F1_FUNCTIONALITY_TYPE_T.F1_FT_ALARMS:
							text += "Alarms";
							break;

						case F1.F1_FUNCTIONALITY_TYPE_T.F1_FT_GET_FIRMWARE:
							text += "Get firmware";
							break;

						default:
							mutLog.Add(mutLog.MessageTypes.IV_Error, String.Format("ProccessFwFunctionNotAvailableMessage: F1_FUNCTIONALITY_TYPE_T not contempled ({0})", msg.intParam3), mutLog.CategoryTypes.NotAssigned);
							// For an undefined enum value, ToString yields the number, so
							// intParam3 = 99 would give "Not supported: 99".
							text += functionalityType.ToString();
							break;
					}
				}
				catch
				{
					mutLog.Add(mutLog.MessageTypes.IV_Error, String.Format("ProccessFwFunctionNotAvailableMessage: F1_FUNCTIONALITY_TYPE_T not recognised ({0})", msg.intParam3), mutLog.CategoryTypes.NotAssigned);
					text += msg.intParam3.ToString();
				}

				// FirmwareCompatibility is null until a firmware compatibility message has arrived
				// for this module. In that case an Unknown entry is created to hold the list.
				if (info.FirmwareCompatibility == null)
					info.FirmwareCompatibility = new ivF1ModuleVersionInfo.FWCompatibility(ivF1CompatibilityLevel.Unknown, null);
				info.FirmwareCompatibility.NotAvailableFunctions.Add(text);
				NotifyChanges();
			}
		}

		/// <summary>
		/// This message is not tied to a module. DriverInfo is never null while the manager is
		/// initialized, because Initialize sets it before the flag can be observed.
		/// </summary>
		void ProccessReccommendedClientVersionMessage(F1.F1_STANDARD_MESSAGE_S msg)
		{
			if (!Initialized) return;

			DriverInfo.RecommendedClientVersion = new ivF1Version(msg.intParam0, msg.intParam1, msg.intParam2, msg.intParam3);
			NotifyChanges();
		}

		/// <summary>
		/// Only standard message receptions are handled. An id outside the five listed cases falls
		/// through the switch and is silently ignored.
		/// </summary>
		void MessageManager_MessageReceived(ivF1MessageReception reception)
		{
			if (!Initialized) return;

			ivF1StandardMessageReception standardMessageReception = reception as ivF1StandardMessageReception;
			if (standardMessageReception != null)
			{
				F1.F1_STANDARD_MESSAGE_S msg = standardMessageReception.Message;
				F1.F1_STANDARD_MESSAGE_ID_T msgID;
				try
				{
					msgID = (F1.F1_STANDARD_MESSAGE_ID_T)msg.id;
				}
				catch
				{
					mutLog.Add(mutLog.MessageTypes.IV_Error, String.Format("MessageManager_MessageReceived: F1_STANDARD_MESSAGE_ID_T not recognised ({0}). Ignored", msg.id), mutLog.CategoryTypes.NotAssigned);
					return;
				}

				switch (msgID)
				{
					case F1.F1_STANDARD_MESSAGE_ID_T.F1_STM_ID_H2H_VERSION_RECOMMENDED:
						ProccessReccommendedClientVersionMessage(msg);
						break;

					case F1.F1_STANDARD_MESSAGE_ID_T.F1_STM_ID_H2H_FUNCTION_NOT_AVAIABLE:
						ProccessFwFunctionNotAvailableMessage(msg);
						break;

					case F1.F1_STANDARD_MESSAGE_ID_T.F1_STM_ID_H2H_VERSION_COMPATIBILITY_FW:
						ProccessFwCompatibilityMessage(msg);
						break;

					case F1.F1_STANDARD_MESSAGE_ID_T.F1_STM_ID_H2H_VERSION_COMPATIBILITY_DRV:
						ProccessDriverCompatibilityMessage(msg);
						break;

					case F1.F1_STANDARD_MESSAGE_ID_T.F1_STM_ID_P2H_VERSION_FWP:
						ProccessFwpCompatibilityMessage(msg);
						break;
				}
			}
		}


		/// <summary>
		/// Writes a "SystemVersion" object node with version "1", appends the optional summary as
		/// its child, attaches the node to the parent and returns it; the version fields themselves
		/// are not written.
		/// </summary>
		public XmlNode Serialize(XmlNode parent, XmlDocument doc)
		{
			XmlNode node = mutXMLTools.AddObjectNode("SystemVersion", "1", this.GetType(), doc);

			if (m_summary_node_function != null)
			{
				XmlNode summary_node = m_summary_node_function(doc);
				node.AppendChild(summary_node);
			}

			parent.AppendChild(node);
			return node;
		}

		public XmlNode DeSerialize(XmlNode node)
		{
			return null;
		}
	}
}
