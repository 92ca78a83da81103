/*
 * Wraps one ivFPA128M physical channel and exposes its calibration (digital gain, TX and RX
 * delays, disable flag) in user units, with bounds and step sizes enforced. While
 * AutoSetCalibration is true, which is the default, each setter programs the channel on the device
 * at once. Refresh takes a snapshot of the channel's values, which DiscardChanges later restores
 * and reprograms, while CommitChanges only retakes the snapshot. Every setter marks the element as
 * changed, but PropertyChanged is raised only while NotifyChanges is true, and that flag starts
 * false.
 */
namespace ivF1.FPA128M
{
    using System;
    using System.ComponentModel;

    public class ivF1ElementCalibration : INotifyPropertyChanged
    {
        public const uint RX_CALIBRATION_DELAY_STEP_NS = 1;
        public const uint TX_CALIBRATION_DELAY_STEP_NS = 2;
        public const uint MAX_RX_CALIBRATION_DELAY_NS = 200;
        public const uint MAX_TX_CALIBRATION_DELAY_NS = 200;
        public const int MAX_CORRECTION_GAIN_DB = 12;
        /// <summary>
        /// Defaults to false, so no PropertyChanged event fires until a caller turns it on.
        /// </summary>
        private bool m_notify_changes;
        private int m_element_index;
        /// <summary>
        /// Snapshot of the channel taken by Refresh; the gain is kept in the channel's tenths, so
        /// 120 means 12.0.
        /// </summary>
        private bool m_old_disable;
        private uint m_old_calibration_digital_gain;
        private uint m_old_tx_delay;
        private uint m_old_rx_delay;
        private bool m_has_changed;
        private ivFPA128MPhysicalChannel m_physical_channel;
        private ivFPA128M m_fpa128M;
        private PropertyChangedEventHandler m_property_changed;

        /// <summary>
        /// When true, each setter sends the channel to the device immediately; turn it off to batch
        /// several changes and then call Program once.
        /// </summary>
        private bool m_auto_set_calibration = true;

        internal bool HasChanged
        {
            get { return this.m_has_changed; }
        }

        public bool NotifyChanges
        {
            get { return this.m_notify_changes; }
            set { this.m_notify_changes = value; }
        }

        public bool Disable
        {
            get { return m_physical_channel.Disable; }
            set
            {
                m_physical_channel.Disable = value;
                if(m_auto_set_calibration) m_fpa128M.Program(m_physical_channel);
                this.NotifyPropertyChanged("Disable");    
            }
            
        }

        public double CalibrationDigitalGain
        {
            get
            {
                // The channel stores tenths, so e.g. 35 reads as 3.5.
                return m_physical_channel.CalibrationDigitalGain / 10.0;
            }
            set
            {
                // Rounded to tenths and kept within 0..120 (12 dB); e.g. 13.2 dB is stored as 120
                // and -0.5 dB as 0.
                int tmp_value = System.Convert.ToInt32(Math.Round(value * 10));
                if(tmp_value > 120)
                    m_physical_channel.CalibrationDigitalGain = 120;
                else if (tmp_value < 0)
                    m_physical_channel.CalibrationDigitalGain = 0;
                else
                    m_physical_channel.CalibrationDigitalGain = tmp_value;
                if (m_auto_set_calibration) m_fpa128M.Program(m_physical_channel);
                this.NotifyPropertyChanged("CalibrationDigitalGain");
            }
        }

        public uint CalibrationTXDelay
        {
            get
            {
                return Convert.ToUInt32(m_physical_channel.CalibrationTXDelay);
            }
            set
            {
                if (value > MAX_TX_CALIBRATION_DELAY_NS)
                {
                    value = MAX_TX_CALIBRATION_DELAY_NS;
                }
                // Values are clamped to 200 and rounded down to an even number, so e.g. 37 becomes
                // 36 and 250 becomes 200.
                value -= (value % 2);
                m_physical_channel.CalibrationTXDelay = Convert.ToInt32(value);
                if (m_auto_set_calibration) m_fpa128M.Program(m_physical_channel);

                this.NotifyPropertyChanged("CalibrationTXDelay");
            }
        }



        public void Program()
        {
            m_fpa128M.Program(m_physical_channel);
        }

