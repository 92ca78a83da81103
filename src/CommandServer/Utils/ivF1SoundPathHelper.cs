/*
 * Converts A-scan positions of a channel's receive focal law between F1 sample indices counted
 * from the trigger and sound-path real units, and builds a text summary of the values behind that
 * conversion. TryCreate checks the channel through CanCreate and only then runs a private
 * constructor that caches the FPA128M setting, the focal law and its FW and optional AT logical
 * channels. Both conversions rebuild a linear map on every call from the FW channel's sound-path
 * range and the focal law's AcqASCAN start and end samples. GetShotSummary finds the marked
 * getters by reflection, then runs both conversions at the range ends.
 */
using System;
using System.Linq;
using ivF1;
using ivF1Commands.Entities;
using static ivKernel.ivFocalLaw;
using ivKernel;
using mutKernel;
using System.Reflection;
using System.Text;

namespace ivF1.CommandServer.Utils
{
    public class ivF1SoundPathHelper
    {
        #region Attributes
        private ivSettingFPA128M m_setting_rx;
        private ivF1FocalLaw m_generic_focal_law;
        private ivFPA128MFocalLaw m_specific_focal_law;
        /// <summary>
        /// May be null because the AT logical channel is optional; every AT getter returns 0.0 when
        /// it is missing.
        /// </summary>
        private ivLogicalChannel m_at_logical_channel;
        /// <summary>
        /// Never null once built: CanCreate rejects focal laws without an FW logical channel, and
        /// First would throw otherwise.
        /// </summary>
        private ivLogicalChannel m_rf_logical_channel;
        #endregion

        /// <summary>
        /// Private, so instances come only through TryCreate after CanCreate has passed; this
        /// overload reads the setting and shot straight from an ivF1Channel.
        /// </summary>
        private ivF1SoundPathHelper(ivF1Channel channel)
        {
            if (!(channel.SettingRX is ivSettingFPA128M))
            {
                throw new ArgumentException("Only FPA128M channels supported by now", "channel");
            }

            m_setting_rx = (ivSettingFPA128M)channel.SettingRX;
            m_generic_focal_law = channel.Shot.FocalLawRX as ivF1FocalLaw;
            m_at_logical_channel = m_generic_focal_law.LogicalChannels.FirstOrDefault(ch => ch.Channel.Technique == TechniqueType.AT);
            m_rf_logical_channel = m_generic_focal_law.LogicalChannels.First(ch => ch.Channel.Technique == TechniqueType.FW);
            m_specific_focal_law = m_generic_focal_law.FocalLaw;
        }

        private ivF1SoundPathHelper(ivF1 electronicSystem, ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {
            // channel.Value indexes the physical channel list and shot.Value the scan's shots, the
            // same lookups CanCreate performs first.
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)electronicSystem.PhysicalChannels[channel.Value];

            if (!(pc.SettingRX is ivSettingFPA128M))
            {
                throw new ArgumentException("Only FPA128M channels supported by now", "channel");
            }

            m_setting_rx = (ivSettingFPA128M)pc.SettingRX;
            m_generic_focal_law = pc.Scan.Shots[shot.Value].FocalLawRX as ivF1FocalLaw;
            m_at_logical_channel = m_generic_focal_law.LogicalChannels.FirstOrDefault(ch => ch.Channel.Technique == TechniqueType.AT);
            m_rf_logical_channel = m_generic_focal_law.LogicalChannels.First(ch => ch.Channel.Technique == TechniqueType.FW);
            m_specific_focal_law = m_generic_focal_law.FocalLaw;
        }
    
        /// <summary>
        /// Returns null when the focal law has no logical channels or no FW one; a non-FPA128M
        /// receive setting instead makes CanCreate throw ArgumentException, which passes through to
        /// the caller.
        /// </summary>
        public static ivF1SoundPathHelper TryCreate(ivF1Channel channel)
        {
            if (CanCreate(channel))
            {
                return new ivF1SoundPathHelper(channel);
            }

            return null;
        }

