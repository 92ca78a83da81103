/*
 * Resolves the numeric identifiers stored in a setting into the acquisition metachannel and
 * channel objects they point to, and exposes raw-file control by forwarding to m_wrapper.
 * SolveSettingIdentifier picks the setting by index, then for each supported module type first
 * looks up up to three metachannels in m_acquisition_manager.AcquisitionProjects and then the
 * channels inside them, so metachannel lookup must come before channel lookup. Any identifier that
 * is out of range is skipped rather than reported. The raw-file members keep no state here; every
 * call goes straight to m_wrapper.
 */
using System;
using System.Windows.Forms;
using ivKernel;
using mutKernel;
using ivCommands;
using ivGUIKernel;
using WivF1;
using ivF1Commands;
using NationalInstruments.UI.WindowsForms;
using NationalInstruments.UI;



namespace ivF1
{
    public partial class ivF1 : ivAcquisitionSystem, LogicalSignals.Interfaces.IivF1PhysicalSignalHighLevelStatusProvider
    {
        /// <summary>
        /// Fills in object references on the setting_list entry at setting_id for FPR8, FPR8A,
        /// FTT2, FPRHF1 and FPA128M module types; any other module type, or an id at or past the
        /// end of the list, leaves everything unchanged.
        /// </summary>
        private void SolveSettingIdentifier(uint setting_id, ivSetting setting, ivElectronicList<ivSetting> setting_list)
        {
            // Comparing a uint with an int Count promotes both to long, so a very large setting_id
            // such as 4294967295 fails this test instead of wrapping to -1, and the (int) cast
            // below only runs on values already below Count.
            if (setting_id < setting_list.Count)
            {
                // The object that gets updated is the list entry itself, so the changes are
                // visible through setting_list after the call.
                setting = setting_list[(int)setting_id];
                // The cast in each case relies on ModuleType matching the concrete setting class;
                // a mismatch throws InvalidCastException.
                switch (setting.ModuleType)
                {
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                        {
                            // FPR8, FPR8A and FTT2 follow the same steps: RF, AT and RAW
                            // metachannel ids index the acquisition projects, then FW, AT and RAW
                            // channel ids index within those metachannels.
                            ivSettingFPR8 s = (ivSettingFPR8)setting;
                            // The RF metachannel id fills MetachannelFW. With 3 projects, an id of
                            // 3 fails this check and MetachannelFW keeps whatever value it already
                            // had.
                            if (s.MetaChannelRFId < m_acquisition_manager.AcquisitionProjects.Count)
                            {
                                s.MetachannelFW = m_acquisition_manager.AcquisitionProjects[(int)s.MetaChannelRFId].MetaChannel;
                            }
                            if (s.MetaChannelATId < m_acquisition_manager.AcquisitionProjects.Count)
                            {
                                s.MetachannelAT = m_acquisition_manager.AcquisitionProjects[(int)s.MetaChannelATId].MetaChannel;
                            }
                            if (s.MetaChannelRAWId < m_acquisition_manager.AcquisitionProjects.Count)
                            {
                                s.MetachannelRAW = m_acquisition_manager.AcquisitionProjects[(int)s.MetaChannelRAWId].MetaChannel;
                            }
                            // Each channel is resolved only when its metachannel is set and the
                            // channel id is below ChannelsCount(); otherwise the channel reference
                            // is left untouched.
                            if (s.MetachannelFW != null && s.ChannelFWId < s.MetachannelFW.ChannelsCount())
                            {
                                s.ChannelFW = s.MetachannelFW.Channels((int)s.ChannelFWId);
                            }
                            if (s.MetachannelAT != null && s.ChannelATId < s.MetachannelAT.ChannelsCount())
                            {
                                s.ChannelAT = s.MetachannelAT.Channels((int)s.ChannelATId);
                            }
                            if (s.MetachannelRAW != null && s.ChannelRAWId < s.MetachannelRAW.ChannelsCount())
                            {
                                s.ChannelRAW = s.MetachannelRAW.Channels((int)s.ChannelRAWId);
                            }
                        }
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                        {
                            // Same resolution as FPR8, applied to the FPR8A setting class.
                            ivSettingFPR8A s = (ivSettingFPR8A)setting;
                            if (s.MetaChannelRFId < m_acquisition_manager.AcquisitionProjects.Count)
                            {
                                s.MetachannelFW = m_acquisition_manager.AcquisitionProjects[(int)s.MetaChannelRFId].MetaChannel;
                            }
                            if (s.MetaChannelATId < m_acquisition_manager.AcquisitionProjects.Count)
                            {
                                s.MetachannelAT = m_acquisition_manager.AcquisitionProjects[(int)s.MetaChannelATId].MetaChannel;
                            }
                            if (s.MetaChannelRAWId < m_acquisition_manager.AcquisitionProjects.Count)
                            {
                                s.MetachannelRAW = m_acquisition_manager.AcquisitionProjects[(int)s.MetaChannelRAWId].MetaChannel;
                            }
                            if (s.MetachannelFW != null && s.ChannelFWId < s.MetachannelFW.ChannelsCount())
                            {
                                s.ChannelFW = s.MetachannelFW.Channels((int)s.ChannelFWId);
                            }
                            if (s.MetachannelAT != null && s.ChannelATId < s.MetachannelAT.ChannelsCount())
                            {
                                s.ChannelAT = s.MetachannelAT.Channels((int)s.ChannelATId);
                            }
                            if (s.MetachannelRAW != null && s.ChannelRAWId < s.MetachannelRAW.ChannelsCount())
                            {
                                s.ChannelRAW = s.MetachannelRAW.Channels((int)s.ChannelRAWId);
                            }
                        }
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                        {
                            // Same resolution as FPR8, applied to the FTT2 setting class.
                            ivSettingFTT2 s = (ivSettingFTT2)setting;
                            if (s.MetaChannelRFId < m_acquisition_manager.AcquisitionProjects.Count)
                            {
                                s.MetachannelFW = m_acquisition_manager.AcquisitionProjects[(int)s.MetaChannelRFId].MetaChannel;
                            }
                            if (s.MetaChannelATId < m_acquisition_manager.AcquisitionProjects.Count)
                            {
                                s.MetachannelAT = m_acquisition_manager.AcquisitionProjects[(int)s.MetaChannelATId].MetaChannel;
                            }
                            if (s.MetaChannelRAWId < m_acquisition_manager.AcquisitionProjects.Count)
                            {
                                s.MetachannelRAW = m_acquisition_manager.AcquisitionProjects[(int)s.MetaChannelRAWId].MetaChannel;
                            }
                            if (s.MetachannelFW != null && s.ChannelFWId < s.MetachannelFW.ChannelsCount())
                            {
                                s.ChannelFW = s.MetachannelFW.Channels((int)s.ChannelFWId);
                            }
                            if (s.MetachannelAT != null && s.ChannelATId < s.MetachannelAT.ChannelsCount())
                            {
                                s.ChannelAT = s.MetachannelAT.Channels((int)s.ChannelATId);
                            }
                            if (s.MetachannelRAW != null && s.ChannelRAWId < s.MetachannelRAW.ChannelsCount())
                            {
                                s.ChannelRAW = s.MetachannelRAW.Channels((int)s.ChannelRAWId);
                            }
                        }
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                        {
                            // Unlike FPR8, the channel taken from MetachannelFW is looked up by
                            // ChannelRFId and stored in ChannelRF, not ChannelFW.
                            ivSettingFPRHF1 s = (ivSettingFPRHF1)setting;
                            if (s.MetaChannelRFId < m_acquisition_manager.AcquisitionProjects.Count)
                            {
                                s.MetachannelFW = m_acquisition_manager.AcquisitionProjects[(int)s.MetaChannelRFId].MetaChannel;
                            }
                            if (s.MetaChannelATId < m_acquisition_manager.AcquisitionProjects.Count)
                            {
                                s.MetachannelAT = m_acquisition_manager.AcquisitionProjects[(int)s.MetaChannelATId].MetaChannel;
                            }
                            if (s.MetaChannelRAWId < m_acquisition_manager.AcquisitionProjects.Count)
                            {
                                s.MetachannelRAW = m_acquisition_manager.AcquisitionProjects[(int)s.MetaChannelRAWId].MetaChannel;
                            }
                            if (s.MetachannelFW != null && s.ChannelRFId < s.MetachannelFW.ChannelsCount())
                            {
                                s.ChannelRF = s.MetachannelFW.Channels((int)s.ChannelRFId);
                            }
                            if (s.MetachannelAT != null && s.ChannelATId < s.MetachannelAT.ChannelsCount())
                            {
                                s.ChannelAT = s.MetachannelAT.Channels((int)s.ChannelATId);
                            }
                            if (s.MetachannelRAW != null && s.ChannelRAWId < s.MetachannelRAW.ChannelsCount())
                            {
                                s.ChannelRAW = s.MetachannelRAW.Channels((int)s.ChannelRAWId);
                            }
                        }
                        break;
                    case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                        {
                            ivSettingFPA128M s = (ivSettingFPA128M)setting;
                            // FPA128M takes its FW metachannel id from MetaChannelFWId. Its
                            // channels are resolved per focal law below, not on the setting
                            // itself.
                            if (s.MetaChannelFWId < m_acquisition_manager.AcquisitionProjects.Count)
                            {
                                s.MetachannelFW = m_acquisition_manager.AcquisitionProjects[(int)s.MetaChannelFWId].MetaChannel;
                            }
                            if (s.MetaChannelATId < m_acquisition_manager.AcquisitionProjects.Count)
                            {
                                s.MetachannelAT = m_acquisition_manager.AcquisitionProjects[(int)s.MetaChannelATId].MetaChannel;
                            }
                            if (s.MetaChannelRAWId < m_acquisition_manager.AcquisitionProjects.Count)
                            {
                                s.MetachannelRAW = m_acquisition_manager.AcquisitionProjects[(int)s.MetaChannelRAWId].MetaChannel;
                            }
                            // All focal laws share the setting's three metachannels, but each law
                            // carries its own channel ids. For example, a law with ChannelATId 5
                            // resolves only if MetachannelAT has at least 6 channels.
                            foreach (ivFPA128MFocalLaw fl in s.FocalLawsRX) // For each FL, only RX information is relevant
                            {
                                if (s.MetachannelFW != null && fl.ChannelFWId < s.MetachannelFW.ChannelsCount())
                                {
                                    fl.ChannelFW = s.MetachannelFW.Channels((int)fl.ChannelFWId);
                                }
                                if (s.MetachannelAT != null && fl.ChannelATId < s.MetachannelAT.ChannelsCount())
                                {
                                    fl.ChannelAT = s.MetachannelAT.Channels((int)fl.ChannelATId);
                                }
                                if (s.MetachannelRAW != null && fl.ChannelRAWId < s.MetachannelRAW.ChannelsCount())
                                {
                                    fl.ChannelRAW = s.MetachannelRAW.Channels((int)fl.ChannelRAWId);
                                }
                            }
                        }
                        break;
                    // Module types not listed here have no identifiers to resolve.
                    default:
                        break;

                }
            }
        }

        /// <summary>
        /// Reads and writes the raw file name held by m_wrapper; nothing is stored in this class.
        /// </summary>
        public string RawFileName
        {
            get { return m_wrapper.RawFileName;  }
            set { m_wrapper.RawFileName = value; }
        }
        /// <summary>
        /// Forwards the open request to m_wrapper, which uses the RawFileName value it holds.
        /// </summary>
        public void OpenRawFile()
        {
            m_wrapper.OpenRawFile();
        }
        /// <summary>
        /// Forwards the close request to m_wrapper.
        /// </summary>
        public void CloseRawFile()
        {
            m_wrapper.CloseRawFile();
        }
        /// <summary>
        /// Passes the enable flag straight to m_wrapper to switch raw frames on or off.
        /// </summary>
        public void EnableRawFrames(bool enable)
        {
            m_wrapper.EnableRawFrames(enable);
        }

    }
}
