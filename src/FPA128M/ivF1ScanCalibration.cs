/*
 * Holds the calibration of each receive focal law on one phased-array channel and applies
 * scan-wide edits to it: delays, gains, sound velocity, sound path origins and calibration gates.
 * The constructor builds one ivF1ShotCalibration per receive focal law, in channel order. Most
 * bulk methods loop over Shots, edit each shot with its NotifyChanges off, reprogram the shot and
 * raise OnCalibrationChanged once at the end. Delay edits first measure current ranges with the
 * Get…Range helpers and clamp the requested value against a 0 to 16000000 window, returning false
 * when clamping happened. Extrapolation, interpolation and time calibration spread reference
 * values across the shots and then call AdaptRaw.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ivKernel;
using mutKernel;
using System.Xml.Serialization;
using System.IO;

namespace ivF1.FPA128M
{
    /// <summary>
    /// Shots is the only per-shot state. The scan-level fields hold the channel, the metachannels
    /// whose frame writing is toggled, and flags for the calibration gate and a pending adaptation.
    /// </summary>
    public class ivF1ScanCalibration
    {
        #region Events and event handlers
        public delegate void ivF1ScanCalibrationChanged(ivF1ScanCalibration sender);
        /// <summary>
        /// Raised after bulk edits of delays, gains or origins, once per call rather than once per
        /// shot.
        /// </summary>
        public event ivF1ScanCalibrationChanged OnCalibrationChanged;

        public delegate void ivF1ScanCalibrationGateEnabled(ivF1ScanCalibration sender, bool enabled);
        /// <summary>
        /// Raised with true by both SetCalibrationGate methods and with false by
        /// ClearCalibrationGate.
        /// </summary>
        public event ivF1ScanCalibrationGateEnabled OnCalibrationGateEnabled;
        #endregion

        #region Properties
        /// <summary>
        /// Read from the first shot only. With no shots it reports false instead of throwing. When
        /// true, the one- and two-echo calibrations mark every shot calibrated.
        /// </summary>
        public bool InterfaceGate
        {
            get
            {
                if (Shots.Count == 0) return false;
                return Shots[0].InterfaceGate ;
            }
        }
        public BindingList<ivF1ShotCalibration> Shots
        {
            get { return m_shots; }
        }
        /// <summary>
        /// The getter reads the first shot and throws on an empty list. The setter writes every
        /// shot and recomputes each calibrated origin, so all shots end up agreeing. The
        /// calibration methods assign material speed divided by 1000 here.
        /// </summary>
        public double SoundVelocity
        {
            get { return Shots[0].SoundVelocity; }
            set
            {
                foreach (ivF1ShotCalibration shot in Shots)
                {
                    shot.SoundVelocity = value;
                    shot.UpdateCalSoundPathOrigin();
                }
            }
        }
        public ivF1PhysicalChannel Channel
        {
            get { return m_channel; }
        }
        /// <summary>
        /// True as soon as any shot reports a change. False for an empty scan.
        /// </summary>
        public bool HasChanged
        {
            get
            {
                foreach (ivF1ShotCalibration shotCalibration in Shots)
                {
                    if (shotCalibration.HasChanged) return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Set by the two SetCalibrationGate methods and cleared by ClearCalibrationGate.
        /// UpdateCalibrationGateEchoes and EnableDynamicEcho do nothing while it is false.
        /// </summary>
        public bool HasCalibrationGate
        {
            get
            {
                return m_has_calibration_gate;
            }
        }
        /// <summary>
        /// Sized to the shot count at construction. RefreshCalibrationEchoes fills its arrays by
        /// shot index.
        /// </summary>
        public ivF1ScanCalibrationEchoes AutomaticCalibrationEchoes
        {
            get
            {
                return m_automatic_calibration_echoes;
            }
        }
        #endregion


        #region Protected members
        /// <summary>
        /// Receives the change notifications, and blocks or releases frame writing for each
        /// metachannel's reconstructer manager.
        /// </summary>
        protected ivF1 m_electronic_system;
        protected ivF1PhysicalChannel m_channel;
        /// <summary>
        /// Created once in the constructor. Its order matches the channel's AllRxFocalLaws and the
        /// index passed to each shot.
        /// </summary>
        protected BindingList<ivF1ShotCalibration> m_shots;
        protected bool m_has_calibration_gate = false;
        protected ivF1ScanCalibrationEchoes m_automatic_calibration_echoes;

        protected ivFPA128M m_fpa128;
        #endregion

        #region Constructors
        /// <summary>
        /// Reads the three metachannels from the receive setting before the null check, so channel
        /// must already carry an ivSettingFPA128M. Shots are then created in focal-law order with a
        /// running index, the echo store is sized to match, and every shot is refreshed once.
        /// </summary>
        public ivF1ScanCalibration(ivF1 electronicalSystem, ivF1PhysicalChannel channel)
        {
            m_metachannel_at = (channel.SettingRX as ivSettingFPA128M).MetachannelAT;
            m_metachannel_rf = (channel.SettingRX as ivSettingFPA128M).MetachannelFW;
            m_metachannel_raw = (channel.SettingRX as ivSettingFPA128M).MetachannelRAW;

            if (electronicalSystem == null) throw new ArgumentNullException("electronicalSystem");

            m_electronic_system = electronicalSystem;
            m_channel = channel;

            m_shots = new BindingList<ivF1ShotCalibration>();
            
            int i = 0;
            foreach (ivF1FocalLaw focalLaw in m_channel.AllRxFocalLaws)
            {
                m_shots.Add(new ivF1ShotCalibration(m_electronic_system, m_channel, focalLaw, i));
                i++;
            }
            // Must follow the loop, because the echo arrays are sized from the final shot count.
            m_automatic_calibration_echoes = new ivF1ScanCalibrationEchoes(m_shots.Count);
            RefreshShots();
        }

        /// <summary>
        /// Looks up the physical channel by index and delegates to the main constructor. The index
        /// must name an ivF1PhysicalChannel, or the cast yields null.
        /// </summary>
        public ivF1ScanCalibration(ivF1 electronicalSystem, int activeChannelIndex, ivFPA128M fpa128, int firstElement)
            : this(electronicalSystem, electronicalSystem.PhysicalChannels[activeChannelIndex] as ivF1PhysicalChannel)
        {
        }

        /// <summary>
        /// Same lookup and delegation as the overload above.
        /// </summary>
        public ivF1ScanCalibration(ivF1 electronicalSystem, int activeChannelIndex)
            : this(electronicalSystem, electronicalSystem.PhysicalChannels[activeChannelIndex] as ivF1PhysicalChannel)
        {
        }
        #endregion

        #region Public methods
        /// <summary>
        /// True only when every shot passes its own check. An empty scan counts as valid.
        /// </summary>
        public bool IsDynamicEchoDetectionValid()
        {
            foreach (ivF1ShotCalibration shotCalib in Shots)
            {
                if (!shotCalib.IsDynamicEchoDetectionValid()) return false;
            }
            return true;
        }
        #endregion

        #region Public members
        /// <summary>
        /// Update FPA setup when some global parameters have been changed
        /// </summary>
        public void UpdateSetup()
        {
            // The active physical channel is told its waveform changed for the active shot first.
            // Then the reconstructer of the RF metachannel's project, when one exists, rebuilds
            // its setup.
            m_electronic_system.OnActivePhysicalChannelPropertiesChanged(this.m_channel, ivKernel.ivPhysicalChannel.Changes.WaveForm, m_channel.ActiveShot);
            if (m_metachannel_rf.Project.ReconstructerManager != null)
                m_metachannel_rf.Project.ReconstructerManager.UpdateSetup();
        }

        /// <summary>
        /// Determines if frame values are written when changed. A channel whose AT or RAW A-scan is
        /// off outside calibration mode has no metachannel for it, and that one is skipped.
        /// </summary>
        public void EnableWriteFrames(bool enable)
        {
            // Enabling first registers each metachannel with its project's reconstructer manager
            // and only then releases writing; disabling only blocks. The RF metachannel is used
            // without a null test, so it must exist.
            if (enable)
            {
                if (m_metachannel_at != null) m_metachannel_at.Project.ReconstructerManager.SetMetaChannel(m_metachannel_at);
                m_metachannel_rf.Project.ReconstructerManager.SetMetaChannel(m_metachannel_rf);
                if (m_metachannel_raw != null) m_metachannel_raw.Project.ReconstructerManager.SetMetaChannel(m_metachannel_raw);
    
                if (m_metachannel_at != null) m_electronic_system.ReleaseWriteFrames(m_metachannel_at.Project.ReconstructerManager);
                m_electronic_system.ReleaseWriteFrames(m_metachannel_rf.Project.ReconstructerManager);
                if (m_metachannel_raw != null) m_electronic_system.ReleaseWriteFrames(m_metachannel_raw.Project.ReconstructerManager);
            }
            else
            {
                if (m_metachannel_at != null) m_electronic_system.BlockWriteFrames(m_metachannel_at.Project.ReconstructerManager);
                m_electronic_system.BlockWriteFrames(m_metachannel_rf.Project.ReconstructerManager);
                if (m_metachannel_raw != null) m_electronic_system.BlockWriteFrames(m_metachannel_raw.Project.ReconstructerManager);
            }

        }

        /// <summary>
        /// Saves the echo stored in the accumulated echo for every shot.
        /// This method is used for debug purposes and will be deleted at the end of the
        /// debug phase.
        /// </summary>
        [Obsolete("This is a debug method and will be deleted when finising debug proccess")]
        public void SaveAccumulatedEchoes()
        {
            // Save accumulated echoes
            List<mutEcho> accumulated_echoes = new List<mutEcho>();
            // Collects each shot's AccumulatedEcho in shot order, then XML-serializes the list to
            // a fixed file, replacing its contents.
            int i;
            for (i = 0; i < Shots.Count; i++)
            {
                accumulated_echoes.Add(Shots[i].AccumulatedEcho);
            }
            XmlSerializer serializer = new XmlSerializer(typeof(List<mutEcho>));
            using (StreamWriter write_stream =
                new StreamWriter(@"c:\temp\echoes.txt"))
            {
                serializer.Serialize(write_stream, accumulated_echoes);
            }
        }

        public void CommitShotChanges()
        {
            // Only forwards to the shots; no event is raised.
            foreach (ivF1ShotCalibration shotCalibration in m_shots) shotCalibration.CommitChanges();
        }

        public void DiscardShotChanges()
        {
            foreach (ivF1ShotCalibration shotCalibration in m_shots)
            {
                // Each shot discards with notifications off. A single OnCalibrationChanged after
                // the loop then covers the whole scan.
                shotCalibration.NotifyChanges = false;
                shotCalibration.DiscardChanges();
                shotCalibration.NotifyChanges = true;
            }
            if (OnCalibrationChanged != null) OnCalibrationChanged(this);
        }

        public void RefreshShots()
        {
            foreach(ivF1ShotCalibration shotCalibration in m_shots) shotCalibration.Refresh();
        }

        /// <summary>
        /// Lowers every shot's DelayCorrection by the smallest total delay, keeping the differences
        /// between shots. For example, totals of 1200 and 5000 give an adjustment of -1200 for
        /// every shot. All shots are then marked uncalibrated, and the method returns true whenever
        /// it completes.
        /// </summary>
        public bool MinimizeWedgeDelay()
        {
            try
            {
                // Frame writing stays blocked until the finally block releases it, even when a
                // shot throws part-way.
                this.EnableWriteFrames(false);
                uint[] delayRange = GetTotalDelayRange();
                int adjustment = -((int)delayRange[0]);

                foreach (ivF1ShotCalibration shot in Shots)
                {
                    shot.NotifyChanges = false;
                    shot.DelayCorrection += adjustment;
                    // Each shot is reprogrammed, and its calibrated origin recomputed, right after
                    // its own delay changes.
                    shot.ProgramPostTrigger();
                    shot.UpdateCalSoundPathOrigin();
                    shot.NotifyChanges = true;
                }
                // Shifting delays clears every shot's Calibrated flag, so a later calibration is
                // needed.
                SetCalibrated(false);

                if (OnCalibrationChanged != null) OnCalibrationChanged(this);
                return true;
            }
            finally
            {
                this.EnableWriteFrames(true);
            }
        }
        
        /// <summary>
        /// value is the requested change in total delay and is rewritten to the change actually
        /// applied. It is clamped so the smallest total stays at or above 0 and the largest at or
        /// below 16000000, then clamped again on base delays. For example, totals 200 to 15999900
        /// with +500 give value 100 and a false result.
        /// </summary>
        public bool IncreaseBaseDelay(ref int value)
        {
            try
            {
                this.EnableWriteFrames(false);
                bool increased = true;
                uint[] delayRange = GetTotalDelayRange();

                // uint plus int is evaluated as long, so this test can see a negative sum.
                if (delayRange[0] + value < 0)
                {
                    value = -((int)delayRange[0]);
                    increased = false;
                }
                else if (delayRange[1] + value > 16000000)
                {
                    value = 16000000 - ((int)delayRange[1]);
                    increased = false;
                }

                // The second clamp keeps the smallest base delay at or above zero, because
                // BaseDelay is unsigned and the cast below would wrap.
                uint[] baseDelayRange = GetBaseDelayRange();

                if (baseDelayRange[0] + value < 0)
                {
                    value = -((int)baseDelayRange[0]);
                    increased = false;
                }

                foreach (ivF1ShotCalibration shot in Shots)
                {
                    shot.NotifyChanges = false;
                    shot.BaseDelay = (uint)(shot.BaseDelay + value);
                    shot.ProgramPostTrigger();
                    shot.UpdateCalSoundPathOrigin();
                    shot.NotifyChanges = true;
                }

                SetCalibrated(false);

                if (OnCalibrationChanged != null) OnCalibrationChanged(this);
                return increased;
            }
            finally
            {
                this.EnableWriteFrames(true);
            }
        }

        /// <summary>
        /// Same total-delay clamp as IncreaseBaseDelay, without the base-delay check, since
        /// DelayCorrection is signed. value returns the change applied.
        /// </summary>
        public bool IncreaseDelayCorrection(ref int value)
        {
            try
            {
                this.EnableWriteFrames(false);
                bool increased = true;
                uint[] delayRange = GetTotalDelayRange();

                if (delayRange[0] + value < 0)
                {
                    value = -((int)delayRange[0]);
                    increased = false;
                }
                else if (delayRange[1] + value > 16000000)
                {
                    value = 16000000 - ((int)delayRange[1]);
                    increased = false;
                }

                foreach (ivF1ShotCalibration shot in Shots)
                {
                    shot.NotifyChanges = false;
                    shot.DelayCorrection += value;
                    shot.ProgramPostTrigger();
                    shot.UpdateCalSoundPathOrigin();
                    shot.NotifyChanges = true;
                }

                SetCalibrated(false);

                if (OnCalibrationChanged != null) OnCalibrationChanged(this);
                return increased;
            }
            finally
            {
                this.EnableWriteFrames(true);
            }
        }

        /// <summary>
        /// Presets rather than offsets: every base delay becomes 0, subject to the clamp in
        /// PresetBaseDelay.
        /// </summary>
        public bool ResetBaseDelay()
        {
            uint value = 0;
            return PresetBaseDelay(ref value);
        }

        /// <summary>
        /// Gives every shot the same base delay, clamped so that base plus each shot's
        /// DelayCorrection stays within 0 to 16000000. For example, corrections -500 to 200 with
        /// value 300 give value 500 and false. value returns what was applied.
        /// </summary>
        public bool PresetBaseDelay(ref uint value)
        {
            try
            {
                this.EnableWriteFrames(false);
                bool result = true;
                // Uses the correction range rather than the total range, because every shot will
                // share the new base delay.
                int[] delayCorrectionRange = GetDelayCorrectionRange();

                if (delayCorrectionRange[0] + value < 0)
                {
                    value = (uint)(-delayCorrectionRange[0]);
                    result = false;
                }
                else if (delayCorrectionRange[1] + value > 16000000)
                {
                    value = (uint)(16000000 - delayCorrectionRange[1]);
                    result = false;
                }

                foreach (ivF1ShotCalibration shot in Shots)
                {
                    shot.NotifyChanges = false;
                    shot.BaseDelay = value;
                    shot.ProgramPostTrigger();
                    shot.UpdateCalSoundPathOrigin();
                    shot.NotifyChanges = true;
                }
                SetCalibrated(false);

                if (OnCalibrationChanged != null) OnCalibrationChanged(this);
                
                return result;
            }
            finally
            {
                this.EnableWriteFrames(true);
            }
        }

        /// <summary>
        /// Every DelayCorrection becomes 0, subject to the clamp in PresetDelayCorrection.
        /// </summary>
        public bool ResetDelayCorrection()
        {
            int value = 0;
            return PresetDelayCorrection(ref value);
        }

        /// <summary>
        /// Gives every shot the same DelayCorrection, clamped against the base-delay range so every
        /// total stays within 0 to 16000000. For example, base delays 100 to 15999800 with value
        /// 500 give value 200 and false.
        /// </summary>
        public bool PresetDelayCorrection(ref int value)
        {
            try
            {
                this.EnableWriteFrames(false);
                uint[] baseDelayRange = GetBaseDelayRange();
                bool result = true;
                if (baseDelayRange[0] + value < 0)
                {
                    value = -((int)baseDelayRange[0]);
                    result = false;
                }
                else if (baseDelayRange[1] + value > 16000000)
                {
                    value = 16000000 - ((int)baseDelayRange[1]);
                    result = false;
                }
                foreach (ivF1ShotCalibration shot in Shots)
                {
                    shot.NotifyChanges = false;
                    shot.DelayCorrection = value;
                    shot.ProgramPostTrigger();
                    shot.UpdateCalSoundPathOrigin();
                    shot.NotifyChanges = true;
                }
                SetCalibrated(false);

                if (OnCalibrationChanged != null) OnCalibrationChanged(this);
                 return result;
            }
            finally
            {
                this.EnableWriteFrames(true);
            }
        }

        /// <summary>
        /// Increases the gain correction from a value
        /// </summary>
        /// <param name="value">Increase</param>
        /// <returns>If for all the focal law the gain correction change accepted the increment.</returns>
        public bool IncreaseGainCorrection(ref double value)
        {
            try
            {
                this.EnableWriteFrames(false);
                bool increased = true;
                // The range ends are truncated to int before the tests, while the lower clamp uses
                // the exact minimum. For example, gains 3.5 to 38.7 with +5 test 38 + 5 > 40 and
                // give value 2. Gains from 1.5 with -3 give value -1.5. Gain edits leave the
                // Calibrated flags unchanged.
                double[] gainCorrectionRange = GetCorrectionGainRange();

                if ((int)gainCorrectionRange[0] + value < 0)
                {
                    value = -gainCorrectionRange[0];
                    increased = false;
                }
                else if ((int)gainCorrectionRange[1] + value > 40)
                {
                    value = 40 - ((int)gainCorrectionRange[1]);
                    increased = false;
                }

                foreach (ivF1ShotCalibration shot in Shots)
                {
                    shot.NotifyChanges = false;
                    shot.GainCorrection += value;
                    // Only the gain is reprogrammed; delays and origins are untouched.
                    shot.ProgramGainCorrection();
                    shot.NotifyChanges = true;
                }

                if (OnCalibrationChanged != null) OnCalibrationChanged(this);
                return increased;
            }
            finally
            {
                this.EnableWriteFrames(true);
            }
        }

        /// <summary>
        /// Sets every shot's gain correction to 0 through PresetGainCorrection.
        /// </summary>
        public bool ResetGainCorrection()
        {
            double value = 0;
            return this.PresetGainCorrection(ref value);
        }

        public bool PresetGainCorrection(ref double value)
        {
            try
            {
                bool result = true;
                this.EnableWriteFrames(false);

                // Values above 40 are lowered to 40 and reported through value and a false result.
                if (value > 40)
                {
                    value = 40; result = false;
                }

                foreach (ivF1ShotCalibration shot in Shots)
                {
                    shot.NotifyChanges = false;
                    shot.GainCorrection = value;
                    shot.ProgramGainCorrection();
                    shot.NotifyChanges = true;
                }

                if (OnCalibrationChanged != null) OnCalibrationChanged(this);

                return result;
            }
            finally
            {
                this.EnableWriteFrames(true);
            }
        }


        /// <summary>
        /// Gives every other shot the reference shot's DelayCorrection. When the predicted lowest
        /// total is negative, all corrections rise by its magnitude and every origin moves forward
        /// by the same time, converted with the reference shot. For example, other base delays 300
        /// and 800 with reference correction -500 give a minimum of -200, so every shot ends at
        /// -300.
        /// </summary>
        public bool AbsoluteExtrapolation(int referenceShotIndex)
        {
            bool result = true;
            ivF1ShotCalibration referenceShot = GetShotByIndex(referenceShotIndex);
            int minTotalDelay;
            int maxTotalDelay;

            CheckAbsoluteExtrapolation(referenceShotIndex, out minTotalDelay, out maxTotalDelay);

            int adjustment = 0;
            double adjustment_path = 0;
            bool must_adjust = false;
            if (minTotalDelay < 0)
            {
                must_adjust = true;
                adjustment = -minTotalDelay;
                adjustment_path = referenceShot.ConvertNsToSoundPathUnit(-minTotalDelay);
            }

            ivF1ShotCalibration shot;
            // Read before the loop, because the reference shot's own correction changes inside it.
            int correction = referenceShot.DelayCorrection;

            for (int i = 0; i < Shots.Count; i++)
            {
                shot = Shots[i];
                shot.NotifyChanges = false;
                if (must_adjust) //Adjust soundpathorigin, to compensate negative values
                    shot.SoundPathOrigin += adjustment_path;
                if (i == referenceShotIndex)
                    shot.DelayCorrection += adjustment;
                else
                {
                    shot.DelayCorrection = correction + adjustment;
                }

                shot.ProgramPostTrigger();
                shot.UpdateCalSoundPathOrigin();
                // Extrapolation marks every shot calibrated, unlike the manual delay edits.
                shot.Calibrated = true;
                shot.NotifyChanges = true;
            }
            // Runs after all corrections are final, so each shot adapts to its finished delays.
            AdaptRaw();
            if (OnCalibrationChanged != null) OnCalibrationChanged(this);
            return result;
        }

        /// <summary>
        /// Scales the reference correction by the ratio of orientations: round(refZ / destZ ×
        /// refCorrection). For example, refZ 0.5, destZ 1.0 and 1000 ns give 500 ns. Negative
        /// predicted totals get the same shift and origin move as in AbsoluteExtrapolation. This
        /// method returns true whenever it completes.
        /// </summary>
        public bool ProportionalExtrapolation(int referenceShotIndex)
        {
            ivF1ShotCalibration referenceShot = GetShotByIndex(referenceShotIndex);
            int minTotalDelay;
            int maxTotalDelay;

            CheckProportionalExtrapolation(referenceShotIndex, out minTotalDelay, out maxTotalDelay);

            int adjustment = 0;
            double adjustment_path = 0;
            bool must_adjust = false;
            if (minTotalDelay < 0)
            {
                must_adjust = true;
                adjustment = -minTotalDelay;
                adjustment_path = referenceShot.ConvertNsToSoundPathUnit(-minTotalDelay);
            }

            ivF1ShotCalibration shot;
            int correction = referenceShot.DelayCorrection;

            for (int i = 0; i < Shots.Count; i++)
            {
                shot = Shots[i];
                shot.NotifyChanges = false;
                if (must_adjust) //Adjust soundpathorigin, to compensate negative values
                    shot.SoundPathOrigin += adjustment_path;
                if (i == referenceShotIndex)
                    shot.DelayCorrection += adjustment;
                else
                {
                    //Calculate and adjust value to soundpathorigin negative values. It is always possible
                    //to adjust, because its checked before.
                    shot.DelayCorrection = adjustment + ExtrapolateProportionalValue(referenceShot, correction, shot);
                }

                shot.ProgramPostTrigger();
                shot.UpdateCalSoundPathOrigin();
                shot.Calibrated = true;
                shot.NotifyChanges = true;
            }

            AdaptRaw();

            if (OnCalibrationChanged != null) OnCalibrationChanged(this);
            return true;
        }

        /// <summary>
        /// Blends a fixed part and a base-delay-scaled part of the reference correction: c × p/100
        /// + ratio × c × (100 − p)/100, with ratio from BaseDelayRatio. For example, c 1000, p 40
        /// and ratio 1.5 give 400 + 900 = 1300. p = 100 copies the reference as
        /// AbsoluteExtrapolation does. An int argument binds to the nanosecond overload instead.
        /// </summary>
        public bool MixedExtrapolation(int referenceShotIndex, double absolutePercentage)
        {
            try
            {
                this.EnableWriteFrames(false);
                bool result = true;
                ivF1ShotCalibration referenceShot = GetShotByIndex(referenceShotIndex);

                // Checked after frame writing is blocked. The finally block still releases writing
                // when this throws.
                if (absolutePercentage < 0 || absolutePercentage > 100)
                    throw new ArgumentOutOfRangeException("abolutePercentage");

                int minTotalDelay;
                int maxTotalDelay;

                CheckMixedExtrapolation(referenceShotIndex, absolutePercentage, out minTotalDelay, out maxTotalDelay);

                int adjustment = 0;
                double adjustment_path = 0;
                bool must_adjust = false;
                if (minTotalDelay < 0)
                {
                    must_adjust = true;
                    adjustment = -minTotalDelay;
                    adjustment_path = referenceShot.ConvertNsToSoundPathUnit(-minTotalDelay);
                }

                ivF1ShotCalibration shot;
                int correction = referenceShot.DelayCorrection;

                for (int i = 0; i < Shots.Count; i++)
                {
                    shot = Shots[i];
                    shot.NotifyChanges = false;
                    if (must_adjust) //Adjust soundpathorigin, to compensate negative values
                        shot.SoundPathOrigin += adjustment_path;
                    if (i == referenceShotIndex)
                        shot.DelayCorrection += adjustment;
                    else
                    {
                        shot.DelayCorrection = Convert.ToInt32(Math.Round(absolutePercentage * correction / 100 + BaseDelayRatio(shot, referenceShot) * ((100 - absolutePercentage) * correction / 100))) + adjustment;
                    }

                    shot.ProgramPostTrigger();
                    shot.UpdateCalSoundPathOrigin();
                    shot.Calibrated = true;
                    shot.NotifyChanges = true;
                }

                AdaptRaw();

                if (OnCalibrationChanged != null) OnCalibrationChanged(this);
                return result;
            }
            finally
            {
                this.EnableWriteFrames(true);
            }
        }

        /// <summary>
        /// Same blend with a fixed time t in ns instead of a percentage: t + ratio × (c − t). For
        /// example, t 400, c 1000 and ratio 1.5 give 1300. t must lie between 0 and the reference
        /// correction, so a negative reference correction always throws.
        /// </summary>
        public bool MixedExtrapolation(int referenceShotIndex, int aboluteTimeNs)
        {
            bool result = true;
            ivF1ShotCalibration referenceShot = GetShotByIndex(referenceShotIndex);

            if (aboluteTimeNs < 0 || referenceShot.DelayCorrection < aboluteTimeNs)
                throw new ArgumentOutOfRangeException("abolutePercentage");

            int minTotalDelay;
            int maxTotalDelay;

            CheckMixedExtrapolation(referenceShotIndex, aboluteTimeNs, out minTotalDelay, out maxTotalDelay);

            int adjustment = 0;
            double adjustment_path = 0;
            bool must_adjust = false;
            if (minTotalDelay < 0)
            {
                must_adjust = true;
                adjustment = -minTotalDelay;
                adjustment_path = referenceShot.ConvertNsToSoundPathUnit(-minTotalDelay);
            }

            ivF1ShotCalibration shot;
            int correction = referenceShot.DelayCorrection;
            
            for (int i = 0; i < Shots.Count; i++)
            {
                shot = Shots[i];
                shot.NotifyChanges = false;
                if (must_adjust) //Adjust soundpathorigin, to compensate negative values
                    shot.SoundPathOrigin += adjustment_path;
                if (i == referenceShotIndex)
                    shot.DelayCorrection += adjustment;
                else
                {
                    shot.DelayCorrection = Convert.ToInt32(Math.Round(aboluteTimeNs + BaseDelayRatio(shot, referenceShot) * (correction - aboluteTimeNs))) + adjustment;
                }

                shot.ProgramPostTrigger();
                shot.UpdateCalSoundPathOrigin();
                shot.Calibrated = true;
                shot.NotifyChanges = true;
            }

            AdaptRaw();

            if (OnCalibrationChanged != null) OnCalibrationChanged(this);
            return result;
        }

        /// <summary>
        /// Calibrates one shot from a single echo at a known distance through the shot's
        /// CalibrateOneEcho. A pending AdaptToInterfaceGate request is served first by
        /// recalibrating the shot at its current origin. On success, the FW and RAW first cursors
        /// take distance_1. When the shot reports that the others must follow, they adapt to its
        /// speed and origin, and the scan velocity becomes material_speed / 1000, for example 5900
        /// to 5.9.
        /// </summary>
        public bool CalibrateShotOneEcho(int shotIndex, double material_speed, double distance_1, double sample1, double interfacePoint, bool errorIfmustModifyRestOfChannels, out bool mustModifyRestOfChannels, out double newSoundPathOrigin)
        {
            if (m_must_adapt_calibration) AdaptCalibration(shotIndex);
            
            m_shots[shotIndex].NotifyChanges = false;

            // The largest of the other shots' minimum origins. With a single shot it stays at
            // double.MinValue.
            double minSoudPathOrigin = GetMinSoundPathOrigin(material_speed, shotIndex);

            if (interfacePoint < minSoudPathOrigin)
            {
                interfacePoint = minSoudPathOrigin;
            }

            bool result = m_shots[shotIndex].CalibrateOneEcho(material_speed, distance_1, sample1, errorIfmustModifyRestOfChannels, out mustModifyRestOfChannels, out newSoundPathOrigin);
            if (result)
            {
                m_shots[shotIndex].FocalLaw.ChannelFW.SoundPathCursor1 = distance_1;
                m_shots[shotIndex].FocalLaw.ChannelRAW.SoundPathCursor1 = distance_1;
                m_shots[shotIndex].Calibrated = true;
                if (mustModifyRestOfChannels)
                {
                    AdaptCalibration(m_shots[shotIndex], material_speed, newSoundPathOrigin);
                    this.SoundVelocity = material_speed / 1000;
                }
            }
            // With an interface gate, every shot is marked calibrated, whatever result is.
            if (InterfaceGate)
            {
                for (int i = 0; i < Shots.Count; i++)
                {
                    Shots[i].Calibrated = true;
                }
            }
            // Only this shot had notifications off. The single event that follows also covers any
            // adapted shots.
            m_shots[shotIndex].NotifyChanges = true;
            if (OnCalibrationChanged != null) OnCalibrationChanged(this);
            return result;
        }

        /// <summary>
        /// Derives the material speed from two echoes. The shot's CalculateSoundVelocity receives
        /// both sample positions and their spacing, and the result is scaled by 1000 to the
        /// material_speed unit. The shot is then calibrated on the first echo as in
        /// CalibrateShotOneEcho, and both cursor pairs are set on FW and RAW.
        /// </summary>
        public bool CalibrateShotTwoEchoes(int shotIndex, out double material_speed, double distance_1, double distance_2, double sample1, double sample2, bool errorIfmustModifyRestOfChannels, out bool mustModifyRestOfChannels, out double newSoundPathOrigin)
        {
            m_shots[shotIndex].NotifyChanges = false;
            if (m_must_adapt_calibration) AdaptCalibration(shotIndex);

            // distance_2 - distance_1 is the spacing between the echoes, so swapping the two
            // distances changes its sign.
            material_speed = 1000 * Shots[shotIndex].CalculateSoundVelocity(sample1, sample2, distance_2 - distance_1, false);

            double minSoudPathOrigin = GetMinSoundPathOrigin(material_speed, shotIndex);
            
            bool result = Shots[shotIndex].CalibrateOneEcho(material_speed, distance_1, sample1, errorIfmustModifyRestOfChannels, out mustModifyRestOfChannels, out newSoundPathOrigin);
            if (result)
            {
                m_shots[shotIndex].Calibrated = true;
                m_shots[shotIndex].FocalLaw.ChannelFW.SoundPathCursor1 = distance_1;
                m_shots[shotIndex].FocalLaw.ChannelFW.SoundPathCursor2 = distance_2;
                m_shots[shotIndex].FocalLaw.ChannelRAW.SoundPathCursor1 = distance_1;
                m_shots[shotIndex].FocalLaw.ChannelRAW.SoundPathCursor2 = distance_2;
                if (mustModifyRestOfChannels)
                {
                    AdaptCalibration(m_shots[shotIndex], material_speed, newSoundPathOrigin);
                    this.SoundVelocity = material_speed / 1000;
                }
            }
            if (InterfaceGate)
            {
                for (int i = 0; i < Shots.Count; i++)
                {
                    Shots[i].Calibrated = true;
                }
            }
            m_shots[shotIndex].NotifyChanges = true;
            if (OnCalibrationChanged != null) OnCalibrationChanged(this);
            return result;
        }

        /// <summary>
        /// Rewrites every shot's DelayCorrection from the line through the shots listed in
        /// interpolationPoints. The listed end shots keep their own values, so shots handled later
        /// still read unchanged end points. Every shot is marked calibrated, then AdaptRaw runs
        /// once for all.
        /// </summary>
        public void InterpolateScan(List<int> interpolationPoints)
        {
            //NOTIFY CHANGES TO FALSE
            for (int i = 0; i < Shots.Count; i++)
            {
                Shots[i].NotifyChanges = false;
                Shots[i].DelayCorrection = FindInterpolatedValue(interpolationPoints, i);
                Shots[i].ProgramPostTrigger();
                Shots[i].UpdateCalSoundPathOrigin();
                Shots[i].Calibrated = true;
                Shots[i].NotifyChanges = true;
            }
            AdaptRaw();
            if (OnCalibrationChanged != null) OnCalibrationChanged(this);
        }

        /// <summary>
        /// Returns the indices of the lowest and highest OrientationZ, in that order; ties keep the
        /// first index found. When all orientations are equal, both indices are 0, so the first and
        /// last indices, [0, Count-1], are returned instead. Throws on an empty scan.
        /// </summary>
        public List<int> FindInterpolationPoints()
        {
            List<int> resList = new List<int>();
            
            double min = Shots[0].OrientationZ;
            double max = Shots[0].OrientationZ;
            int imin=0, imax=0;

            for (int i = 0; i < Shots.Count; i++)
            {
                if (Shots[i].OrientationZ > max) { max = Shots[i].OrientationZ; imax = i; }
                if (Shots[i].OrientationZ < min) { min = Shots[i].OrientationZ; imin = i; }
            }

            if (imin != imax)
            {
                resList.Add(imin);
                resList.Add(imax);
            }
            else
            {
                resList.Add(0);
                resList.Add(Shots.Count-1);
            }
            
            return resList;
        }

        /// <summary>
        /// Zeroes every origin and clears every Calibrated flag. Delays are left as they are.
        /// </summary>
        public void ResetSoundPathOrigin()
        {
            foreach (ivF1ShotCalibration shot in Shots)
            {
                shot.NotifyChanges = false;
                shot.SoundPathOrigin = 0;
                shot.UpdateCalSoundPathOrigin();
                shot.NotifyChanges = true;
            }
            SetCalibrated(false);
            if (OnCalibrationChanged != null) OnCalibrationChanged(this);
        }

        /// <summary>
        /// Sets the calibration gate depth parameters
        /// </summary>
        public void SetCalibrationGateDepth(
            double startDepth,
            double endDepth,
            double threshold,
            ivF1AutomaticCalibrationGateCriterium criterium)
        {
            // The two apply-to-all flags are saved and turned off while the shots are set one by
            // one, then restored after the loop.
            bool apply_to_all_shots = m_electronic_system.AcquisitionManager.ApplyToAllShots;
            bool apply_to_all_channels = m_electronic_system.AcquisitionManager.ApplyToAllChannels;

            m_electronic_system.AcquisitionManager.ApplyToAllShots = false;
            m_electronic_system.AcquisitionManager.ApplyToAllChannels = false;

            for (int i = 0; i < Shots.Count; i++)
            {
                Shots[i].SetCalibrationGateDepth(
                    startDepth,
                    endDepth,
                    threshold,
                    criterium);
            }
            // Calibration gate
            m_has_calibration_gate = true;

            m_electronic_system.AcquisitionManager.ApplyToAllShots = apply_to_all_shots;
            m_electronic_system.AcquisitionManager.ApplyToAllChannels = apply_to_all_channels;

            if (OnCalibrationGateEnabled != null) OnCalibrationGateEnabled(this, m_has_calibration_gate);
        }

        /// <summary>
        /// Sets the calibration gate distance parameters
        /// </summary>
        public void SetCalibrationGateDistance(
            double startDistance,
            double endDistance,
            double threshold,
            ivF1AutomaticCalibrationGateCriterium criterium)
        {
            // For applying all shots.. and resetting
            bool apply_to_all_shots = m_electronic_system.AcquisitionManager.ApplyToAllShots;
            // Same save, clear and restore of the apply-to-all flags as SetCalibrationGateDepth.
            bool apply_to_all_channels = m_electronic_system.AcquisitionManager.ApplyToAllChannels;

            m_electronic_system.AcquisitionManager.ApplyToAllShots = false;
            m_electronic_system.AcquisitionManager.ApplyToAllChannels = false;

            for (int i = 0; i < Shots.Count; i++)
            {
                Shots[i].SetCalibrationGateDistance(
                    startDistance,
                    endDistance,
                    threshold,
                    criterium);
            }

            // Calibration gate
            m_has_calibration_gate = true;

            // Resettin all shots
            m_electronic_system.AcquisitionManager.ApplyToAllShots = apply_to_all_shots;
            m_electronic_system.AcquisitionManager.ApplyToAllChannels = apply_to_all_channels;

            if (OnCalibrationGateEnabled != null) OnCalibrationGateEnabled(this, m_has_calibration_gate);
        }
        /// <summary>
        /// Clears the gate on every shot and reports false through OnCalibrationGateEnabled.
        /// </summary>
        public void ClearCalibrationGate()
        {
            for (int i = 0; i < Shots.Count; i++)
            {
                Shots[i].ClearCalibrationGate();
            }
            m_has_calibration_gate = false;
            if (OnCalibrationGateEnabled != null) OnCalibrationGateEnabled(this, m_has_calibration_gate);
        }

        /// <summary>
        /// Does nothing until a calibration gate has been set.
        /// </summary>
        public void UpdateCalibrationGateEchoes()
        {
            if (m_has_calibration_gate)
            {
                for (int i = 0; i < Shots.Count; i++)
                {
                    Shots[i].UpdateCalibrationGateEchoes();
                }
            }
        }

        /// <summary>
        /// Like UpdateCalibrationGateEchoes, acts only while a calibration gate is set.
        /// </summary>
        public void EnableDynamicEcho(bool enable)
        {
            if (m_has_calibration_gate)
            {
                for (int i = 0; i < Shots.Count; i++)
                {
                    Shots[i].EnableDynamicEcho(enable);
                }
            }
        }

        /// <summary>
        /// Copies each shot's accumulated and current echo amplitudes into the shared store by shot
        /// index. The arrays were sized at construction, so the shot count must not have grown.
        /// </summary>
        public void RefreshCalibrationEchoes()
        {
            for (int i = 0; i < Shots.Count; i++)
            {
                m_automatic_calibration_echoes.AccumulatedEchos[i] = Shots[i].AccumulatedEcho.Amplitude;
                m_automatic_calibration_echoes.InstantaneousEchos[i] = Shots[i].CurrentEcho.Amplitude;
            }
        }

        /// <returns>
        /// false: The gain correction cannot be adjusted entirely so the biggest one was applied.
        /// </returns>
        public bool ScanGainEqualisation()
        {
            // Raises each shot's gain so every accumulated echo matches the strongest one.
            // Amplitudes go through ConvertToCB, and new gains are kept as integers in tenths of
            // GainCorrection, so the 400 limit matches the 40 used elsewhere. For example,
            // amplitudes 300 and 250 with gain 2.0 on both give 20 and 70, that is 2.0 and 7.0.
            uint max_value = 0;
            uint[] cb_amplitudes = new uint[Shots.Count];
            int i;
            for (i = 0; i < Shots.Count; i++)
            {
                cb_amplitudes[i] = Shots[i].ConvertToCB(Shots[i].AccumulatedEcho.Amplitude);
                if (cb_amplitudes[i] > max_value) max_value = cb_amplitudes[i];
            }

            int min_gain_correction = int.MaxValue;
            bool gain_cerrections_fit = true;
            int out_maxGainCorrection = 0;

            int[] new_gain_correction = new int[Shots.Count];

            for (i = 0; i < Shots.Count; i++)
            {
                // max_value is the maximum, so this uint subtraction cannot go below zero. Each
                // unit of difference adds one tenth to the gain.
                new_gain_correction[i] = Convert.ToInt32(Math.Round(Shots[i].GainCorrection * 10 + (max_value - cb_amplitudes[i])));
                if (new_gain_correction[i] > 400) 
                {
                    gain_cerrections_fit = false;
                    if (new_gain_correction[i] > out_maxGainCorrection)
                        out_maxGainCorrection = new_gain_correction[i];
                }
                if (new_gain_correction[i] < min_gain_correction) min_gain_correction = new_gain_correction[i];
            }

            if (gain_cerrections_fit)
            {
                for (i = 0; i < Shots.Count; i++)
                {
                    Shots[i].NotifyChanges = false;
                    Shots[i].GainCorrection = new_gain_correction[i] / 10.0;
                    Shots[i].ProgramGainCorrection();
                    Shots[i].NotifyChanges = true;
                }

                if (OnCalibrationChanged != null) OnCalibrationChanged(this);
                return true;
            }
            else
            {
                // If max_gain_correction - min_gain_correction < 40 treat all gain correction with the min one 
                if ((out_maxGainCorrection - min_gain_correction) <= 400)
                {
                    // Some gain passed 400 but the spread fits, so every gain is lowered by the
                    // smallest one. For example, 380 and 450 become 0.0 and 7.0.
                    for (i = 0; i < Shots.Count; i++)
                    {
                        Shots[i].NotifyChanges = false;
                        Shots[i].GainCorrection = (new_gain_correction[i] - min_gain_correction) / 10.0;
                        Shots[i].ProgramGainCorrection();
                        Shots[i].NotifyChanges = true;
                    }

                    if (OnCalibrationChanged != null) OnCalibrationChanged(this);
                    return true;
                }

                // The spread exceeds 400. Gains are still offset by the smallest one, and false is
                // returned.
                for (i = 0; i < Shots.Count; i++)
                {
                    Shots[i].NotifyChanges = false;
                    Shots[i].GainCorrection = Math.Max(0, (new_gain_correction[i] - min_gain_correction) / 10.0);
                    Shots[i].ProgramGainCorrection();
                    Shots[i].NotifyChanges = true;
                }
                
                if (OnCalibrationChanged != null) OnCalibrationChanged(this);
                return false;
            }
        }

        public bool ScanTimeCalibration(ivF1DistanceFocalLawCalibrationControl.CalibrationReflector reflector,
                                        double radius,
                                        bool depth,
                                        double d,
                                        double newSoundVelocity)
        {
            // Recalibrates every shot so its accumulated echo falls at distance d, or at d /
            // OrientationZ when depth is set; an SDH reflector subtracts radius from that target.
            // Each new total is the current TotalDelay plus the time between the echo's rescaled
            // path and the target. If the totals leave 0 to 16000000 at both ends, false is
            // returned; otherwise all shots shift together as needed.
            double m_d_translated;

            int[] newTotalDelays = new int[Shots.Count];
            int maxValue = int.MinValue;
            int minValue = int.MaxValue;
            double soundPathStart;

            double old_soundvelocity = this.SoundVelocity;
            // Set before the loop. The old value is kept to rescale the echo times and to be
            // restored on failure.
            this.SoundVelocity = newSoundVelocity;

            for (int i = 0; i < Shots.Count; i++)
            {
                // The echo time is multiplied by new over old velocity, so it matches the velocity
                // just applied.
                soundPathStart = Shots[i].ConvertMMToSoundPathUnit(Shots[i].SoundPathOrigin) + ((double)Shots[i].AccumulatedEcho.Time*(double)newSoundVelocity/(double)old_soundvelocity); //NS - Time from emision to recepcion

                newTotalDelays[i] = (int)Shots[i].TotalDelay;

                m_d_translated = Shots[i].ConvertSoundPathUnitToMM((depth) ? (d / Shots[i].OrientationZ) : d);

                if (reflector == ivF1DistanceFocalLawCalibrationControl.CalibrationReflector.SDH) m_d_translated -= radius;

                newTotalDelays[i] += Shots[i].ConvertSoundPathUnitToNs(soundPathStart - m_d_translated);

                if (newTotalDelays[i] > maxValue) maxValue = newTotalDelays[i];
                if (newTotalDelays[i] < minValue) minValue = newTotalDelays[i];
            }

            // A common shift cannot fix both ends at once, so only the velocity is restored and
            // nothing else changes.
            if (maxValue > 16000000 && minValue < 0)
            {
                this.SoundVelocity = old_soundvelocity;
                return false;
            }

            if (maxValue > 16000000) //UPDATE - subtract maxvalue-16000000 to all
            {
                for (int i = 0; i < Shots.Count; i++)
                {
                    m_shots[i].NotifyChanges = false;

                    // Every total is lowered by the overflow amount, and the origin is moved back
                    // by the same time so the calibrated distances stay consistent.
                    newTotalDelays[i] = (newTotalDelays[i] - ((maxValue - 16000000)));
                    Shots[i].DelayCorrection = newTotalDelays[i] - (int)Shots[i].BaseDelay;
                    Shots[i].SoundPathOrigin -= Shots[i].ConvertNsToSoundPathUnit(maxValue - 16000000);
                    Shots[i].ProgramPostTrigger();
                    Shots[i].UpdateCalSoundPathOrigin();
                    Shots[i].Calibrated = true;
                    m_shots[i].NotifyChanges = true;
                }
                AdaptRaw();
                if (OnCalibrationChanged != null) OnCalibrationChanged(this);
                return true;
            }

            if (minValue < 0) //UPDATE - add -minvalue to all
            {
                // For example, totals of -300 and 5000 become 0 and 5300, and every origin moves
                // forward by 300 ns of path.
                for (int i = 0; i < Shots.Count; i++)
                {
                    m_shots[i].NotifyChanges = false;

                    newTotalDelays[i] += (-minValue);
                    Shots[i].DelayCorrection = newTotalDelays[i] - (int)Shots[i].BaseDelay;
                    Shots[i].SoundPathOrigin += Shots[i].ConvertNsToSoundPathUnit((-minValue));
                    Shots[i].ProgramPostTrigger();
                    Shots[i].UpdateCalSoundPathOrigin();
                    Shots[i].Calibrated = true;
                    m_shots[i].NotifyChanges = true;
                }
                AdaptRaw();
                if (OnCalibrationChanged != null) OnCalibrationChanged(this);
                return true;
            }

            // All totals fit. Each DelayCorrection is the new total minus the shot's BaseDelay,
            // and origins are left unchanged.
            for (int i = 0; i < Shots.Count; i++) //UPDATE
            {
                m_shots[i].NotifyChanges = false;
                Shots[i].DelayCorrection = newTotalDelays[i] - (int)Shots[i].BaseDelay;
                Shots[i].ProgramPostTrigger();
                Shots[i].UpdateCalSoundPathOrigin();
                Shots[i].Calibrated = true;
                m_shots[i].NotifyChanges = true;
            }

            AdaptRaw();

            if (OnCalibrationChanged != null) OnCalibrationChanged(this);
            return true;
        }

        /// <summary>
        /// Copies calibration parameters from a current calibration.
        /// </summary>
        public bool CopyDataFromScanCalibrationFile(ivF1ScanCalibrationFile calibrationFile,
            ivF1ScanCalibrationFile.ivF1ScanCalibrationFileOptions dataToBeCopied)
        {
            // Copies shot by shot up to the smaller of the two shot counts, with dataToBeCopied
            // choosing the fields. Any exception, including the null check's, is caught and
            // reported as false.
            try
            {
                if (calibrationFile == null) throw new ArgumentNullException("calibrationFile");

                for (int i = 0; i < calibrationFile.Shots.Count; i++)
                {
                    if (i >= this.Shots.Count) return true;

                    this.Shots[i].CopyDataFromShotCalibrationFile(calibrationFile.Shots[i], dataToBeCopied);
                }

                if (OnCalibrationChanged != null) OnCalibrationChanged(this);
            }
            catch
            {
                return false;
            }
            return true;
        }
        
        

        public ivF1ShotCalibration GetSelectedShot()
        {
          // The channel's ActiveShot is used directly as an index into Shots, so it must be a
          // valid shot index.
          return Shots[this.Channel.ActiveShot];
        }

        public void ForceInterfaceTo(ref double interfacePoint)
        {
            // Moves the interface to interfacePoint by shifting every DelayCorrection and origin
            // by the same time, using the first part's longitudinal velocity. The point is first
            // moved into the origin's frame by adding the path covered before the A-scan start.
            // The shift is clamped so every BaseDelay + DelayCorrection stays within 0 to
            // 16000000. No event is raised, and NotifyChanges is not touched.
            double material_speed = ((mutProject)Shots[0].FocalLaw.ProjectFW).Piece.Parts(0).LongitudinalWaveVelocity;

            int delayInt = Convert.ToInt32(Math.Round((double)Shots[0].FocalLaw.FocalLaw.AcqASCAN.Start * 10000.0 / (double)Shots[0].ChannelFW.DigitalizationFrequency));
            double delayPath = material_speed * (double)Shots[0].FocalLaw.FocalLaw.AcqASCAN.Start / ((double)Shots[0].ChannelFW.DigitalizationFrequency * 1e6);

            interfacePoint = interfacePoint + delayPath;

            int minDealay = int.MaxValue;
            int maxDelay = int.MinValue;

            int val;

            foreach (ivF1ShotCalibration shot in Shots)
            {
                val = (int)shot.BaseDelay + shot.DelayCorrection;
                if (val < minDealay) minDealay = val;
                if (val > maxDelay) maxDelay = val;
            }

            // Times are rounded to whole ns as 1e9 × path / speed. For example, origin 0 and point
            // 0.0059 at speed 5900 give an adjustment of 1000 ns.
            int orig_int = Convert.ToInt32(Math.Round(1e9 * (Shots[0].SoundPathOrigin / material_speed)));
            int interface_int = Convert.ToInt32(Math.Round(1e9 * (interfacePoint / material_speed)));
            int adjustment = interface_int - orig_int;

            //Overflow treatment:
            if (minDealay + adjustment < 0) //overflow negative value
            {
                // The lower clamp runs first, then the upper one; when both apply, the upper one
                // wins.
                adjustment = -minDealay;
            }
            if (maxDelay + adjustment > 16000000) //overflow msx value
            {
                adjustment = 16000000 - maxDelay;
            }

            interface_int = orig_int + adjustment;

            // Recomputed from the clamped time, so the caller gets back the position actually
            // reached, in its own frame.
            interfacePoint = delayPath + material_speed * ((double)interface_int / 1e9);

            for (int i = 0; i < Shots.Count; i++)
            {
                Shots[i].DelayCorrection += adjustment;
                // Converts the same ns adjustment back to path, keeping origin and delay in step.
                Shots[i].SoundPathOrigin += material_speed * (double)adjustment / 1e9;
                Shots[i].ProgramPostTrigger();
                Shots[i].UpdateCalSoundPathOrigin();
            }

            interfacePoint = interfacePoint - delayPath;
        }

        /// <summary>
        /// Unifies the sound velocity between all shots of the channel's scan
        /// </summary>
        public void UnifySoundVelocity()
        {
            // Acts only when shots disagree by more than 0.01. It then copies the first shot's
            // velocity to all shots, rebuilds the FW reconstructer setup if present, and notifies
            // the system with shot -1.
            if (MustUnifySoundVelocity())
            {
                SoundVelocity = Shots[0].SoundVelocity;
                if (((ivSettingFPA128M)Channel.SettingRX).MetachannelFW != null)
                    ((ivSettingFPA128M)Channel.SettingRX).MetachannelFW.Project.ReconstructerManager.UpdateSetup();
                m_electronic_system.OnActivePhysicalChannelPropertiesChanged(this.Channel, ivPhysicalChannel.Changes.WaveForm, -1);
            }
        }

        /// <summary>
        /// False for an empty scan. Otherwise each velocity is compared with the first through
        /// EqualsEpsilon with a 0.01 tolerance.
        /// </summary>
        private bool MustUnifySoundVelocity()
        {
            if (Shots.Count == 0) return false;
            double referenceValue = Shots[0].SoundVelocity;

            foreach (ivF1ShotCalibration shot in Shots)
            {
                if (!referenceValue.EqualsEpsilon(shot.SoundVelocity, 0.01))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only raises a flag. The next one- or two-echo calibration recalibrates its shot before
        /// doing its own work.
        /// </summary>
        public void AdaptToInterfaceGate()
        {
            m_must_adapt_calibration = true;
        }
        
        /// <summary>
        /// Forwards to each shot. Callers run it after extrapolation, interpolation and time
        /// calibration, once all corrections are final.
        /// </summary>
        public void AdaptRaw()
        {
            for (int i = 0; i < Shots.Count; i++)
            {
                Shots[i].AdaptRaw();
            }
        }

        /// <summary>
        /// Sets a calibration technique to all shots
        /// </summary>
        public void SetCalibrationTechnique(ivFPACalibrationChannel calibrationchannel, ivACQChannel.CALIBRATION_TECHNIQUE technique)
        {
            // FW and RAW set only their own channel. IG sets the interface-gate technique on the
            // FW, AT and RAW channels that exist, casting each InterfaceGate to ivF1InterfaceGate.
            // Any other value sets the channel technique on all three, and missing channels are
            // skipped.
            foreach (ivF1ShotCalibration shot in Shots)
            {
            switch (calibrationchannel)
                {
                    case ivFPACalibrationChannel.RAW:
                            if (shot.FocalLaw.ChannelRAW != null) shot.FocalLaw.ChannelRAW.CalibrationTechnique = technique;
                            break;
                    case ivFPACalibrationChannel.IG:
                            if (shot.FocalLaw.ChannelFW != null) ((ivF1InterfaceGate)shot.FocalLaw.ChannelFW.InterfaceGate).CalibrationTechnique = technique;
                            if (shot.FocalLaw.ChannelAT != null) ((ivF1InterfaceGate)shot.FocalLaw.ChannelAT.InterfaceGate).CalibrationTechnique = technique;
                            if (shot.FocalLaw.ChannelRAW != null) ((ivF1InterfaceGate)shot.FocalLaw.ChannelRAW.InterfaceGate).CalibrationTechnique = technique;
                            break;
                    case ivFPACalibrationChannel.FW:
                            if (shot.FocalLaw.ChannelFW != null) shot.FocalLaw.ChannelFW.CalibrationTechnique = technique;
                            break;
                    default:
                            if (shot.FocalLaw.ChannelFW != null) shot.FocalLaw.ChannelFW.CalibrationTechnique = technique;
                            if (shot.FocalLaw.ChannelAT != null) shot.FocalLaw.ChannelAT.CalibrationTechnique = technique;
                            if (shot.FocalLaw.ChannelRAW != null) shot.FocalLaw.ChannelRAW.CalibrationTechnique = technique;
                            break;
                    }
                }
        }

        /// <summary>
        /// The manual delay and origin edits call this with false. The calibration methods set the
        /// flags shot by shot instead.
        /// </summary>
        public void SetCalibrated(bool calibrated)
        {
            foreach (ivF1ShotCalibration shot in Shots)
            {
                shot.Calibrated = calibrated;
            }
        }

        #endregion

        #region Protected members
        /// <summary>
        /// Set by AdaptToInterfaceGate. AdaptCalibration(int) clears it before recalibrating, which
        /// stops the nested CalibrateShotOneEcho from adapting again.
        /// </summary>
        private bool m_must_adapt_calibration = false;
        
        /// <summary>
        /// Taken from the receive setting in the constructor. The RF field holds MetachannelFW; AT
        /// and RAW may be null.
        /// </summary>
        protected mutMetaChannel m_metachannel_at = null;
        protected mutMetaChannel m_metachannel_rf = null;
        protected mutMetaChannel m_metachannel_raw = null;
        
        /// <summary>
        /// Recalibrates the shot at its own origin, with the current scan velocity × 1000 and a
        /// zero sample, without erroring when other shots must change.
        /// </summary>
        private void AdaptCalibration(int shotIndex)
        {
            this.m_must_adapt_calibration = false;
            bool must;
            double d;
            CalibrateShotOneEcho(shotIndex, this.SoundVelocity * 1000, Shots[shotIndex].SoundPathOrigin, 0, 0, false, out must, out d);
        }
        #endregion

        #region Private members
        private int ExtrapolateProportionalValue(ivF1ShotCalibration referenceShot, int referenceValue, ivF1ShotCalibration destShot)
        {
            // For example, reference OrientationZ 0.5, destination 1.0 and value 1000 give 500. A
            // destination OrientationZ of 0 gives infinity, which Convert.ToInt32 rejects with
            // OverflowException.
            return Convert.ToInt32(Math.Round((((double)referenceShot.OrientationZ / (double)destShot.OrientationZ) * (double)referenceValue)));
        }

        private void NotifyShotChanges(bool enableNotify)
        {
            foreach (ivF1ShotCalibration shot in Shots) shot.NotifyChanges = enableNotify;
        }

        /// <summary>
        /// Predicts BaseDelay plus the extrapolated correction for every shot but the reference,
        /// for the shift decision in ProportionalExtrapolation. With a single shot the minimum
        /// stays int.MaxValue, so no shift is made.
        /// </summary>
        private bool CheckProportionalExtrapolation(int referenceShotIndex, out int minTotalDelay, out int maxTotalDelay)
        {
            ivF1ShotCalibration referenceShot = GetShotByIndex(referenceShotIndex);

            uint[] baseDelayRange = GetBaseDelayRange(referenceShot);

            minTotalDelay = int.MaxValue;
            maxTotalDelay = int.MinValue;

            int newDelayCorrection;
            ivF1ShotCalibration shot;
            for (int i = 0; i < Shots.Count; i++)
            {
                if (i != referenceShotIndex)
                {
                    shot = Shots[i];
                    newDelayCorrection = (int)shot.BaseDelay + ExtrapolateProportionalValue(referenceShot, referenceShot.DelayCorrection, shot);
                    if (newDelayCorrection < minTotalDelay) minTotalDelay = newDelayCorrection;
                    if (newDelayCorrection > maxTotalDelay) maxTotalDelay = newDelayCorrection;
                }
            }

            if (minTotalDelay < 0 || maxTotalDelay > 16000000) return false;

            return true;

        }

        /// <summary>
        /// Uses the extreme base delays of the other shots plus the reference correction, since
        /// every other shot receives that same correction.
        /// </summary>
        private bool CheckAbsoluteExtrapolation(int referenceShotIndex, out int minTotalDelay, out int maxTotalDelay)
        {
            ivF1ShotCalibration referenceShot = GetShotByIndex(referenceShotIndex);
            uint[] baseDelayRange = GetBaseDelayRange(referenceShot);
            minTotalDelay = (int)baseDelayRange[0] + referenceShot.DelayCorrection;
            maxTotalDelay = (int)baseDelayRange[1] + referenceShot.DelayCorrection;

            if (minTotalDelay < 0 || maxTotalDelay > 16000000) return false;
            return true;
        }

        /// <summary>
        /// Applies the percentage blend of MixedExtrapolation to each other shot and tracks the
        /// lowest and highest totals.
        /// </summary>
        private bool CheckMixedExtrapolation(int referenceShotIndex, double absolutePercentage, out int minTotalDelay, out int maxTotalDelay)
        {
            ivF1ShotCalibration referenceShot = GetShotByIndex(referenceShotIndex);
            uint[] baseDelayRange = GetBaseDelayRange(referenceShot);
            minTotalDelay = int.MaxValue;
            maxTotalDelay = int.MinValue;

            int newDelayCorrection;
            ivF1ShotCalibration shot;
            for (int i = 0; i < Shots.Count; i++)
            {
                if (i != referenceShotIndex)
                {
                    shot = Shots[i];
                    newDelayCorrection = (int)shot.BaseDelay + Convert.ToInt32(Math.Round(absolutePercentage * referenceShot.DelayCorrection / 100 + BaseDelayRatio(shot, referenceShot) * ((100 - absolutePercentage) * referenceShot.DelayCorrection / 100)));
                    if (newDelayCorrection < minTotalDelay) minTotalDelay = newDelayCorrection;
                    if (newDelayCorrection > maxTotalDelay) maxTotalDelay = newDelayCorrection;
                }
            }

            if (minTotalDelay < 0 || maxTotalDelay > 16000000) return false;
            return true;
        }

        /// <summary>
        /// Applies the fixed-time blend t + ratio × (c − t) to each other shot and tracks the
        /// lowest and highest totals.
        /// </summary>
        private bool CheckMixedExtrapolation(int referenceShotIndex,int aboluteTimeNs, out int minTotalDelay, out int maxTotalDelay)
        {
            ivF1ShotCalibration referenceShot = GetShotByIndex(referenceShotIndex);
            uint[] baseDelayRange = GetBaseDelayRange(referenceShot);
            minTotalDelay = int.MaxValue;
            maxTotalDelay = int.MinValue;

            int newDelayCorrection;
            ivF1ShotCalibration shot;
            for (int i = 0; i < Shots.Count; i++)
            {
                if (i != referenceShotIndex)
                {
                    shot = Shots[i];
                    newDelayCorrection = (int)shot.BaseDelay + Convert.ToInt32(Math.Round(aboluteTimeNs + BaseDelayRatio(shot, referenceShot) * (referenceShot.DelayCorrection - aboluteTimeNs)));
                    if (newDelayCorrection < minTotalDelay) minTotalDelay = newDelayCorrection;
                    if (newDelayCorrection > maxTotalDelay) maxTotalDelay = newDelayCorrection;
                }
            }

            if (minTotalDelay < 0 || maxTotalDelay > 16000000) return false;
            return true;
        }

        /// <summary>
        /// Walks consecutive point pairs until shotIndex lies within one; if none contains it, the
        /// last pair is used and its line extrapolated. For example, with points [4, 1] no shot
        /// lies in 4..1, so the loop stops at once. Every shot is then placed on the line through
        /// shots 4 and 1. At least two points are required.
        /// </summary>
        private int FindInterpolatedValue(List<int> interpolationPoints, int shotIndex)
        {
            int i = 0;
            while (shotIndex < interpolationPoints[i] || shotIndex > interpolationPoints[i + 1])
            {
                if (i == interpolationPoints.Count - 2)
                {
                    break;
                }
                i++;
            }

            // End points keep their current correction, which also covers a pair that names the
            // same shot twice.
            if (interpolationPoints[i] == shotIndex || interpolationPoints[i + 1] == shotIndex)
                return Shots[shotIndex].DelayCorrection;

            return GetInterpolation(Shots[interpolationPoints[i]], Shots[interpolationPoints[i + 1]]).Invoke(Shots[shotIndex]);
        }

        /// <summary>
        /// The shot's base delay over the reference's. Equal base delays give 1, also when both are 0;
        /// a reference base delay of 0 against a non-zero one gives infinity, on which the callers' conversion throws.
        /// </summary>
        private static double BaseDelayRatio(ivF1ShotCalibration shot, ivF1ShotCalibration referenceShot)
        {
            return shot.BaseDelay == referenceShot.BaseDelay ? 1.0 : (double)shot.BaseDelay / (double)referenceShot.BaseDelay;
        }

        /// <summary>
        /// Builds the line through the two shots' (OrientationZ, DelayCorrection) points; m and b
        /// are captured by the returned delegate. For example, Z 0.5 with 1000 and Z 1.0 with 2000
        /// give m 2000 and b 0, so Z 0.75 yields 1500.
        /// </summary>
        private static Func<ivF1ShotCalibration, int> GetInterpolation(ivF1ShotCalibration shot1, ivF1ShotCalibration shot2)
        {
            if (Math.Abs(shot2.OrientationZ - shot1.OrientationZ) > Double.Epsilon)
            {
                double m = (shot2.DelayCorrection - shot1.DelayCorrection) / (shot2.OrientationZ - shot1.OrientationZ);
                double b = shot1.DelayCorrection - m * shot1.OrientationZ;

                return delegate(ivF1ShotCalibration x)
                {
                    return Convert.ToInt32(Math.Round(m * x.OrientationZ + b));
                };
            }
            else
            {
                // Fallback when both end shots have the same OrientationZ: interpolate linearly
                // over ShotIndexBase1. Equal indices make the divisor zero.
                double m = (double)(shot2.DelayCorrection - shot1.DelayCorrection) / (shot2.ShotIndexBase1 - shot1.ShotIndexBase1);
                double b = shot1.DelayCorrection - m * shot1.ShotIndexBase1;

                return delegate(ivF1ShotCalibration x)
                {
                    return Convert.ToInt32(Math.Round(m * x.ShotIndexBase1 + b));
                };
            }
        }

        private ivF1ShotCalibration GetShotByIndex(int referenceShotIndex)
        {
            // Only the upper bound is tested here. A negative index is rejected by the list
            // indexer.
            if (referenceShotIndex >= Shots.Count) throw new ArgumentOutOfRangeException("referenceShotIndex");
            return Shots[referenceShotIndex];
        }

        /// <summary>
        /// Returns the largest of the other shots' minimum origins, the tightest lower bound they
        /// all share. Returns double.MinValue when no other shot exists.
        /// </summary>
        private double GetMinSoundPathOrigin(double material_speed, int excludedShotIndex)
        {
            double retValue = double.MinValue;
            double localMin;
            for (int i = 0; i < Shots.Count; i++)
            {
                if (excludedShotIndex != i)
                {
                    localMin = Shots[i].GetMinSoundPathOrigin(material_speed);
                    if (retValue < localMin) retValue = localMin;
                }
            }
            return retValue;
        }

        /// <summary>
        /// Passes the calibrated shot's speed and origin to every other shot. Identity, not
        /// equality, decides which shot is skipped.
        /// </summary>
        private void AdaptCalibration(ivF1ShotCalibration calibratedShot, double speed, double soundPathOrigin)
        {
            foreach (ivF1ShotCalibration shot in Shots)
            {
                if (!ReferenceEquals(shot, calibratedShot)) shot.AdaptCalibration(speed, soundPathOrigin);
            }
        }

        /// <summary>
        /// Returns [min, max] of GetTotalDelay over all shots. An empty scan gives [uint.MaxValue,
        /// 0].
        /// </summary>
        private uint[] GetTotalDelayRange()
        {
            uint[] retValue = new uint[2] { uint.MaxValue, 0 };
            uint localValue;
            foreach (ivF1ShotCalibration shot in Shots)
            {
                localValue = shot.GetTotalDelay();
                if (localValue < retValue[0]) retValue[0] = localValue;
                if (localValue > retValue[1]) retValue[1] = localValue;
            }
            return retValue;
        }
        
        private uint[] GetBaseDelayRange()
        {
            return GetBaseDelayRange(null);
        }

        /// <summary>
        /// null excludes nothing, since ReferenceEquals(null, shot) is false for every shot.
        /// </summary>
        private uint[] GetBaseDelayRange(ivF1ShotCalibration excludedShot)
        {
            uint[] baseDelayRange = new uint[2];
            baseDelayRange[0] = uint.MaxValue;
            baseDelayRange[1] = 0;

            uint localValue;

            foreach (ivF1ShotCalibration shot in Shots)
            {
                if (!ReferenceEquals(excludedShot, shot))
                {
                    localValue = shot.BaseDelay;
                    if (localValue < baseDelayRange[0])
                        baseDelayRange[0] = localValue;
                    if (localValue > baseDelayRange[1])
                        baseDelayRange[1] = localValue;
                }
            }
            return baseDelayRange;
        }

        /// <summary>
        /// Signed range of the corrections. An empty scan gives [Int32.MaxValue, Int32.MinValue].
        /// </summary>
        private int[] GetDelayCorrectionRange()
        {
            int[] delayCorrectionRange = new int[2];
            delayCorrectionRange[0] = Int32.MaxValue;
            delayCorrectionRange[1] = Int32.MinValue;

            int localValue;
            foreach (ivF1ShotCalibration shot in Shots)
            {
                localValue = shot.DelayCorrection;
                if (localValue < delayCorrectionRange[0])
                    delayCorrectionRange[0] = localValue;
                if (localValue > delayCorrectionRange[1])
                    delayCorrectionRange[1] = localValue;
            }
            return delayCorrectionRange;
        }

        /// <summary>
        /// The maximum starts at 0, so when all gains are negative it reports 0.
        /// </summary>
        private double[] GetCorrectionGainRange()
        {
            double[] gainCorrectionRange = new double[2];
            gainCorrectionRange[0] = double.MaxValue;
            gainCorrectionRange[1] = 0;

            double localValue;
            foreach (ivF1ShotCalibration shot in Shots)
            {
                localValue = shot.GainCorrection;
                if (localValue < gainCorrectionRange[0])
                    gainCorrectionRange[0] = localValue;
                if (localValue > gainCorrectionRange[1])
                    gainCorrectionRange[1] = localValue;
            }
            return gainCorrectionRange;
        }
        #endregion
    }
}
