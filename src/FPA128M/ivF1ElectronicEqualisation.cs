/*
 * Equalises the array elements from measured echoes, giving each element a digital gain and
 * receive/transmit delays so that every echo matches the weakest amplitude and lines up with the
 * latest time of flight. The constructor maps the base class's shots one-to-one onto consecutive
 * ivFPA128M channels starting at firstElement, and wraps each channel in an ivF1ElementCalibration
 * held in Elements, so shot i and element i always share an index. GainElectronicEqualisation and
 * TimeElectronicEqualisation write new values through those wrappers with per-element
 * notifications muted, then raise OnEqualisationChanged once. CommitElementsChanges and
 * DiscardElementsChanges accept or roll back everything written since the last snapshot.
 */
namespace ivF1.FPA128M
{
    using System;

    public class ivF1ElectronicEqualisation : ivF1ScanCalibration
    {
        /// <summary>
        /// Backing delegate for OnEqualisationChanged, which is raised once at the end of each bulk
        /// operation rather than once per element.
        /// </summary>
        private ivF1ScanCalibration.ivF1ScanCalibrationChanged m_equalisation_changed;
        /// <summary>
        /// Holds one wrapper per shot, indexed like the base class's Shots; it is null only until
        /// the constructor body assigns it, which is why other methods check for null.
        /// </summary>
        private System.ComponentModel.BindingList<ivF1ElementCalibration> m_elements;

        /// <summary>
        /// Subscribers receive the equalisation object itself as the argument.
        /// </summary>
        public event ivF1ScanCalibration.ivF1ScanCalibrationChanged OnEqualisationChanged
        {
            // Lock-free subscribe: reads the current delegate, builds the combined one and swaps
            // it in only if no other thread changed the field in the meantime, retrying otherwise;
            // remove works the same way with Delegate.Remove.
            add
            {
                ivF1ScanCalibration.ivF1ScanCalibrationChanged onEqualisationChanged = this.m_equalisation_changed;
                ivF1ScanCalibration.ivF1ScanCalibrationChanged handler2;
                do
                {
                    handler2 = onEqualisationChanged;
                    ivF1ScanCalibration.ivF1ScanCalibrationChanged handler3 = (ivF1ScanCalibration.ivF1ScanCalibrationChanged) Delegate.Combine(handler2, value);
                    onEqualisationChanged = System.Threading.Interlocked.CompareExchange<ivF1ScanCalibration.ivF1ScanCalibrationChanged>(ref this.m_equalisation_changed, handler3, handler2);
                }
                while (onEqualisationChanged != handler2);
            }
            remove
            {
                ivF1ScanCalibration.ivF1ScanCalibrationChanged onEqualisationChanged = this.m_equalisation_changed;
                ivF1ScanCalibration.ivF1ScanCalibrationChanged handler2;
                do
                {
                    handler2 = onEqualisationChanged;
                    ivF1ScanCalibration.ivF1ScanCalibrationChanged handler3 = (ivF1ScanCalibration.ivF1ScanCalibrationChanged) Delegate.Remove(handler2, value);
                    onEqualisationChanged = System.Threading.Interlocked.CompareExchange<ivF1ScanCalibration.ivF1ScanCalibrationChanged>(ref this.m_equalisation_changed, handler3, handler2);
                }
                while (onEqualisationChanged != handler2);
            }
        }

        /// <summary>
        /// The list is created once in the constructor, and the same instance is returned on every
        /// call.
        /// </summary>
        public System.ComponentModel.BindingList<ivF1ElementCalibration> Elements
        {
            get { return this.m_elements; }
        }