        public static ivF1SoundPathHelper TryCreate(ivF1 electronicSystem, ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {
            if (CanCreate(electronicSystem, channel, shot))
            {
                return new ivF1SoundPathHelper(electronicSystem, channel, shot);
            }

            return null;
        }

        public double F1AscanSamplesFromTriggerToAscanRealUnits(uint f1AscanSamplesFromTrigger)
        {
            // The converter is rebuilt on each call, so it reflects the channel's current sample
            // and sound-path values rather than those at creation.
            Func<uint, double> converter = GetF1AscanSamplesFromTriggerToAscanRealUnitsConversion();

            return converter(f1AscanSamplesFromTrigger);
        }

        public uint AscanRealUnitsToF1AscanSamplesFromTrigger(double ascanRealUnits)
        {
            Func<double, uint> converter = GetAscanRealUnitsToF1AscanSamplesFromTriggerConversion();

            return converter(ascanRealUnits);
        }

        public string GetShotSummary()
        {
            var summary = new StringBuilder();
            // Only members carrying the private nested ShowInSummaryAttribute are listed, which
            // limits the report to the RF and AT getters below.
            Func<MethodInfo, bool> showInSummary = (MethodInfo m) => { return m.GetCustomAttributes().Any(attr => attr is ShowInSummaryAttribute); };

            // NonPublic is needed because every marked getter is private; GetMethods returns
            // methods in no guaranteed order, so the order of entries in the summary may vary.
            foreach (MethodInfo m in GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(
                            showInSummary))
            {
                summary.Append(m.Name + ": ");
                // Invoke passes no arguments, so each marked method must stay parameterless; the
                // boxed double is appended through its string form.
                summary.Append(m.Invoke(this, null));
                summary.AppendLine();
            }

            summary.AppendLine();
            summary.AppendLine();
            summary.Append("Sample 0 to real units: ");
            summary.Append(F1AscanSamplesFromTriggerToAscanRealUnits(0));
            summary.AppendLine();
            summary.Append("Sample FPA128MF_ACQ_ASCAN_START to real units: ");
            summary.Append(F1AscanSamplesFromTriggerToAscanRealUnits(m_specific_focal_law.AcqASCAN.Start));
            summary.AppendLine();
            summary.Append("Sample FPA128MF_ACQ_ASCAN_END to real units: ");
            summary.Append(F1AscanSamplesFromTriggerToAscanRealUnits(m_specific_focal_law.AcqASCAN.End));
            summary.AppendLine();
            summary.Append("Initial real unit to samples: ");
            // Round-trip check: by construction the RF start in real units maps back to
            // AcqASCAN.Start and the RF end to AcqASCAN.End, though floating-point error before
            // flooring can yield one sample less.
            summary.Append(AscanRealUnitsToF1AscanSamplesFromTrigger(GetRFASCANUnitsStart()));
            summary.AppendLine();
            summary.Append("Final real unit to samples: ");
            summary.Append(AscanRealUnitsToF1AscanSamplesFromTrigger(GetRFASCANUnitsEnd()));
            summary.AppendLine();

            return summary.ToString();
        }

        /// <summary>
        /// Returns false only for missing logical channels; a wrong setting type throws here, so
        /// TryCreate does not turn it into null.
        /// </summary>
        private static bool CanCreate(ivF1Channel channel)
        {
            if (!(channel.SettingRX is ivSettingFPA128M))
            {
                throw new ArgumentException("Only FPA128M channels supported by now", "channel");
            }

            ivSettingFPA128M setting_rx = (ivSettingFPA128M)channel.SettingRX;
            ivF1FocalLaw generic_focal_law = channel.Shot.FocalLawRX as ivF1FocalLaw;

            if (generic_focal_law.LogicalChannels.Count == 0)
            {
                return false;
            }

            ivLogicalChannel rf_logical_channel = generic_focal_law.LogicalChannels.FirstOrDefault(ch => ch.Channel.Technique == TechniqueType.FW);

            if (rf_logical_channel == null)
            {
                return false;
            }

            return true;
        }

        private static bool CanCreate(ivF1 electronicSystem, ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {
            // Same checks as the other overload, after resolving the physical channel and shot
            // from the request objects.
            ivF1PhysicalChannel pc = (ivF1PhysicalChannel)electronicSystem.PhysicalChannels[channel.Value];

            if (!(pc.SettingRX is ivSettingFPA128M))
            {
                throw new ArgumentException("Only FPA128M channels supported by now", "channel");
            }

            ivSettingFPA128M setting_rx = (ivSettingFPA128M)pc.SettingRX;
            ivF1FocalLaw generic_focal_law = pc.Scan.Shots[shot.Value].FocalLawRX as ivF1FocalLaw;

            if (generic_focal_law.LogicalChannels.Count == 0)
            {
                return false;
            }

            ivLogicalChannel rf_logical_channel = generic_focal_law.LogicalChannels.FirstOrDefault(ch => ch.Channel.Technique == TechniqueType.FW);

            if (rf_logical_channel == null)
            {
                return false;
            }

            return true;
        }

        [ShowInSummary]
        private double GetRFFirstSampleAcquisition()
        {
            ivLogicalChannel rf_channel = m_rf_logical_channel;

            return rf_channel.Channel.CalFirstSampleAcquisition;
        }

        [ShowInSummary]
        private double GetRFNumSamples()
        {
            ivLogicalChannel rf_channel = m_rf_logical_channel;

            return rf_channel.Channel.NSamples;
        }

        [ShowInSummary]
        private double GetRFASCANUnitsStart()
        {
            ivLogicalChannel rf_channel = m_rf_logical_channel;

            return rf_channel.Channel.SampleToSoundPath(rf_channel.Channel.CalFirstSampleAcquisition);
        }

        [ShowInSummary]
        private double GetRFASCANUnitsEnd()
        {
            ivLogicalChannel rf_channel = m_rf_logical_channel;

            // The end position is one sample past the last acquired one: first sample plus sample
            // count.
            return rf_channel.Channel.SampleToSoundPath(rf_channel.Channel.CalFirstSampleAcquisition + rf_channel.Channel.NSamples);
        }

        [ShowInSummary]
        private double GetRFSoundPathOrigin()
        {
            ivLogicalChannel rf_channel = m_rf_logical_channel;

            return rf_channel.Channel.SoundPathOrigin;
        }

        //AT==TANDEM

        [ShowInSummary]
        private double GetATFirstSampleAcquisition()
        {
            ivLogicalChannel rf_channel = m_at_logical_channel;
            if (rf_channel == null) return 0.0;

            return rf_channel.Channel.CalFirstSampleAcquisition;
        }

        [ShowInSummary]
        private double GetATNumSamples()
        {
            ivLogicalChannel rf_channel = m_at_logical_channel;
            if (rf_channel == null) return 0.0;

            return rf_channel.Channel.NSamples;
        }

        [ShowInSummary]
        private double GetATASCANUnitsStart()
        {
            ivLogicalChannel rf_channel = m_at_logical_channel;
            if (rf_channel == null) return 0.0;

            return rf_channel.Channel.SampleToSoundPath(rf_channel.Channel.CalFirstSampleAcquisition);
        }

        [ShowInSummary]
        private double GetATASCANUnitsEnd()
        {
            ivLogicalChannel rf_channel = m_at_logical_channel;
            if (rf_channel == null) return 0.0;

            return rf_channel.Channel.SampleToSoundPath(rf_channel.Channel.CalFirstSampleAcquisition + rf_channel.Channel.NSamples);
        }

        [ShowInSummary]
        private double GetATSoundPathOrigin()
        {
            ivLogicalChannel rf_channel = m_at_logical_channel;
            if (rf_channel == null) return 0.0;

            return rf_channel.Channel.SoundPathOrigin;
        }

        private Func<uint, double> GetF1AscanSamplesFromTriggerToAscanRealUnitsConversion()
        {
            // Worked example: with AcqASCAN 100 to 600 and RF units 10.0 to 60.0, slope is 50.0 /
            // 500 = 0.1 units per sample. Precondition: AcqASCAN End must differ from Start.
            double slope = (GetRFASCANUnitsEnd() - GetRFASCANUnitsStart()) /
                    (m_specific_focal_law.AcqASCAN.End - m_specific_focal_law.AcqASCAN.Start);
            // Anchoring at the end point gives origin 60.0 - 0.1 * 600 = 0.0, so sample 100 maps
            // to 10.0 and sample 600 to 60.0.
            double origin = GetRFASCANUnitsEnd() - slope * m_specific_focal_law.AcqASCAN.End;

            return (uint f1AscanSamplesFromTrigger) =>
            {
                return origin + slope * f1AscanSamplesFromTrigger;
            };
        }

        private Func<double, uint> GetAscanRealUnitsToF1AscanSamplesFromTriggerConversion()
        {
            // The inverse map: in the same example slope is 500 / 50.0 = 10 samples per unit and
            // origin 600 - 10 * 60.0 = 0, so 35.0 units gives sample 350; the RF unit range must
            // be non-zero.
            double slope = (m_specific_focal_law.AcqASCAN.End - m_specific_focal_law.AcqASCAN.Start) /
                    (GetRFASCANUnitsEnd() - GetRFASCANUnitsStart());
            double origin = m_specific_focal_law.AcqASCAN.End - slope * GetRFASCANUnitsEnd();

            return (ascanRealUnits) =>
            {
                // Flooring drops the fraction, so a result of 359.7 becomes 359; a negative result
                // is mirrored by Math.Abs rather than clamped, so -3.7 becomes 3, and
                // Convert.ToUInt32 throws OverflowException above uint.MaxValue.
                return Convert.ToUInt32(Math.Floor(Math.Abs(origin + slope * ascanRealUnits)));
            };
        }

        /// <summary>
        /// Usable on MethodInfos and PropertyInfos
        /// </summary>
        private class ShowInSummaryAttribute : Attribute
        {
        }
    }
}
