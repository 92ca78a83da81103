/*
 * Keeps the calibration settings of one inspection shot, the focal law on a physical channel, and
 * applies them to the FPA128M card. Refresh takes a snapshot of the focal law's correction gain,
 * delays, material speed, sound-path origin and calibrated flag. DiscardChanges restores that
 * snapshot, and CommitChanges makes the current values the new restore point. The property setters
 * write the live focal law, keep base delay plus delay correction within 0..MAX_TOTAL_DELAY_NS,
 * and mark HasChanged. CalibrateOneEcho, CalibrateTwoEchoes and AdaptCalibration turn echo
 * positions into a material speed, a delay correction and a sound-path origin, then send them to
 * the FW and AT channels, the project pieces, the post-trigger and the RAW channel. A software
 * gate set up by SetCalibrationGateDepth or SetCalibrationGateDistance feeds
 * UpdateCalibrationGateEchoes, which finds the peak echo per frame and can keep the best one seen
 * across frames.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace ivF1.FPA128M
{
    /// <summary>
    /// Contiene informaciu00f3n para configurar todos los elementos necesarios de la tarjeta FPA128M para un disparo
    /// </summary>
    public class ivF1ShotCalibration : INotifyPropertyChanged
    {
        /// <summary>
        /// Tiempo mu00e1ximo total de retardo, en nanosegundos, que pueden aplicar los sistemas de inspecciu00f3n.
        /// </summary>
        public const uint MAX_TOTAL_DELAY_NS = 16000000;

        /// <summary>
        /// Mu00e1xima ganancia de correcciu00f3n, en decibelios, que pueden aplicar los sistemas de inspecciu00f3n.
        /// </summary>
        public const uint MAX_CORRECTION_GAIN_DB = 40;

        ///<summary>
        ///Evento lanzado cuando cambia el valor del offset de distancia al que esta relacionada la inspeccion actual.
        ///</summary>
        public event ivF1ShotCalibrationSoundPathOriginChanged SoundPathOriginChanged
        {
            // Handlers are combined into the private delegate field by hand; the SoundPathOrigin
            // setter invokes that field directly.
            add
            {
                m_sound_path_origin_changed = (ivF1ShotCalibrationSoundPathOriginChanged)System.Delegate.Combine(m_sound_path_origin_changed, value);
            }
            remove
            {
                // Delegate.Remove gives null once the last handler is gone, which is the state the
                // null check in the SoundPathOrigin setter tests for.
                m_sound_path_origin_changed = (ivF1ShotCalibrationSoundPathOriginChanged)System.Delegate.Remove(m_sound_path_origin_changed, value);
            }
        }

        #region Variables privadas
        /// <summary>
        /// Peak echo found in the calibration gate by the latest UpdateCalibrationGateEchoes call.
        /// It becomes null when a frame has no sample that passes the criterion, and CurrentEcho
        /// then reports a zero echo.
        /// </summary>
        private mutKernel.mutEcho? m_current_echo = new mutKernel.mutEcho() { Amplitude = 0, Time = 0 };
        /// <summary>
        /// Best echo kept across frames while dynamic detection is on. It starts as a zero echo,
        /// not null, and EnableDynamicEcho(true) sets it back to null.
        /// </summary>
        private mutKernel.mutEcho? m_accumulated_echo = new mutKernel.mutEcho() { Amplitude = 0, Time = 0 };

        /// <summary>
        /// Valor de ganancia de correcciu00f3n aplicado (dB)
        /// </summary>
        private double m_gain_correction_db;

        /// <summary>
        /// Backing delegate for SoundPathOriginChanged; it is null while no handler is attached.
        /// </summary>
        private ivF1ShotCalibrationSoundPathOriginChanged m_sound_path_origin_changed;

        /// <summary>
        /// Offset de la ruta sonora, en milimetros
        /// </summary>
        private double m_sound_path_origin;

        /// <summary>
        /// Sistema electru00f3nico utilizado por el disparo de inspecciu00f3n.
        /// </summary>
        private ivF1 m_electronic_system;

        /// <summary>
        /// Canal fu00edsico utilizado por el disparo de inspecciu00f3n.
        /// </summary>
        private ivF1PhysicalChannel m_channel;

        /// <summary>
        /// Focal law asociada al disparo de inspecciu00f3n.
        /// </summary>
        private ivF1FocalLaw m_focal_law;

        /// <summary>
        /// Indice del disparo de inspecciu00f3n dentro del canal fu00edsico (Base 0)
        /// </summary>
        private int m_shot_index;

        /// <summary>
        /// Valor inicial de la ganancia de correcciu00f3n (UNIDAD PROPIA)
        /// </summary>
        private uint m_old_gain_correction_cb;

        /// <summary>
        /// Valor inicial del retardo base (nanosegundos)
        /// </summary>
        private uint m_old_base_delay;

        /// <summary>
        /// Valor inicial del desplazamiento del retardo (nanosegundos)
        /// </summary>
        private int m_old_delay_correction;

        /// <summary>
        /// Valor inicial de la calibraciu00f3n de la velocidad del sonido (metros/segundo)
        /// </summary>
        private double m_old_sound_velocity;

        /// <summary>
        /// Valor inicial del offset de la ruta sonora (milimetros)
        /// </summary>
        private double m_old_sound_path_origin;

        /// <summary>
        /// Valor inicial del estado de calibraciu00f3n (activada/no activada).
        /// </summary>
        private bool m_old_calibrated;

        /// <summary>
        /// Se activa cuando algu00fan valor de la calibraciu00f3n ha cambiado.
        /// </summary>
        private bool m_has_changed;

        /// <summary>
        /// Puerta software utilizada para calibrar.
        /// </summary>
        private mutKernel.mutSWGate m_current_calibration_sw_gate;

        /// <summary>
        /// Indica si esta habilitada la deteccion automatica de ecos.
        /// </summary>
        private bool m_dynamic_echo;

        /// <summary>
        /// Criterio de calibracion automatica.
        /// </summary>
        private ivF1AutomaticCalibrationGateCriterium m_calibration_gate_criterium;

        /// <summary>
        /// Backing delegate for PropertyChanged; NotifyPropertyChanged raises it only while
        /// NotifyChanges is true.
        /// </summary>
        private PropertyChangedEventHandler m_property_changed;
        #endregion

        /// <summary>
        /// Crea un objeto para configurar todos los elementos necesarios de la tarjeta FPA128M para un disparo
        /// </summary>
        /// <param name="electronicSystem">Sistema electru00f3nico utilizado por el disparo de inspecciu00f3n.</param>
        /// <param name="channel">Canal fu00edsico utilizado por el disparo de inspecciu00f3n.</param>
        /// <param name="focalLaw">Focal law asociada al disparo de inspecciu00f3n.</param>
        /// <param name="shotIndex">Indice del disparo de inspecciu00f3n dentro del canal fu00edsico.</param>
        /// <exception cref="ArgumentNullException">electronicSystem</exception>
        /// <exception cref="ArgumentNullException">channel</exception>
        /// <exception cref="ArgumentException">focalLaw</exception>
        /// <exception cref="ArgumentOutOfRangeException">shotIndex</exception>
        public ivF1ShotCalibration(ivF1 electronicSystem, ivF1PhysicalChannel channel, ivF1FocalLaw focalLaw, int shotIndex)
        {
            // The constructor checks its four arguments before storing any of them, so a failed
            // check leaves no partly built object.
            if (electronicSystem == null)
                throw new ArgumentNullException("electronicSystem");

            if (channel == null)
                throw new ArgumentNullException("channel");

            // A null focal law is rejected with ArgumentException; almost every member below
            // dereferences it.
            if (focalLaw == null)
                throw new ArgumentException("focalLaw");

            // Zero is the first shot; ShotIndexBase1 adds one for display, and the zero-based
            // value is what the gate and signal calls receive.
            if (shotIndex < 0)
                throw new ArgumentOutOfRangeException("shotIndex");

            // The focal law is held by reference, so the properties below read and write its live
            // values.
            this.m_electronic_system = electronicSystem;
            this.m_channel = channel;
            this.m_focal_law = focalLaw;
            this.m_shot_index = shotIndex;

            // The starting origin comes from the first available channel (FW, then AT, then RAW),
            // and that channel must be castable to mutChannel.
            this.m_sound_path_origin = ((mutKernel.mutChannel)this.MainChannel).SoundPathOrigin;
            // CorrectionGain is stored in tenths of a decibel, so a stored 125 becomes a pending
            // 12.5 dB.
            this.m_gain_correction_db = this.m_focal_law.FocalLaw.CorrectionGain / 10.0; //Сonvierto в DB
            // Refresh takes the restore point used by DiscardChanges and clears HasChanged.
            Refresh();
        }

        /// <summary>
        /// Acumulated Echo
        /// </summary>
        public mutKernel.mutEcho AccumulatedEcho
        {
            get
            {
                // When nothing has been accumulated, a zero-time, zero-amplitude echo is returned
                // instead of null. Use IsDynamicEchoDetectionValid to tell that case apart from a
                // real echo.
                if (!m_accumulated_echo.HasValue)
                {
                    mutKernel.mutEcho nullEcho = new mutKernel.mutEcho() { Time = 0, Amplitude = 0 };
                    return nullEcho;
                }
                return m_accumulated_echo.Value;
            }
        }

        /// <summary>
        /// Current echo
        /// </summary>
        public mutKernel.mutEcho CurrentEcho
        {
            get
            {
                // The same zero-echo fallback applies to the current frame's peak, so a missing
                // echo and a real echo at time 0 with amplitude 0 look the same here.
                if (!m_current_echo.HasValue)
                {
                    mutKernel.mutEcho nullEcho = new mutKernel.mutEcho() { Time = 0, Amplitude = 0 };
                    return nullEcho;
                }
                return m_current_echo.Value;
            }
        }

        /// <summary>
        /// Мэйин канал - первый нам доступный канал, ищется по приоритету : US - контакт, US - immerse, RAW
        /// </summary>
        private ivF1Channel MainChannel
        {
            get
            {
                // Falls through FW, then AT; if both are null, ChannelRAW is returned as it is.
                if (ChannelFW != null)
                    return ChannelFW;
                else if (ChannelAT != null)
                    return ChannelAT;
                else
                    return ChannelRAW;
            }
        }

        /// <summary>
        /// True while the accumulated echo holds a value. After construction this is the zero echo,
        /// so the result is true until EnableDynamicEcho(true) clears it and stays false until a
        /// frame produces a gate echo.
        /// </summary>
        public bool IsDynamicEchoDetectionValid()
        {
            if (!m_accumulated_echo.HasValue)
                return false;
            return true;
        }

        #region Propiedades públicas
        /// <summary>
        /// Focal law asociada al disparo de inspecciu00f3n.
        /// </summary>
        public ivF1FocalLaw FocalLaw
        {
            get { return this.m_focal_law; }
        }


        /// <summary>
        /// Reads the interface gate's Enable flag from the physical channel's receive setting.
        /// CalibrateOneEcho, AdaptCalibration and UpdateCalSoundPathOrigin use this flag to choose
        /// between moving the delay and moving the sound-path origin.
        /// </summary>
        public bool InterfaceGate
        {
            get
            {
                if (this.Channel != null)
                {
                    // The as-cast gives null for receive settings of any other type; that case and
                    // a null channel both report false.
                    ivSettingFPA128M settrx_128 = this.Channel.SettingRX as ivSettingFPA128M;
                    if (settrx_128 != null)
                        return settrx_128.InterfaceGate.Enable;
                }

                return false;
            }
        }

        /// <summary>
        /// Velocidad de propagaciu00f3n en el material utilizada durante la calibraciu00f3n (metros/segundo)
        /// </summary>
        public double SoundVelocity
        {
            get
            {
                // Returns the main channel's MaterialSoundSpeed divided by 1000, so a stored
                // 5920000 reads as 5920; the setter multiplies by 1000 again.
                return (this.MainChannel.MaterialSoundSpeed / 1000);
            }
            set
            {
                // Zero or negative values are ignored, but the notification below still fires and
                // HasChanged is still set, so a bound view reads back the unchanged speed.
                if (value > 0)
                {
                    // SetSoundVelocity sends the speed to the FW and AT channels, the project
                    // piece velocities and the sound-path resolution; it raises no notification of
                    // its own.
                    this.SetSoundVelocity(value * 1000);
                }

                this.NotifyPropertyChanged("SoundVelocity");
            }
        }

        /// <summary>
        /// Indica si se ha realizado algu00fan cambio en la configuraciu00f3n de alguna variable que pueda afectar a la calibraciu00f3n.
        /// </summary>
        public bool HasChanged
        {
            // Set by every NotifyPropertyChanged call, even when notifications are off. It is
            // cleared only by Refresh and DiscardChanges.
            get { return this.m_has_changed; }
        }

        /// <summary>
        /// Canal USFW.
        /// </summary>
        public ivF1Channel ChannelFW
        {
            // CalibrateOneEcho and CalibrateTwoEchoes return early when this channel is null.
            get { return m_focal_law.ChannelFW; }
        }

        /// <summary>
        /// Canal USAT.
        /// </summary>
        public ivF1Channel ChannelAT
        {
            // May be null; the writes to the AT channel in this class are guarded by a null check.
            get { return m_focal_law.ChannelAT; }
        }

        /// <summary>
        /// Canal RAW.
        /// </summary>
        public ivF1Channel ChannelRAW
        {
            get { return m_focal_law.ChannelRAW; }
        }

        /// <summary>
        /// Si delega evento del cambio de propiedate, otherwise-no
        /// </summary>
        public bool NotifyChanges
        {
            // When false, NotifyPropertyChanged still sets HasChanged but raises no
            // PropertyChanged. CopyDataFromShotCalibrationFile turns it off for its bulk copy.
            // SoundPathOriginChanged ignores this flag.
            get { return m_notify_changes; }
            set { m_notify_changes = value; }
        }
        private bool m_notify_changes = true;

        /// <summary>
        /// Indice del disparo de inspecciu00f3n dentro del canal fu00edsico. (Base1)
        /// </summary>
        public int ShotIndexBase1
        {
            // Zero-based shot index plus one; a shot index of 0 shows as 1.
            get { return this.m_shot_index + 1; }
        }

        /// <summary>
        /// Canal fu00edsico utilizado por el disparo de inspecciu00f3n.
        /// </summary>
        public ivF1PhysicalChannel Channel
        {
            get { return this.m_channel; }
        }

        /// <summary>
        /// Offset de la ruta sonora, en milimetros
        /// </summary>
        public double SoundPathOrigin
        {
            get { return this.m_sound_path_origin; }
            // The value is stored without range checks and is not written to any channel here.
            // UpdateCalSoundPathOrigin and AdaptRaw read it later.
            set
            {
                this.m_sound_path_origin = value;
                // PropertyChanged depends on NotifyChanges, but SoundPathOriginChanged below fires
                // on every assignment, even when the value is unchanged.
                this.NotifyPropertyChanged("SoundPathOrigin");

                if (this.m_sound_path_origin_changed != null)
                {
                    m_sound_path_origin_changed(this, value);
                }
            }
        }

        /// <summary>
        /// Ganancia de correcciu00f3n aplicada (dB)
        /// </summary>
        public double GainCorrection
        {
            get
            {
                // Reads the focal law's programmed tenths, not the pending value. A value assigned
                // through the setter only shows here after ProgramGainCorrection has written it to
                // the focal law.
                return (this.m_focal_law.FocalLaw.CorrectionGain / 10.0);
            }
            set
            {
                // Only the pending decibel value changes; nothing reaches the card until
                // ProgramGainCorrection runs.
                this.m_gain_correction_db = value;
                this.NotifyPropertyChanged("GainCorrection");

            }
        }

        /// <summary>
        /// Retardo base en nanosegundos durante la calibraciu00f3n (Cуdigo: Desplazamiento del trigger)
        /// </summary>
        public uint BaseDelay
        {
            get
            {
                // Reads the focal law directly, so delay values copied in or restored elsewhere
                // show up here at once.
                return this.m_focal_law.BaseDelay;
            }
            set
            {
                // uint plus int is evaluated as long, so the sum can be negative. For example, a
                // value of 100 with a correction of -300 gives -200, and base becomes 300, making
                // the total delay 0.
                if ((value + this.DelayCorrection) < 0)
                {
                    this.m_focal_law.BaseDelay = (uint)(-DelayCorrection);
                }
                else if ((value + this.DelayCorrection) > ivF1ShotCalibration.MAX_TOTAL_DELAY_NS)
                {
                    // Caps the total delay at MAX_TOTAL_DELAY_NS. For example, with a correction
                    // of -500, a value of 16000600 sums to 16000100 and base becomes 16000000 -
                    // (-500) = 16000500.
                    this.m_focal_law.BaseDelay = (uint)(MAX_TOTAL_DELAY_NS - this.DelayCorrection);
                }
                else
                {
                    this.m_focal_law.BaseDelay = value;
                }

                // TotalDelay is derived from both delays, so it is announced with every change to
                // either one. The card is only updated by ProgramPostTrigger.
                this.NotifyPropertyChanged("BaseDelay");
                this.NotifyPropertyChanged("TotalDelay");
            }
        }

        /// <summary>
        /// Desplazamiento en nanosegundos aplicado al retardo de la inspecciu00f3n. (Cуdigo: Trigger delay)
        /// </summary>
        public int DelayCorrection
        {
            get { return this.m_focal_law.DelayCorrection; }

            set
            {
                // The focal law holds the unclamped value for a moment; the branches below replace
                // it with the clamped one.
                this.m_focal_law.DelayCorrection = value;
                if ((value + this.BaseDelay) < 0)
                {
                    // With base 1000, a value of -1500 sums to -500, so the correction becomes
                    // -1000 and the total delay 0.
                    this.m_focal_law.DelayCorrection = -(int)BaseDelay;
                }
                else if ((value + this.BaseDelay) > MAX_TOTAL_DELAY_NS)
                {
                    // With base 1000, a value of 16000000 sums to 16001000, so the correction
                    // becomes 15999000 and the total delay MAX_TOTAL_DELAY_NS.
                    this.m_focal_law.DelayCorrection = (int)(MAX_TOTAL_DELAY_NS - BaseDelay);
                }
                else
                {
                    this.m_focal_law.DelayCorrection = value;
                }
                this.NotifyPropertyChanged("DelayCorrection");
                this.NotifyPropertyChanged("TotalDelay");
            }
        }

        /// <summary>
        /// Retardo en nanosegundos total que es aplicado a la inspecciu00f3n.
        /// </summary>
        public uint TotalDelay
        {
            get
            {
                // The two setters keep this sum within 0..MAX_TOTAL_DELAY_NS, so the uint cast
                // normally gets a value in range.
                return (uint)(this.BaseDelay + this.DelayCorrection);
            }
        }

        /// <summary>
        /// Indica si se realizado algu00fan tipo de calibracu00f3n.
        /// </summary>
        public bool Calibrated
        {
            get
            {
                // The flag lives on the focal law, so Refresh and DiscardChanges snapshot and
                // restore it there.
                return this.m_focal_law.Calibrated;
            }
            set
            {
                this.m_focal_law.Calibrated = value;
                this.NotifyPropertyChanged("Calibrated");
            }
        }

        /// <summary>
        /// Orientaciu00f3n en el eje Z
        /// </summary>
        public double OrientationZ
        {
            get
            {
                // Z component of the main channel's UT path orientation. Depths are divided by it
                // to get sound path: with Z 0.5, a depth of 10 becomes a path of 20.
                return ((mutKernel.mutChannel)this.MainChannel).Shot.UTPath.Orientation.Z;
            }
        }
        #endregion

        #region Mu00e9todos pu00fablicos

        /// <summary>
        /// Calcula la velocidad del sonido en base a dos eco
        /// </summary>
        public double CalculateSoundVelocity(double sample1, double sample2, double diffMM, bool depth)
        {
            double vel;
            // When depth is true, the distance between the echoes is turned into sound path
            // through OrientationZ.
            double distance = depth ? diffMM / OrientationZ : diffMM;

            // Wedge techniques double the result; immersion and every other technique use it as it
            // is. For example, a distance of 10, samples 100 and 300 and a frequency of 100 give
            // 10 / 200 * 100 * 1000 = 5000, or 10000 with a wedge. That is on the same scale as
            // the SoundVelocity property, a thousandth of what CalibrateTwoEchoes produces.
            switch (FocalLaw.ChannelFW.CalibrationTechnique)
            {
                case ivKernel.ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE_REFERENCE:
                    vel = 2.0d * (distance / (sample2 - sample1)) * FocalLaw.ChannelFW.DigitalizationFrequency * 1000d;
                    break;

                case ivKernel.ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE:
                    vel = 2.0d * (distance / (sample2 - sample1)) * FocalLaw.ChannelFW.DigitalizationFrequency * 1000d;
                    break;

                case ivKernel.ivACQChannel.CALIBRATION_TECHNIQUE.IMMERSION_REFERENCE:
                    vel = (distance / (sample2 - sample1)) * FocalLaw.ChannelFW.DigitalizationFrequency * 1000d;
                    break;

                case ivKernel.ivACQChannel.CALIBRATION_TECHNIQUE.IMMERSION:
                    vel = (distance / (sample2 - sample1)) * FocalLaw.ChannelFW.DigitalizationFrequency * 1000d;
                    break;

                default:
                    vel = (distance / (sample2 - sample1)) * FocalLaw.ChannelFW.DigitalizationFrequency * 1000d;
                    break;
            }

            // The absolute value makes the order of the two samples irrelevant. Equal samples
            // divide by zero in double arithmetic and give infinity, not an exception.
            return Math.Abs(vel);
        }

        /// <summary>
        ///  копирует dates от Shot CalibrationFile на эту объекте
        /// </summary>
        public void CopyDataFromShotCalibrationFile(ivF1ShotCalibrationFile calibrationFrom, ivF1ScanCalibrationFile.ivF1ScanCalibrationFileOptions dataToBeCopied)
        {
            if (calibrationFrom == null)
                throw new ArgumentNullException("calibrationFrom");

            // Notifications are off for the bulk copy, but each setter still marks HasChanged.
            this.NotifyChanges = false;

            // BaseDelay
            if ((dataToBeCopied & ivF1ScanCalibrationFile.ivF1ScanCalibrationFileOptions.BASE_DELAY) == ivF1ScanCalibrationFile.ivF1ScanCalibrationFileOptions.BASE_DELAY)
            {
                // The base delay is clamped against the delay correction already on the focal law,
                // and the correction is then clamped against the new base, so copying base before
                // correction affects the result when either one hits a limit.
                this.BaseDelay = calibrationFrom.BaseDelay;
            }

            // TriggerDelay
            if ((dataToBeCopied & ivF1ScanCalibrationFile.ivF1ScanCalibrationFileOptions.DELAY_CORRECTION) == ivF1ScanCalibrationFile.ivF1ScanCalibrationFileOptions.DELAY_CORRECTION)
            {
                this.DelayCorrection = calibrationFrom.DelayCorrection;
            }

            // GainCorrection
            if ((dataToBeCopied & ivF1ScanCalibrationFile.ivF1ScanCalibrationFileOptions.GAIN_CORRECTION) == ivF1ScanCalibrationFile.ivF1ScanCalibrationFileOptions.GAIN_CORRECTION)
            {
                // Only the pending decibel value is set; ProgramGainCorrection below writes it.
                this.GainCorrection = calibrationFrom.GainCorrection;
            }

            // SoundPathOrigin
            if ((dataToBeCopied & ivF1ScanCalibrationFile.ivF1ScanCalibrationFileOptions.SOUND_PATH_ORIGIN) == ivF1ScanCalibrationFile.ivF1ScanCalibrationFileOptions.SOUND_PATH_ORIGIN)
            {
                // This setter still raises SoundPathOriginChanged, because that event ignores
                // NotifyChanges.
                this.SoundPathOrigin = calibrationFrom.SoundPathOrigin;
            }

            // Calibrated
            if ((dataToBeCopied & ivF1ScanCalibrationFile.ivF1ScanCalibrationFileOptions.CALIBRATED) == ivF1ScanCalibrationFile.ivF1ScanCalibrationFileOptions.CALIBRATED)
            {
                this.Calibrated = calibrationFrom.Calibrated;
            }
            // The gain and post-trigger are programmed whatever flags were given, so the card
            // receives the pending gain and the current total delay even when those values were
            // not copied.
            this.ProgramGainCorrection();
            this.ProgramPostTrigger();

            // Rebuilds the FW and AT one-echo mapping from the origin and delays now in place;
            // this step must follow ProgramPostTrigger, which sets the PostTrigger it reads.
            this.UpdateCalSoundPathOrigin();

            // No PropertyChanged is raised for the copied values, but HasChanged stays true if any
            // setter ran.
            this.NotifyChanges = true;
        }

        public void UpdateCalSoundPathOrigin()
        {
            // The first echo sample starts at the A-scan start. Without the interface gate, the
            // post-trigger is added in samples: 1000 / DigitalizationFrequency is the sample
            // period, so a PostTrigger of 2000 at a frequency of 100 adds 2000 / 10 = 200.
            double sample1 = this.FocalLaw.FocalLaw.AcqASCAN.Start;
            if (!InterfaceGate)
                sample1 = sample1 + (this.FocalLaw.FocalLaw.PostTrigger / (1000.0 / this.ChannelFW.DigitalizationFrequency));

            /// Forzamos un update del canal
            this.FocalLaw.ChannelFW.UpateFieldFromSetting(true);
            // The channels take their fields from the settings again before recalibration; the AT
            // channel only when it exists.
            if (this.FocalLaw.ChannelAT != null)
                this.FocalLaw.ChannelAT.UpateFieldFromSetting(true);

            // The speed is multiplied by 1000 again to the MaterialSoundSpeed scale. FW and AT get
            // the same speed, origin and first sample.
            this.m_focal_law.CalibrateFWOneEcho(this.SoundVelocity * 1000.0, this.SoundPathOrigin, sample1, false);
            this.m_focal_law.CalibrateATOneEcho(this.SoundVelocity * 1000.0, this.SoundPathOrigin, sample1, false);
        }

        /// <summary>
        /// Aplica los cambios de la calibraciu00f3n con los nuevos valores
        /// </summary>
        public void CommitChanges()
        {
            // Values already live in the focal law and on the card, so committing only takes a new
            // snapshot and clears HasChanged.
            this.Refresh();
        }

        /// <summary>
        /// Cancela los cambios de la calibraciu00f3n durante con los valores actuales de la tarjeta.
        /// </summary>
        public void DiscardChanges()
        {
            // The snapshot gain is in tenths; it is put back on the focal law, in the pending
            // decibel field, and on the card.
            this.m_focal_law.FocalLaw.CorrectionGain = this.m_old_gain_correction_cb;
            this.m_gain_correction_db = this.m_old_gain_correction_cb / 10.0;
            this.m_focal_law.FocalLaw.ProgramCorrectionGain(this.m_old_gain_correction_cb);

            // Written straight to the focal law, without the property's clamping or notification;
            // the saved value came from the focal law itself.
            this.m_focal_law.DelayCorrection = this.m_old_delay_correction;

            // The saved speed is on the MaterialSoundSpeed scale, so it goes to SetSoundVelocity
            // without the factor the SoundVelocity property applies.
            this.SetSoundVelocity(this.m_old_sound_velocity);
            // Goes through the property, so SoundPathOriginChanged handlers also see the restored
            // origin.
            this.SoundPathOrigin = this.m_old_sound_path_origin;
            this.m_focal_law.BaseDelay = this.m_old_base_delay;
            this.m_focal_law.Calibrated = this.m_old_calibrated;

            // Programs the gain a second time from the restored decibel value, then the
            // post-trigger from the restored delays, before the origin mapping is rebuilt.
            this.ProgramGainCorrection();
            this.ProgramPostTrigger();
            this.UpdateCalSoundPathOrigin();

            // Notifications are raised only after every value is back, so listeners never read a
            // half-restored state.
            this.NotifyPropertyChanged("GainCorrection");
            this.NotifyPropertyChanged("DelayCorrection");
            this.NotifyPropertyChanged("BaseDelay");
            this.NotifyPropertyChanged("SoundVelocity");
            this.NotifyPropertyChanged("SoundPathOrigin");
            this.NotifyPropertyChanged("Calibrated");

            // Cleared last because each NotifyPropertyChanged call above sets it to true.
            this.m_has_changed = false;
        }

        /// <summary>
        ///  obtiene los valores del focalLaw ajustados durante la calibraciu00f3n.
        /// </summary>
        public void Refresh()
        {
            // Snapshots the gain in tenths and resets the pending decibel value to match,
            // discarding any unprogrammed GainCorrection.
            this.m_old_gain_correction_cb = this.m_focal_law.FocalLaw.CorrectionGain;
            this.m_gain_correction_db = this.m_old_gain_correction_cb / 10.0;

            this.m_old_delay_correction = m_focal_law.DelayCorrection;
            this.m_old_base_delay = this.m_focal_law.BaseDelay;

            // The saved speed comes from the FW channel's MaterialSoundSpeed, on the scale
            // SetSoundVelocity expects.
            this.m_old_sound_velocity = this.m_focal_law.ChannelFW.MaterialSoundSpeed;

            // The saved origin is read from the FW channel, not from the local field, which
            // Refresh leaves unchanged.
            this.m_old_sound_path_origin = ((mutKernel.mutChannel)m_focal_law.ChannelFW).SoundPathOrigin;
            this.m_old_calibrated = this.m_focal_law.Calibrated;
            this.m_has_changed = false;
        }

        /// <summary>
        /// Gives the current sound-path origin rescaled to a new material speed, minus the path
        /// covered at that speed during the total delay. For example, with equal speeds of 6000000,
        /// an origin of 10 and a total delay of 2000, the result is 10 + (-2e-6 * 6000000) = -2.
        /// </summary>
        public double GetMinSoundPathOrigin(double material_speed)
        {
            double v1 = this.m_focal_law.ChannelFW.MaterialSoundSpeed;
            double v2 = material_speed;

            switch (m_focal_law.ChannelFW.CalibrationTechnique)
            {
                case ivKernel.ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE_REFERENCE:
                    // Wedge techniques halve both speeds; this leaves the ratio unchanged and only
                    // shortens the delay term.
                    v2 /= 2;
                    v1 /= 2;
                    break;

                case ivKernel.ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE:
                    v2 /= 2;
                    v1 /= 2;
                    break;
            }

            double dMin1 = this.SoundPathOrigin * v2 / v1;
            double dMin2 = -(this.GetTotalDelay() / 1000000000.0) * v2;

            return dMin1 + dMin2;
        }


        /// <summary>
        /// Same sum as TotalDelay, returned by a method.
        /// </summary>
        public uint GetTotalDelay()
        {
            return (uint)(this.BaseDelay + this.DelayCorrection);
        }

        #endregion

        #region Mu00e9todos privados

        /// <summary>
        /// HasChanged is set before the NotifyChanges check, so changes made with notifications off
        /// still count as changes.
        /// </summary>
        private void NotifyPropertyChanged(string name)
        {
            this.m_has_changed = true;
            if (this.NotifyChanges && m_property_changed != null)
            {
                m_property_changed(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion

        #region Calibrar echo
        /// <summary>
        /// Calibrates from one echo at sample1 that is known to lie at distance_1. The echo time
        /// and the expected travel time are both converted to ns, and the delay correction is
        /// shifted by their difference. The sound-path origin moves instead when the interface gate
        /// is on or the delay cannot go below zero. The outs report the resulting origin and
        /// whether it or the material speed changed. The result is false only in strict mode when
        /// the change is refused.
        /// </summary>
        public bool CalibrateOneEcho(double material_speed, double distance_1, double sample1, bool errorIfmustModifyRestOfChannels, out bool mustModifyRestOfChannels, out double newSoundPathOrigin)
        {
            // With no FW channel nothing is calibrated, and the call reports success with zeroed
            // outputs.
            if (this.m_focal_law.ChannelFW == null)
            {
                mustModifyRestOfChannels = false;
                newSoundPathOrigin = 0;
                return true;
            }

            // The sample is made relative to the channel's first calibrated acquisition sample.
            sample1 -= this.m_focal_law.ChannelFW.CalFirstSampleAcquisition;

            // v1 is the current speed and v2 the new one; wedge techniques halve both, as in the
            // ns conversions further down.
            double v1 = this.m_focal_law.ChannelFW.MaterialSoundSpeed;
            double v2 = material_speed;

            switch (m_focal_law.ChannelFW.CalibrationTechnique)
            {
                case ivKernel.ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE_REFERENCE:
                    v2 /= 2;
                    v1 /= 2;
                    break;

                case ivKernel.ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE:
                    v2 /= 2;
                    v1 /= 2;
                    break;
            }


            /// Pasamos sample1 a nanosegundos
            int valueNS = Convert.ToInt32(Math.Round(1000000000.0 * (this.SoundPathOrigin / v2) + ((1000.0 * sample1) / this.m_focal_law.ChannelFW.DigitalizationFrequency)));

            /// Pasamos Distancia 1 a ns en base a la velocidad de propagaciu00f3n de los ultrasonidos en el nuevo material
            int distanceNS = Convert.ToInt32(Math.Round(1000000000.0 * (distance_1 / v2)));
            int offsetNS = 0;
            // The echo's measured time minus its expected travel time. For example, origin 0,
            // relative sample 500 and frequency 100 give 1000 * 500 / 100 = 5000 ns, and distance
            // 24 at v2 6000000 gives 4000 ns, so the delay correction grows by 1000.
            int distanceTotalNS = offsetNS + valueNS - distanceNS;
            // Sound path per sample: v2 6000000 at frequency 100 gives 6000000 / 100000000 = 0.06.
            double soundPathResolutionFW = v2 / (this.m_focal_law.ChannelFW.DigitalizationFrequency * 1000.0 * 1000.0);


            // Strict mode refuses the calibration, changing nothing and zeroing the outs, when the
            // total delay would become negative or the material speed differs from the channel's.
            if (errorIfmustModifyRestOfChannels)
            {
                if ((offsetNS != 0) ||
                    (this.BaseDelay + this.DelayCorrection + distanceTotalNS < 0) ||
                    Math.Abs(this.m_focal_law.ChannelFW.MaterialSoundSpeed - material_speed) > 0)
                {
                    mustModifyRestOfChannels = false;
                    newSoundPathOrigin = 0;
                    return false;
                }
            }

            // Candidate correction, with the whole measured shift moved into the delay.
            int delayCorrection = this.DelayCorrection + distanceTotalNS;
            int valueTemp;

            // With the interface gate on, the correction is set to zero and the whole shift moves
            // into the origin. For example, a candidate of 1000 at v2 6000000 lowers the origin by
            // 6.
            if (this.InterfaceGate)
            {
                valueTemp = 0;

                this.SoundPathOrigin = this.SoundPathOrigin + (v2 * (valueTemp - delayCorrection)) / 1000000000.0;
                mustModifyRestOfChannels = true;
                newSoundPathOrigin = this.SoundPathOrigin;
            }
            else
            {
                // The delay cannot go below zero, so the correction is pinned at minus the base
                // and the rest moves into the origin. With base 500, a candidate of -800 and v2
                // 6000000, the correction becomes -500 and the origin rises by 6000000 * 300 / 1e9
                // = 1.8.
                if ((this.BaseDelay + delayCorrection) < 0)
                {
                    valueTemp = -(int)this.BaseDelay;

                    this.SoundPathOrigin = this.SoundPathOrigin + (v2 * (valueTemp - delayCorrection)) / 1000000000.0;
                    mustModifyRestOfChannels = true;
                    newSoundPathOrigin = this.SoundPathOrigin;
                }
                else if (offsetNS != 0)
                {
                    mustModifyRestOfChannels = true;
                    newSoundPathOrigin = this.SoundPathOrigin;
                    valueTemp = delayCorrection;
                }
                else
                {
                    // Usual case: the delay takes the whole shift and the origin stays as it is.
                    mustModifyRestOfChannels = false;
                    newSoundPathOrigin = this.SoundPathOrigin;
                    valueTemp = delayCorrection;
                }
            }

            // Programamos el retardo.
            this.DelayCorrection = valueTemp;

            // Programamos la velocidad de propagaciu00f3n en el material
            if (Math.Abs(this.m_focal_law.ChannelFW.MaterialSoundSpeed - material_speed) > 0)
            {
                // A change of speed always marks the other channels as affected, whichever delay
                // branch ran above.
                mustModifyRestOfChannels = true;
            }

            // The channels receive the unhalved speed, while the piece velocities and the
            // resolution below use the halved v2.
            this.m_focal_law.ChannelFW.MaterialSoundSpeed = material_speed;
            if (this.m_focal_law.ChannelAT != null)
                this.m_focal_law.ChannelAT.MaterialSoundSpeed = material_speed;

            if (this.m_focal_law.ChannelFW.RXProbe != null)
            {
                // Only the SHEAR wave type writes the shear velocity of the first piece part.
                // Every other type, and a missing probe, writes the longitudinal velocity.
                switch (this.m_focal_law.ChannelFW.RXProbe.Wave)
                {
                    case mutKernel.WaveType.LONGITUDINAL:
                        this.m_focal_law.ProjectFW.Piece.Parts(0).LongitudinalWaveVelocity = v2;
                        if (this.m_focal_law.ProjectAT != null)
                            this.m_focal_law.ProjectAT.Piece.Parts(0).LongitudinalWaveVelocity = v2;
                        break;

                    case mutKernel.WaveType.LONGITUDINAL_FOCUSED:
                        this.m_focal_law.ProjectFW.Piece.Parts(0).LongitudinalWaveVelocity = v2;
                        if (this.m_focal_law.ProjectAT != null)
                            this.m_focal_law.ProjectAT.Piece.Parts(0).LongitudinalWaveVelocity = v2;
                        break;

                    case mutKernel.WaveType.SHEAR:
                        this.m_focal_law.ProjectFW.Piece.Parts(0).ShearWaveVelocity = v2;
                        if (this.m_focal_law.ProjectAT != null)
                            this.m_focal_law.ProjectAT.Piece.Parts(0).ShearWaveVelocity = v2;
                        break;

                    case mutKernel.WaveType.SURFACE_COMBINED:
                        this.m_focal_law.ProjectFW.Piece.Parts(0).LongitudinalWaveVelocity = v2;
                        if (this.m_focal_law.ProjectAT != null)
                            this.m_focal_law.ProjectAT.Piece.Parts(0).LongitudinalWaveVelocity = v2;
                        break;

                    case mutKernel.WaveType.LAMB_SYMMETRIC:
                        this.m_focal_law.ProjectFW.Piece.Parts(0).LongitudinalWaveVelocity = v2;
                        if (this.m_focal_law.ProjectAT != null)
                            this.m_focal_law.ProjectAT.Piece.Parts(0).LongitudinalWaveVelocity = v2;
                        break;

                    default:
                        this.m_focal_law.ProjectFW.Piece.Parts(0).LongitudinalWaveVelocity = v2;
                        if (this.m_focal_law.ProjectAT != null)
                            this.m_focal_law.ProjectAT.Piece.Parts(0).LongitudinalWaveVelocity = v2;
                        break;
                }
            }
            else
            {
                this.m_focal_law.ProjectFW.Piece.Parts(0).LongitudinalWaveVelocity = v2;
                if (this.m_focal_law.ProjectAT != null)
                    this.m_focal_law.ProjectAT.Piece.Parts(0).LongitudinalWaveVelocity = v2;
            }

            // FW and AT share the resolution computed from the halved speed.
            this.m_focal_law.ChannelFW.CalSoundPathResolution = soundPathResolutionFW;
            if (this.m_focal_law.ChannelAT != null)
                this.m_focal_law.ChannelAT.CalSoundPathResolution = soundPathResolutionFW;

            // The post-trigger is reprogrammed only without the interface gate, matching
            // UpdateCalSoundPathOrigin, which then leaves PostTrigger out of the first sample.
            if (!this.InterfaceGate)
                this.ProgramPostTrigger();

            // The FW and AT mapping is rebuilt, then AdaptRaw copies the result to RAW. Both steps
            // read the final origin and delays, so they must follow the changes above.
            this.UpdateCalSoundPathOrigin();

            this.AdaptRaw();

            // DAC curves are updated last, once speed, resolution and origin are final.
            this.m_focal_law.ChannelFW.UpdateDAC();
            if (this.m_focal_law.ChannelAT != null)
                this.m_focal_law.ChannelAT.UpdateDAC();

            return true;
        }

        /// <summary>
        /// Works out the material speed from two echoes, then calibrates as a single echo at
        /// interfacePoint. For example, distances 10 and 40, samples 100 and 600 and frequency 100
        /// give 30 / 500 * 100 * 1e6 = 6000000, or 12000000 with a wedge technique.
        /// </summary>
        public bool CalibrateTwoEchoes(out double material_speed, double distance_1, double distance_2, double sample1, double sample2, double interfacePoint, bool errorIfmustModifyRestOfChannels, out bool mustModifyRestOfChannels, out double newSoundPathOrigin)
        {
            // With no FW channel the call reports success and every out value is zero, including
            // the speed.
            if (this.m_focal_law.ChannelFW == null)
            {
                material_speed = 0;
                mustModifyRestOfChannels = false;
                newSoundPathOrigin = 0;
                return true;
            }

            switch (m_focal_law.ChannelFW.CalibrationTechnique)
            {
                case ivKernel.ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE_REFERENCE:
                    material_speed = 2.0 * ((distance_2 - distance_1) / (sample2 - sample1)) * this.m_focal_law.ChannelFW.DigitalizationFrequency * 1000.0 * 1000.0;
                    break;

                case ivKernel.ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE:
                    material_speed = 2.0 * ((distance_2 - distance_1) / (sample2 - sample1)) * this.m_focal_law.ChannelFW.DigitalizationFrequency * 1000.0 * 1000.0;
                    break;

                case ivKernel.ivACQChannel.CALIBRATION_TECHNIQUE.IMMERSION_REFERENCE:
                    material_speed = ((distance_2 - distance_1) / (sample2 - sample1)) * this.m_focal_law.ChannelFW.DigitalizationFrequency * 1000.0 * 1000.0;
                    break;

                case ivKernel.ivACQChannel.CALIBRATION_TECHNIQUE.IMMERSION:
                    material_speed = ((distance_2 - distance_1) / (sample2 - sample1)) * this.m_focal_law.ChannelFW.DigitalizationFrequency * 1000.0 * 1000.0;
                    break;

                default:
                    material_speed = ((distance_2 - distance_1) / (sample2 - sample1)) * this.m_focal_law.ChannelFW.DigitalizationFrequency * 1000.0 * 1000.0;
                    break;
            }
            // Calibrar como si fuera un solo eco.
            return this.CalibrateOneEcho(material_speed, distance_1, interfacePoint, errorIfmustModifyRestOfChannels, out mustModifyRestOfChannels, out newSoundPathOrigin);
        }

        /// <summary>
        /// Always OneEcho
        /// </summary>
        public void AdaptCalibration(double material_speed, double newCalSoundPathOrigin)
        {

            // The unhalved speed goes to the channels, and the halved v2 goes to the piece
            // velocities below.
            this.FocalLaw.ChannelFW.MaterialSoundSpeed = material_speed;
            if (this.FocalLaw.ChannelAT != null)
                this.FocalLaw.ChannelAT.MaterialSoundSpeed = material_speed;

            double v2 = material_speed;
            switch (FocalLaw.ChannelFW.CalibrationTechnique)
            {
                case ivKernel.ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE_REFERENCE:
                    v2 /= 2;
                    break;

                case ivKernel.ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE:
                    v2 /= 2;
                    break;
            }

            this.FocalLaw.ChannelFW.MaterialSoundSpeed = material_speed;
            if (this.FocalLaw.ChannelAT != null)
                this.FocalLaw.ChannelAT.MaterialSoundSpeed = material_speed;

            if (this.FocalLaw.ChannelFW.RXProbe != null)
            {
                switch (this.FocalLaw.ChannelFW.RXProbe.Wave)
                {
                    case mutKernel.WaveType.LONGITUDINAL:
                        this.FocalLaw.ProjectFW.Piece.Parts(0).LongitudinalWaveVelocity = v2;
                        if (this.FocalLaw.ProjectAT != null)
                            this.FocalLaw.ProjectAT.Piece.Parts(0).LongitudinalWaveVelocity = v2;
                        break;

                    case mutKernel.WaveType.LONGITUDINAL_FOCUSED:
                        this.FocalLaw.ProjectFW.Piece.Parts(0).LongitudinalWaveVelocity = v2;
                        if (this.FocalLaw.ProjectAT != null)
                            this.FocalLaw.ProjectAT.Piece.Parts(0).LongitudinalWaveVelocity = v2;
                        break;

                    case mutKernel.WaveType.SHEAR:
                        this.FocalLaw.ProjectFW.Piece.Parts(0).ShearWaveVelocity = v2;
                        if (this.FocalLaw.ProjectAT != null)
                            this.FocalLaw.ProjectAT.Piece.Parts(0).ShearWaveVelocity = v2;
                        break;

                    case mutKernel.WaveType.SURFACE_COMBINED:
                        this.FocalLaw.ProjectFW.Piece.Parts(0).LongitudinalWaveVelocity = v2;
                        if (this.FocalLaw.ProjectAT != null)
                            this.FocalLaw.ProjectAT.Piece.Parts(0).LongitudinalWaveVelocity = v2;
                        break;

                    case mutKernel.WaveType.LAMB_SYMMETRIC:
                        this.FocalLaw.ProjectFW.Piece.Parts(0).LongitudinalWaveVelocity = v2;
                        if (this.FocalLaw.ProjectAT != null)
                            this.FocalLaw.ProjectAT.Piece.Parts(0).LongitudinalWaveVelocity = v2;
                        break;

                    default:
                        this.FocalLaw.ProjectFW.Piece.Parts(0).LongitudinalWaveVelocity = v2;
                        if (this.FocalLaw.ProjectAT != null)
                            this.FocalLaw.ProjectAT.Piece.Parts(0).LongitudinalWaveVelocity = v2;
                        break;
                }
            }
            else
            {
                this.FocalLaw.ProjectFW.Piece.Parts(0).LongitudinalWaveVelocity = v2;
                if (this.FocalLaw.ProjectAT != null)
                    this.FocalLaw.ProjectAT.Piece.Parts(0).LongitudinalWaveVelocity = v2;
            }

            // Without the interface gate, the delay absorbs the origin change: at v2 6000000,
            // moving the origin from 10 to 16 adds 1e9 / 6000000 * 6 = 1000 to the correction.
            // This must run before the origin is replaced, because it reads the old origin.
            if (!InterfaceGate)
                this.DelayCorrection = Convert.ToInt32(Math.Round(this.DelayCorrection + ((1000000000.0 / v2) * (newCalSoundPathOrigin - this.SoundPathOrigin))));


            // With the interface gate on, only the origin moves and the delay correction stays as
            // it is.
            this.SoundPathOrigin = newCalSoundPathOrigin;

            // The post-trigger is reprogrammed, then the FW, AT and RAW mappings are rebuilt from
            // the new origin and delay.
            if (!InterfaceGate)
                this.ProgramPostTrigger();

            this.UpdateCalSoundPathOrigin();

            this.AdaptRaw();
        }
        #endregion

        /// <summary>
        /// Intenta configurar un valor de desplazamiento de distinto al actual sin que de error en caso de superar los lmites... 
        /// Pone el desplazamiento al valor mu00e1ximo o mu00ednimo segu00fan el lu00edmite de u00f9nidades que admite la tarjeta.
        /// </summary>
        public bool TrySetDelayCorrection(int newDelayCorrection)
        {
            // Applies the same limits as the DelayCorrection setter, but reports whether clamping
            // happened. For example, base 1000 and a request of -3000 store -1000 and return
            // false.
            bool setCorrectly = true;

            if ((this.BaseDelay + newDelayCorrection) < 0)
            {
                setCorrectly = false;
                newDelayCorrection = -(int)this.BaseDelay;
            }
            else if ((this.BaseDelay + newDelayCorrection) > ivF1ShotCalibration.MAX_TOTAL_DELAY_NS)
            {
                setCorrectly = false;
                newDelayCorrection = (int)(ivF1ShotCalibration.MAX_TOTAL_DELAY_NS - BaseDelay);
            }

            // The clamped value is already in range, so the setter's own clamp changes nothing;
            // the card and the origin mapping are then updated.
            this.DelayCorrection = newDelayCorrection;
            this.ProgramPostTrigger();
            this.UpdateCalSoundPathOrigin();
            return setCorrectly;
        }

        /// <summary>
        /// Configura una puerta software para el procedimiento de calibraciu00f3n. (Eje Z donde se buscan los picos segu00fan start y end. Del resto no hace caso)
        /// </summary>
        public void SetCalibrationGateDepth(double startDepth, double endDepth, double threshold, ivF1AutomaticCalibrationGateCriterium criterium)
        {
            // Only one calibration gate exists at a time; an existing one is deleted from the
            // electronic system first.
            if (this.m_current_calibration_sw_gate != null)
            {
                this.ClearCalibrationGate();
            }

            // The criterion chooses how UpdateCalibrationGateEchoes picks the peak from the gate
            // samples.
            this.m_calibration_gate_criterium = criterium;

            mutKernel.mutUnit sound_path_unit = this.m_channel.SoundPathUnit;
            mutKernel.mutUnit amplitude_unit = this.m_channel.AmplitudeUnit;

            // On a bipolar FW channel the amplitude window becomes -threshold..threshold;
            // otherwise it is 0..threshold.
            double min = (this.m_channel.Scan.Shots[m_shot_index].FocalLawRX as ivF1FocalLaw).ChannelFW.Bipolar ? -threshold : 0;

            // Depths are divided by OrientationZ before conversion, so with Z 0.8 the depths 8..16
            // become a sound-path range of 10..20. The gate is kept so that ClearCalibrationGate
            // can delete it.
            this.m_current_calibration_sw_gate = this.m_electronic_system.AddNewGateSW(this.m_channel, this.FocalLaw.ChannelFW.ConvertSoundPathToBase(startDepth / this.OrientationZ, sound_path_unit), this.FocalLaw.ChannelFW.ConvertSoundPathToBase(endDepth / this.OrientationZ, sound_path_unit), this.FocalLaw.ChannelFW.ConvertAmplitudeToUnit(min, amplitude_unit), this.FocalLaw.ChannelFW.ConvertAmplitudeToUnit(threshold, amplitude_unit), this.m_shot_index);
        }

        /// <summary>
        /// Configura una puerta software para el procedimiento de calibraciu00f3n. (Eje Z donde se buscan los picos segu00fan start y end. Del resto no hace caso)
        /// </summary>
        public void SetCalibrationGateDistance(double startDistance, double endDistance, double threshold, ivF1AutomaticCalibrationGateCriterium criterium)
        {
            if (this.m_current_calibration_sw_gate != null)
            {
                this.ClearCalibrationGate();
            }

            this.m_calibration_gate_criterium = criterium;

            mutKernel.mutUnit sound_path_unit = this.m_channel.SoundPathUnit;
            mutKernel.mutUnit amplitude_unit = this.m_channel.AmplitudeUnit;

            double min = (this.m_channel.Scan.Shots[m_shot_index].FocalLawRX as ivF1FocalLaw).ChannelFW.Bipolar ? -threshold : 0;

            // Distances are already sound path, so they are converted to base units without the
            // orientation step.
            this.m_current_calibration_sw_gate = this.m_electronic_system.AddNewGateSW(this.m_channel, this.FocalLaw.ChannelFW.ConvertSoundPathToBase(startDistance, sound_path_unit), this.FocalLaw.ChannelFW.ConvertSoundPathToBase(endDistance, sound_path_unit), this.FocalLaw.ChannelFW.ConvertAmplitudeToUnit(min, amplitude_unit), this.FocalLaw.ChannelFW.ConvertAmplitudeToUnit(threshold, amplitude_unit), this.m_shot_index);
        }

        /// <summary>
        /// Elimina la puerta software creada para la calibraciu00f3n.
        /// </summary>
        public void ClearCalibrationGate()
        {
            if (this.m_current_calibration_sw_gate != null)
            {
                this.m_electronic_system.DeleteGateSW(this.m_channel, this.m_shot_index, this.m_current_calibration_sw_gate);
                // The reference is cleared so that a later Set or Clear call does not delete the
                // same gate again.
                this.m_current_calibration_sw_gate = null;
            }
        }

        /// <summary>
        /// Actualiza los ecos que se encuentren dentro de la puerta g1 del disparo en el procedimiento de calibraciu00f3n.
        /// </summary>
        public void UpdateCalibrationGateEchoes()
        {
            // Without a calibration gate both echoes stay as they are.
            if (this.m_current_calibration_sw_gate == null)
                return;

            // The row at index 2 of the per-frame arrays is the one searched; the length check
            // below makes sure it exists.
            const int cursorG1 = 2;

            float[][] amplitudes;
            float[][] distances;
            int[][] frames;
            uint[] channels;
            bool[] hasAlarms;

            // The shot index is passed as the channel selector of the signal request.
            mutKernel.mutReconstructerManager.GetSignalParameters sig_params = new mutKernel.mutReconstructerManager.GetSignalParameters() { Frame = uint.MaxValue, Channel = (uint)m_shot_index, IdImage = -1, StretchedSamples = 0 };
            ((mutKernel.mutProject)this.m_focal_law.ProjectFW).ReconstructerManager.GetSignalFrame(ref sig_params, out amplitudes, out distances, out frames, out channels, out hasAlarms);

            // When no signal or fewer than three rows come back, the current echo keeps its
            // previous value.
            if ((amplitudes != null) && (amplitudes.Length > 2))
            {
                // The search starts from amplitude 0, so MAX_POSITIVE only accepts samples above
                // zero and MAX_NEGATIVE only samples below zero. For samples 0.2, 0.7 and -0.9 the
                // picks are 0.7, -0.9 and 0.9 (absolute).
                mutKernel.mutEcho lastEcho = new mutKernel.mutEcho() { Amplitude = 0 };
                // Cleared first, so a frame with no qualifying sample leaves no current echo.
                m_current_echo = null;
                bool foundAnother = false;

                switch (m_calibration_gate_criterium)
                {
                    case ivF1AutomaticCalibrationGateCriterium.MAX_POSITIVE:
                        // The comparison is strict, so among equal peaks the first sample wins.
                        for (int i = 0; i < amplitudes[cursorG1].Length; i++)
                        {
                            if (amplitudes[cursorG1][i] > lastEcho.Amplitude)
                            {
                                foundAnother = true;
                                lastEcho = new mutKernel.mutEcho() { Amplitude = amplitudes[cursorG1][i], Time = distances[cursorG1][i] };
                            }
                        }
                        break;

                    case ivF1AutomaticCalibrationGateCriterium.MAX_NEGATIVE:
                        for (int i = 0; i < amplitudes[cursorG1].Length; i++)
                        {
                            if (amplitudes[cursorG1][i] < lastEcho.Amplitude)
                            {
                                foundAnother = true;
                                lastEcho = new mutKernel.mutEcho() { Amplitude = amplitudes[cursorG1][i], Time = distances[cursorG1][i] };
                            }
                        }
                        break;

                    case ivF1AutomaticCalibrationGateCriterium.MAX_ABSOLUTE:
                        for (int i = 0; i < amplitudes[cursorG1].Length; i++)
                        {
                            if (Math.Abs(amplitudes[cursorG1][i]) > Math.Abs(lastEcho.Amplitude))
                            {
                                foundAnother = true;
                                // MAX_ABSOLUTE stores the magnitude, so its echo amplitude is
                                // never negative.
                                lastEcho = new mutKernel.mutEcho() { Amplitude = Math.Abs(amplitudes[cursorG1][i]), Time = distances[cursorG1][i] };
                            }
                        }
                        break;
                }
                if (foundAnother)
                    m_current_echo = lastEcho;
            }

            // The first frame's echo is taken as it is, even when null. After that, an echo
            // replaces the accumulated one only when it is better under the same criterion.
            if (m_dynamic_echo)
            {
                if (!m_accumulated_echo.HasValue)
                {
                    // If the current echo is null, the accumulated echo stays null and the next
                    // frame is tried again.
                    m_accumulated_echo = m_current_echo;
                }
                else
                {
                    if (m_current_echo.HasValue)
                    {
                        switch (m_calibration_gate_criterium)
                        {
                            case ivF1AutomaticCalibrationGateCriterium.MAX_POSITIVE:
                                if (m_current_echo.Value.Amplitude > m_accumulated_echo.Value.Amplitude)
                                    m_accumulated_echo = m_current_echo;
                                break;

                            case ivF1AutomaticCalibrationGateCriterium.MAX_NEGATIVE:
                                if (m_current_echo.Value.Amplitude < m_accumulated_echo.Value.Amplitude)
                                    m_accumulated_echo = m_current_echo;
                                break;

                            case ivF1AutomaticCalibrationGateCriterium.MAX_ABSOLUTE:
                                if (Math.Abs(m_current_echo.Value.Amplitude) > Math.Abs(m_accumulated_echo.Value.Amplitude))
                                    m_accumulated_echo = m_current_echo;
                                break;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Turning detection on clears the accumulated echo; turning it off stops updates but
        /// leaves the last accumulated echo readable.
        /// </summary>
        public void EnableDynamicEcho(bool enable)
        {
            if (enable)
            {
                m_accumulated_echo = null;
                this.m_dynamic_echo = true;
            }
            else
            {
                this.m_dynamic_echo = false;
            }
        }

        public uint ConvertToCB(double amplitude)
        {
            // The magnitude is used, so -45 and 45 convert alike.
            amplitude = Math.Abs(amplitude);

            mutKernel.mutUnit amplitude_unit = this.m_channel.AmplitudeUnit;

            switch (amplitude_unit.SubType)
            {
                case mutKernel.mutUnit.SubTypeUnit.SUBTYPEUNIT_NORMALIZED:
                    // Normalized and percentage units are scaled by ten and rounded: 45.3 becomes
                    // 453.
                    return Convert.ToUInt32(Math.Round(amplitude * 10));

                case mutKernel.mutUnit.SubTypeUnit.SUBTYPEUNIT_PERCENTAGE:
                    return Convert.ToUInt32(Math.Round(amplitude * 10));

                default:
                    uint value;

                    try
                    {
                        // Other units use 200 * log10: 10 gives 200 and 1 gives 0. Values below 1,
                        // including 0, give a negative or infinite result that ToUInt32 rejects;
                        // the catch turns that into 0.
                        value = Convert.ToUInt32(Math.Round(200.0 * Math.Log10(amplitude)));
                    }
                    catch
                    {
                        value = 0;
                    }
                    return value;
            }
        }

        /// <summary>
        /// Converts the channel's sound-path unit to base units, then to ns at the FW speed, halved
        /// for wedge techniques. For example, 30 at 6000000 gives 5000, and so does 30 at 12000000
        /// with a wedge. Results outside Int32 range throw OverflowException.
        /// </summary>
        public int ConvertSoundPathUnitToNs(double valueInSoundPathUnit)
        {
            mutKernel.mutUnit sound_path_unit = this.m_channel.SoundPathUnit;

            double valueInMM = sound_path_unit.ConvertToBase(valueInSoundPathUnit);

            double v2 = this.m_focal_law.ChannelFW.MaterialSoundSpeed;
            switch (m_focal_law.ChannelFW.CalibrationTechnique)
            {
                case ivKernel.ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE_REFERENCE:
                    v2 /= 2;
                    break;

                case ivKernel.ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE:
                    v2 /= 2;
                    break;
            }


            return Convert.ToInt32(Math.Round(valueInMM * 1000000000.0 / v2));
        }

        /// <summary>
        /// Plain unit conversion into base units; no speed is involved.
        /// </summary>
        public double ConvertSoundPathUnitToMM(double d)
        {
            mutKernel.mutUnit sound_path_unit = this.m_channel.SoundPathUnit;
            return sound_path_unit.ConvertToBase(d);
        }

        /// <summary>
        /// Inverse of ConvertSoundPathUnitToMM.
        /// </summary>
        public double ConvertMMToSoundPathUnit(double d)
        {
            mutKernel.mutUnit sound_path_unit = this.m_channel.SoundPathUnit;
            return sound_path_unit.ConvertFromBase(d);
        }

        /// <summary>
        /// Same as ConvertSoundPathUnitToNs for a value already in base units.
        /// </summary>
        public int ConvertMMToNs(double valueInMM)
        {
            double v2 = this.m_focal_law.ChannelFW.MaterialSoundSpeed;

            switch (m_focal_law.ChannelFW.CalibrationTechnique)
            {
                case ivKernel.ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE_REFERENCE:
                    v2 /= 2;
                    break;

                case ivKernel.ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE:
                    v2 /= 2;
                    break;
            }

            return Convert.ToInt32(Math.Round(valueInMM * 1000000000.0 / v2));
        }

        /// <summary>
        /// Inverse of ConvertMMToNs: 5000 ns at 6000000 gives 30.
        /// </summary>
        public double ConvertNsToMM(int ns)
        {
            double v2 = this.m_focal_law.ChannelFW.MaterialSoundSpeed;

            switch (m_focal_law.ChannelFW.CalibrationTechnique)
            {
                case ivKernel.ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE_REFERENCE:
                    v2 /= 2;
                    break;

                case ivKernel.ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE:
                    v2 /= 2;
                    break;
            }

            return ns * v2 / 1000000000.0;
        }

        /// <summary>
        /// ConvertNsToMM followed by conversion into the channel's sound-path unit.
        /// </summary>
        public double ConvertNsToSoundPathUnit(int ns)
        {
            double v2 = this.m_focal_law.ChannelFW.MaterialSoundSpeed;

            switch (m_focal_law.ChannelFW.CalibrationTechnique)
            {
                case ivKernel.ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE_REFERENCE:
                    v2 /= 2;
                    break;

                case ivKernel.ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE:
                    v2 /= 2;
                    break;
            }

            double valueInMM = ns * v2 / 1000000000.0;
            mutKernel.mutUnit sound_path_unit = this.m_channel.SoundPathUnit;
            return sound_path_unit.ConvertFromBase(valueInMM);
        }


        /// <summary>
        /// Aplica a la tarjeta el valor de ganancia de correcciu00f3n actual (dB)
        /// </summary>
        public void ProgramGainCorrection()
        {
            // The pending decibel value goes to tenths and is capped at MAX_CORRECTION_GAIN_DB *
            // 10 = 400. For example, 12.34 becomes 123 and 45 becomes 400. A negative gain of
            // -0.05 dB or below makes ToUInt32 throw.
            uint value = Convert.ToUInt32(Math.Round(this.m_gain_correction_db * 10));
            // Only the programmed value is capped; the pending decibel field keeps the uncapped
            // number, while the GainCorrection getter shows the capped one.
            this.m_focal_law.FocalLaw.CorrectionGain = (value > MAX_CORRECTION_GAIN_DB * 10) ? MAX_CORRECTION_GAIN_DB * 10 : value;

            this.m_focal_law.FocalLaw.ProgramCorrectionGain(this.m_focal_law.FocalLaw.CorrectionGain);
        }

        /// <summary>
        /// Aplica a la tarjeta el valor del post trigger actual (el valor actual del retardo total)
        /// </summary>
        public void ProgramPostTrigger()
        {
            // The total delay is stored on the focal law before it is sent, because
            // UpdateCalSoundPathOrigin reads PostTrigger from there.
            this.m_focal_law.FocalLaw.PostTrigger = (uint)(this.m_focal_law.BaseDelay + this.m_focal_law.DelayCorrection);
            this.m_focal_law.FocalLaw.ProgramPostTrigger(this.m_focal_law.FocalLaw.PostTrigger);
        }

        /// <summary>
        /// Posiciu00f3n del cursor 1 en muestras
        /// </summary>
        public double GetSampleCursor1()
        {
            // The cursor's sample position is looked up for the cursor's current measurement mode.
            return FocalLaw.ChannelFW.MeasuresCursor1Samples[(int)FocalLaw.ChannelFW.Cursor1Mode];
        }

        /// <summary>
        /// Posiciu00f3n del cursor 2 en muestras
        /// </summary>
        public double GetSampleCursor2()
        {
            return FocalLaw.ChannelFW.MeasuresCursor2Samples[(int)FocalLaw.ChannelFW.Cursor2Mode];
        }

        /// <summary>
        /// The halving here depends on the RAW channel's calibration technique, not on the FW
        /// channel's.
        /// </summary>
        public void AdaptRaw()
        {
            double v2 = this.SoundVelocity * 1000;
            switch (ChannelRAW.CalibrationTechnique)
            {
                case ivKernel.ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE_REFERENCE:
                    v2 /= 2;
                    break;

                case ivKernel.ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE:
                    v2 /= 2;
                    break;
            }

            double sample1;
            // This checks the focal law's hardware interface gate, not the InterfaceGate property.
            // When the gate is off, the origin is moved back by the path covered during the total
            // delay: origin 10, v2 6000000 and a total of 1000 give 10 - 6 = 4.
            if (this.FocalLaw.InterfaceGate.EnableHW)
                sample1 = this.SoundPathOrigin;
            else
                sample1 = this.SoundPathOrigin + (v2 * -(this.FocalLaw.DelayCorrection + this.FocalLaw.BaseDelay)) / 1000000000.0;

            // The RAW channel is calibrated with the unhalved speed, the adjusted origin and a
            // first sample of 0.
            this.FocalLaw.CalibrateRAWOneEcho(this.SoundVelocity * 1000, sample1, 0, true);
        }


        /// <summary>
        /// Sends the unhalved speed to the FW and AT channels, and the speed halved for wedge
        /// techniques to the first piece part and the sound-path resolution. It raises no
        /// notification; the callers do that.
        /// </summary>
        private void SetSoundVelocity(double material_speed)
        {
            double val = material_speed;

            switch (m_focal_law.ChannelFW.CalibrationTechnique)
            {
                case ivKernel.ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE_REFERENCE:
                    val /= 2;
                    break;

                case ivKernel.ivACQChannel.CALIBRATION_TECHNIQUE.WEDGE:
                    val /= 2;
                    break;
            }

            this.m_focal_law.ChannelFW.MaterialSoundSpeed = material_speed;
            if (this.m_focal_law.ChannelAT != null)
                this.m_focal_law.ChannelAT.MaterialSoundSpeed = material_speed;

            if (this.m_focal_law.ChannelFW.RXProbe != null)
            {
                switch (this.m_focal_law.ChannelFW.RXProbe.Wave)
                {
                    case mutKernel.WaveType.LONGITUDINAL:
                        this.m_focal_law.ProjectFW.Piece.Parts(0).LongitudinalWaveVelocity = val;
                        if (this.m_focal_law.ProjectAT != null)
                            this.m_focal_law.ProjectAT.Piece.Parts(0).LongitudinalWaveVelocity = val;
                        break;

                    case mutKernel.WaveType.LONGITUDINAL_FOCUSED:
                        this.m_focal_law.ProjectFW.Piece.Parts(0).LongitudinalWaveVelocity = val;
                        if (this.m_focal_law.ProjectAT != null)
                            this.m_focal_law.ProjectAT.Piece.Parts(0).LongitudinalWaveVelocity = val;
                        break;

                    case mutKernel.WaveType.SHEAR:
                        this.m_focal_law.ProjectFW.Piece.Parts(0).ShearWaveVelocity = val;
                        if (this.m_focal_law.ProjectAT != null)
                            this.m_focal_law.ProjectAT.Piece.Parts(0).ShearWaveVelocity = val;
                        break;

                    case mutKernel.WaveType.SURFACE_COMBINED:
                        this.m_focal_law.ProjectFW.Piece.Parts(0).LongitudinalWaveVelocity = val;
                        if (this.m_focal_law.ProjectAT != null)
                            this.m_focal_law.ProjectAT.Piece.Parts(0).LongitudinalWaveVelocity = val;
                        break;

                    case mutKernel.WaveType.LAMB_SYMMETRIC:
                        this.m_focal_law.ProjectFW.Piece.Parts(0).LongitudinalWaveVelocity = val;
                        if (this.m_focal_law.ProjectAT != null)
                            this.m_focal_law.ProjectAT.Piece.Parts(0).LongitudinalWaveVelocity = val;
                        break;

                    default:
                        this.m_focal_law.ProjectFW.Piece.Parts(0).LongitudinalWaveVelocity = val;
                        if (this.m_focal_law.ProjectAT != null)
                            this.m_focal_law.ProjectAT.Piece.Parts(0).LongitudinalWaveVelocity = val;
                        break;
                }
            }
            else
            {
                this.m_focal_law.ProjectFW.Piece.Parts(0).LongitudinalWaveVelocity = val;
                if (this.m_focal_law.ProjectAT != null)
                    this.m_focal_law.ProjectAT.Piece.Parts(0).LongitudinalWaveVelocity = val;
            }


            // Sound path per sample at this speed: 6000000 at frequency 100 gives 0.06.
            double soundPathResolutionFW = val / (this.m_focal_law.ChannelFW.DigitalizationFrequency * 1000.0 * 1000.0);

            this.m_focal_law.ChannelFW.CalSoundPathResolution = soundPathResolutionFW;
            if (this.m_focal_law.ChannelAT != null)
                this.m_focal_law.ChannelAT.CalSoundPathResolution = soundPathResolutionFW;
        }


        #region Logica eventos INotifyPropertyChanged
        /// <summary>
        /// Accessors written by hand over m_property_changed, which NotifyPropertyChanged invokes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                m_property_changed = (PropertyChangedEventHandler)System.Delegate.Combine(m_property_changed, value);
            }
            remove
            {
                m_property_changed = (PropertyChangedEventHandler)System.Delegate.Remove(m_property_changed, value);
            }
        }
        #endregion


        /// <summary>
        /// Handler signature for SoundPathOriginChanged: the calibration that changed and the
        /// origin just assigned.
        /// </summary>
        public delegate void ivF1ShotCalibrationSoundPathOriginChanged(ivF1ShotCalibration sender, double newValue);
    }
}