        public ivF1ElectronicEqualisation(ivF1 electronicalSystem, ivF1PhysicalChannel channel, ivFPA128M fpa128, int firstElement) : base(electronicalSystem, channel)
        {
            if (fpa128 == null)
            {
                throw new ArgumentNullException("fpa128");
            }
            // firstElement must be a valid channel index, and the run of m_shots.Count channels
            // starting there must fit; e.g. with 128 channels and 16 shots, firstElement may be 0
            // to 112. m_shots is filled by the base constructor, which has already run at this
            // point.
            if ((firstElement < 0) || (firstElement > (fpa128.NumberOfChannels - 1)))
            {
                throw new ArgumentException("firstElement");
            }
            if ((firstElement + this.m_shots.Count) > fpa128.NumberOfChannels)
            {
                throw new ArgumentException("firstElement");
            }
            this.m_fpa128 = fpa128;
            this.m_elements = new System.ComponentModel.BindingList<ivF1ElementCalibration>();
            for (int i = 0; i < this.m_shots.Count; i++)
            {
                // Shot i is bound to channel i + firstElement, while the element index passed is
                // i, which is local to this calibration.
                this.m_elements.Add(new ivF1ElementCalibration(this.m_fpa128, this.m_fpa128.Channels[i + firstElement], i));
            }
            // Takes the current channel values as the baseline that DiscardElementsChanges will
            // restore.
            this.RefreshElements();
        }

        /// <summary>
        /// Committing only re-snapshots each element, so a later discard returns to the values
        /// present now; nothing is sent to the device here.
        /// </summary>
        public void CommitElementsChanges()
        {
            if (this.m_elements != null)
            {
                foreach (ivF1ElementCalibration calibration in this.m_elements)
                {
                    calibration.CommitChanges();
                }
            }
        }

        public void DiscardElementsChanges()
        {
            try
            {
                // Frame writing is switched off while every channel is reset, and is switched back
                // on in the finally block even if a discard throws.
                this.EnableWriteFrames(false);
                if (this.m_elements != null)
                {
                    foreach (ivF1ElementCalibration calibration in this.m_elements)
                    {
                        // Per-element notifications are muted during the rollback and are left
                        // enabled afterwards, whatever they were before; the single
                        // OnEqualisationChanged below stands in for them.
                        calibration.NotifyChanges = false;
                        calibration.DiscardChanges();
                        calibration.NotifyChanges = true;
                    }
                }
                if (this.m_equalisation_changed != null)
                {
                    this.m_equalisation_changed(this);
                }
            }
            finally
            {
                this.EnableWriteFrames(true);
            }
        }

