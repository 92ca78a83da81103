/*
 * Wraps the kernel's generic system-specific settings store and exposes its "CalibrationPRFLimit"
 * entry as a nullable double with property-grid attributes. The value is kept as invariant-culture
 * text, and an empty entry means no limit. Implicit conversions in both directions let the wrapper
 * stand in for the kernel object. Converting back returns the wrapped store itself, so writes made
 * through the wrapper land in that store.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using mutKernel;
using ivF1Commands;
using System.Xml.Serialization;

namespace ivF1
{
    public class ivF1SpecificSettings
        {
        /// <summary>
        /// The underlying store; every read and write of the limit goes through it.
        /// </summary>
        private readonly ivKernel.ivAcquisitionUTAdditionalSettings.ivAcquisitionSystemSpecificSettings m_settings;   

        [ReadOnly(false)]
        [Category("Calibration")]
        [DisplayName("Calibration PRF Limit")]
        [XmlIgnore]
        [Browsable(true)]
        [Description("Calibration PRF Limit. Empty if not limited")]
        public Double? CalibrationPRFLimit
            {
            get
                {
                // A null or empty entry reads as null. Any other entry is parsed with the
                // invariant culture, so "25.5" reads the same whatever the system locale, and
                // non-numeric text throws FormatException.
                string value = m_settings.GetEntry("CalibrationPRFLimit");
                if (string.IsNullOrEmpty(value))
                    return null;
                return Double.Parse(value,CultureInfo.InvariantCulture);
                }
            // Writing null stores an empty string, which removes the limit.
            set { m_settings.SetEntry("CalibrationPRFLimit", value.HasValue ? value.Value.ToString(CultureInfo.InvariantCulture) : string.Empty); }
            }

            #region constructors

            /// <summary>
            /// Creates a fresh store named "ivF1" with a limit of 25.
            /// </summary>
            public ivF1SpecificSettings()
            {
            m_settings = new ivKernel.ivAcquisitionUTAdditionalSettings.ivAcquisitionSystemSpecificSettings();
            m_settings.EquipmentName = "ivF1";
            CalibrationPRFLimit = 25.0;
            }

        /// <summary>
        /// A null argument gives a fresh "ivF1" store but, unlike the parameterless constructor, no
        /// PRF limit. Otherwise the given store is wrapped as is, not copied.
        /// </summary>
        public ivF1SpecificSettings(ivKernel.ivAcquisitionUTAdditionalSettings.ivAcquisitionSystemSpecificSettings settings)
        {
            if (settings == null)
            {
            m_settings = new ivKernel.ivAcquisitionUTAdditionalSettings.ivAcquisitionSystemSpecificSettings();
            m_settings.EquipmentName = "ivF1";
            return;
            }
            m_settings = settings;
        }
        #endregion

        #region public static
        public static ivF1SpecificSettings CreateDefault()
        {
            return new ivF1SpecificSettings();
        }
        #endregion public static

        public static implicit operator ivF1SpecificSettings(ivKernel.ivAcquisitionUTAdditionalSettings.ivAcquisitionSystemSpecificSettings specificSettings)
        {
            return new ivF1SpecificSettings(specificSettings);
        }

        /// <summary>
        /// Needs a non-null wrapper, since it reads the wrapper's field directly.
        /// </summary>
        public static implicit operator ivKernel.ivAcquisitionUTAdditionalSettings.ivAcquisitionSystemSpecificSettings(ivF1SpecificSettings f1Settings)
        {
            return f1Settings.m_settings;
        }

    }
}