        public uint CalibrationRXDelay
        {
            get
            {
                return Convert.ToUInt32(m_physical_channel.CalibrationRXDelay);
            }
            set
            {
                if (value > MAX_RX_CALIBRATION_DELAY_NS)
                {
                    value = MAX_RX_CALIBRATION_DELAY_NS;
                }
                // With a 1 ns step this leaves the value unchanged, so only the clamp at 200 has
                // an effect.
                value -= (value % RX_CALIBRATION_DELAY_STEP_NS);
                m_physical_channel.CalibrationRXDelay = Convert.ToInt32(value);
                if (m_auto_set_calibration) m_fpa128M.Program(m_physical_channel);
                this.NotifyPropertyChanged("CalibrationRXDelay");
            }
        }

        public uint TotalDelay
        {
            // Sum in ns of the two stored, already stepped delays, so it is at most 400.
            get { return this.CalibrationRXDelay + this.CalibrationTXDelay; }
        }

        public bool AutoSetCalibration
        {
            get { return m_auto_set_calibration; }
            set { m_auto_set_calibration = value; }
        }
        

        #region Constructor
        public ivF1ElementCalibration(ivFPA128M fpa128M, ivFPA128MPhysicalChannel physicalChannel, int elementIndex)
        {
            if (fpa128M == null)
            {
                throw new ArgumentNullException("fpa128M");
            }
            if (physicalChannel == null)
            {
                throw new ArgumentNullException("physicalChannel");
            }
            if (elementIndex < 0)
            {
                throw new ArgumentOutOfRangeException("elementIndex");
            }
            m_fpa128M = fpa128M;
            m_physical_channel = physicalChannel;
            m_element_index = elementIndex;
            // Snapshot taken at construction, so a discard right after creation restores the
            // channel as it was found.
            this.Refresh();
        }
        #endregion

        #region Hang-Ons

        /// <summary>
        /// Accepting changes means taking the current values as the new baseline; nothing is sent
        /// to the device.
        /// </summary>
        public void CommitChanges()
        {
            this.Refresh();
        }

        public void DiscardChanges()
        {
            // Auto-programming is suspended so that the four restored values reach the device in a
            // single Program call, after which the caller's setting is put back.
            bool tmp_auto = m_auto_set_calibration;
            m_auto_set_calibration = false;
            m_physical_channel.CalibrationDigitalGain = Convert.ToInt32(m_old_calibration_digital_gain);
            m_physical_channel.CalibrationRXDelay = Convert.ToInt32(m_old_rx_delay);
            m_physical_channel.CalibrationTXDelay = Convert.ToInt32(m_old_tx_delay);
            m_physical_channel.Disable = m_old_disable;
            this.NotifyPropertyChanged("CalibrationDigitalGain");
            this.NotifyPropertyChanged("CalibrationRXDelay");
            this.NotifyPropertyChanged("CalibrationTXDelay");
            this.NotifyPropertyChanged("Disable");
            // Cleared after the notifications, because each of them sets the flag again.
            m_has_changed = false;
            this.Program();
            m_auto_set_calibration = tmp_auto;
        }
        #endregion

        #region Change Management

        public void Refresh()
        {
            m_old_calibration_digital_gain = Convert.ToUInt32(m_physical_channel.CalibrationDigitalGain);
            m_old_rx_delay = Convert.ToUInt32(m_physical_channel.CalibrationRXDelay);
            m_old_tx_delay = Convert.ToUInt32(m_physical_channel.CalibrationTXDelay);
            m_old_disable = m_physical_channel.Disable;
            m_has_changed = false;
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Same lock-free compare-and-swap retry as the equalisation event.
                PropertyChangedEventHandler propertyChanged = this.m_property_changed;
                PropertyChangedEventHandler handler2;
                do
                {
                    handler2 = propertyChanged;
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler) System.Delegate.Combine(handler2, value);
                    propertyChanged = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.m_property_changed, handler3, handler2);
                }
                while (propertyChanged != handler2);
            }
            remove
            {
                PropertyChangedEventHandler propertyChanged = this.m_property_changed;
                PropertyChangedEventHandler handler2;
                do
                {
                    handler2 = propertyChanged;
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler) System.Delegate.Remove(handler2, value);
                    propertyChanged = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.m_property_changed, handler3, handler2);
                }
                while (propertyChanged != handler2);
            }
        }

        private void NotifyPropertyChanged(string name)
        {
            // The change flag is set even while notifications are muted, so HasChanged also
            // reflects bulk updates.
            m_has_changed = true;
            if (m_notify_changes)
            {
                if (this.m_property_changed != null)
                {
                    this.m_property_changed(this, new PropertyChangedEventArgs(name));
                }
            }
        }
        #endregion

    }
}