        public bool GainElectronicEqualisation()
        {
            // Find the mimimum amplitude
            uint minimumAmplitude = uint.MaxValue;
            uint[] gains = new uint[this.Shots.Count];
            for (int shotNumber = 0; shotNumber < this.Shots.Count; shotNumber++)
            {
                // Disabled elements are skipped and keep 0 in gains, so they neither set the
                // minimum nor receive a new gain.
                if (!this.Elements[shotNumber].Disable)
                {
                    gains[shotNumber] = this.Shots[shotNumber].ConvertToCB(this.Shots[shotNumber].AccumulatedEcho.Amplitude);
                    if (gains[shotNumber] < minimumAmplitude)
                    {
                        minimumAmplitude = gains[shotNumber];
                    }
                }
            }
            // Correct the gains
            int maximumGain = int.MinValue;
            // Despite the name, this only records whether any new gain came out negative.
            bool is120dbCompatible = true;
            int minimumGain = 0;
            int[] new_gains = new int[this.Shots.Count];
            for (int shotNumber = 0; shotNumber < this.Shots.Count; shotNumber++)
            {
                if (!this.Elements[shotNumber].Disable)
                {
                    // Element gain is held in tenths (×10), so the new value in tenths is the old
                    // one lowered by how far this echo is above the weakest. E.g. with a current
                    // gain of 3.0 dB (30) and amplitudes of 200 and 250, the 200 element keeps 30
                    // and the 250 element gets 30 + 200 − 250 = −20. The arithmetic is done in
                    // double, so the uint difference cannot wrap.
                    new_gains[shotNumber] = Convert.ToInt32(Math.Round((this.Elements[shotNumber].CalibrationDigitalGain * 10.0) + minimumAmplitude - gains[shotNumber]));
                    // A negative gain cannot be stored, because the setter clamps it to 0, so the
                    // set is flagged and the most negative value is tracked so that everything can
                    // be shifted up by it.
                    if (new_gains[shotNumber] < 0)
                    {
                        is120dbCompatible = false;
                        if (new_gains[shotNumber] < minimumGain)
                        {
                            minimumGain = new_gains[shotNumber];
                        }
                    }
                    if (new_gains[shotNumber] > maximumGain)
                    {
                        maximumGain = new_gains[shotNumber];
                    }
                }
            }
            // If 120dB or less
            if (is120dbCompatible)
            {
                // No value is negative here; each one is written back in dB, and the setter clamps
                // anything over 120 tenths to 12.0 dB.
                for (int elementIndex = 0; elementIndex < this.Elements.Count; elementIndex++)
                {
                    if (!this.Elements[elementIndex].Disable)
                    {
                        this.Elements[elementIndex].NotifyChanges = false;
                        this.Elements[elementIndex].CalibrationDigitalGain = new_gains[elementIndex] / 10.0;
                        this.Elements[elementIndex].NotifyChanges = true;
                    }
                }
                if (this.m_equalisation_changed != null)
                {
                    this.m_equalisation_changed(this);
                }
                return true;
            }
            // If more than 120dB and enough room to correct
            if (120 - maximumGain > -minimumGain)
            {
                for (int elementIndex = 0; elementIndex < this.Elements.Count; elementIndex++)
                {
                    this.Elements[elementIndex].NotifyChanges = false;
                    if (!this.Elements[elementIndex].Disable)
                    {
                        this.Elements[elementIndex].CalibrationDigitalGain = (new_gains[elementIndex] - minimumGain) / 10.0;
                    }
                    this.Elements[elementIndex].NotifyChanges = true;
                }
                if (this.m_equalisation_changed != null)
                {
                    this.m_equalisation_changed(this);
                }
                return true;
            }
            // If more than 120dB and NOT enough room to correct
            // Bring the others to 120dB
            for (int elementIndex = 0; elementIndex < this.Elements.Count; elementIndex++)
            {
                this.Elements[elementIndex].NotifyChanges = false;
                if (!this.Elements[elementIndex].Disable)
                {
                    // The shifted values are capped at 120 tenths, so elements that need more
                    // cannot be fully equalised, and false is returned.
                    this.Elements[elementIndex].CalibrationDigitalGain = Math.Min(120, new_gains[elementIndex] - minimumGain) / 10.0;
                }
                this.Elements[elementIndex].NotifyChanges = true;
            }
            if (this.m_equalisation_changed != null)
            {
                this.m_equalisation_changed(this);
            }
            return false;
        }

        /// <summary>
        /// Retakes each element's snapshot from its channel, making the current values the new
        /// rollback baseline.
        /// </summary>
        public void RefreshElements()
        {
            if (this.m_elements != null)
            {
                foreach (ivF1ElementCalibration calibration in this.m_elements)
                {
                    calibration.Refresh();
                }
            }
        }

        public bool TimeElectronicEqualisation()
        {
            // Find the soundpath with longuest time of flight
            double latestTimeOfFlight = int.MinValue;
            double[] timesOfFlight = new double[this.Shots.Count];
            for (int shotNumber = 0; shotNumber < this.Shots.Count; shotNumber++)
            {
                if (!this.Elements[shotNumber].Disable)
                {
                    // Times are converted to ns and multiplied by OrientationZ; disabled elements
                    // keep 0 and are left out when picking the latest.
                    timesOfFlight[shotNumber] = this.Shots[shotNumber].ConvertSoundPathUnitToNs(this.Shots[shotNumber].AccumulatedEcho.Time) * this.Shots[shotNumber].OrientationZ;
                    if (timesOfFlight[shotNumber] > latestTimeOfFlight)
                    {
                        latestTimeOfFlight = timesOfFlight[shotNumber];
                    }
                }
            }
            // Correct the delays
            double timeOfFlightDifference;
            int[] delays = new int[this.Shots.Count];
            int minimumDelay = int.MaxValue;
            for (int shotNumber = 0; shotNumber < this.Shots.Count; shotNumber++)
            {
                // Half the gap to the latest echo is added to the current RX delay. E.g. with a
                // latest time of 100 ns, this echo at 60 ns and RX at 10, Math.Round(10 + 20) =
                // 30; that is divided by OrientationZ and then converted to int, where
                // Convert.ToInt32 rounds halves to even.
                timeOfFlightDifference = (latestTimeOfFlight - timesOfFlight[shotNumber]) / 2;
                if (!this.Elements[shotNumber].Disable)
                {
                    delays[shotNumber] = Convert.ToInt32(Math.Round(this.Elements[shotNumber].CalibrationRXDelay + timeOfFlightDifference) / this.Shots[shotNumber].OrientationZ);
                    if (delays[shotNumber] < minimumDelay)
                    {
                        minimumDelay = delays[shotNumber];
                    }
                }
            }
            for (int shotNumber = 0; shotNumber < this.Shots.Count; shotNumber++)
            {
                timeOfFlightDifference = (latestTimeOfFlight - timesOfFlight[shotNumber]) / 2;
                if (!this.Elements[shotNumber].Disable)
                {
                    // Subtracting the smallest delay makes the smallest enabled delay 0 and every
                    // other one non-negative, so the uint conversions below cannot fail.
                    delays[shotNumber] -= minimumDelay;
                }
            }
            bool timeCorrected = true;
            for (int shotNumber = 0; shotNumber < this.Shots.Count; shotNumber++)
            {
                if (!this.Elements[shotNumber].Disable)
                {
                    this.Elements[shotNumber].NotifyChanges = false;
                    // Delays beyond 200 ns are clamped, and the clamp is reported through a false
                    // return; RX is written at 1 ns resolution.
                    if (delays[shotNumber] > ivF1ElementCalibration.MAX_RX_CALIBRATION_DELAY_NS)
                    {
                        timeCorrected = false;
                        this.Elements[shotNumber].CalibrationRXDelay = Convert.ToUInt32(ivF1ElementCalibration.MAX_RX_CALIBRATION_DELAY_NS);
                    }
                    else
                    {
                        this.Elements[shotNumber].CalibrationRXDelay = Convert.ToUInt32(delays[shotNumber]);
                    }

                    if (delays[shotNumber] > ivF1ElementCalibration.MAX_TX_CALIBRATION_DELAY_NS)
                    {
                        timeCorrected = false;
                        this.Elements[shotNumber].CalibrationTXDelay = Convert.ToUInt32(ivF1ElementCalibration.MAX_TX_CALIBRATION_DELAY_NS);
                    }
                    else
                    {
                        // TX moves in 2 ns steps, so the delay is rounded down: 31 ns gives RX 31
                        // and TX 30.
                        uint temp = Convert.ToUInt32(delays[shotNumber]);
                        this.Elements[shotNumber].CalibrationTXDelay = temp - (temp % ivF1ElementCalibration.TX_CALIBRATION_DELAY_STEP_NS);
                    }
                    if (delays[shotNumber] < minimumDelay)
                    {
                        minimumDelay = delays[shotNumber];
                    }
                    this.Elements[shotNumber].NotifyChanges = true;
                }
            }
            // Raised once, even when some delays were clamped.
            if (this.m_equalisation_changed != null)
            {
                this.m_equalisation_changed(this);
            }
            return timeCorrected;
        }

        
    }

}
