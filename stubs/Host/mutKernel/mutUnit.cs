// Stand-in for the host application's framework (mutKernel): measure units.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace mutKernel
{
    /// <summary>
    /// A measure unit. A value in this unit converts to the base unit as value * ConversionFactorToBase + OrigintToBase.
    /// </summary>
    public class mutUnit
    {
        public mutUnit()
        {
            ConversionFactorToBase = 1;
            Name = "";
            Label = "";
        }

        public uint Id { get; set; }
        public string Name { get; set; }
        public string Label { get; set; }
        public UnitsType Type { get; set; }
        public SubTypeUnit SubType { get; set; }
        public double ConversionFactorToBase { get; set; }
        public double OrigintToBase { get; set; }
        public bool Default { get; set; }
        public bool Protected { get; set; }
        public Formats Format { get; set; }

        /// <summary>The numeric format string of Format ("F0", "F1", "F2").</summary>
        public string FormatLabel
        {
            get
            {
                switch (Format)
                {
                    case Formats.F0F1: return "F1";
                    case Formats.F0F2: return "F2";
                    default: return "F0";
                }
            }
        }

        public double ConvertToBase(double value)
        {
            return value * ConversionFactorToBase + OrigintToBase;
        }

        /// <summary>Reads a value written in this unit (followed by the label when with_label) and converts it to base; 0 when unreadable.</summary>
        public double ConvertToBase(string text, bool with_label)
        {
            string number = (text ?? "").Trim();
            if (with_label && Label.Length > 0 && number.EndsWith(Label))
                number = number.Substring(0, number.Length - Label.Length).Trim();
            double value;
            if (!ivCultureHelper.TryParseDouble(number, out value))
                return 0;
            return ConvertToBase(value);
        }

        public double ConvertFromBase(double value)
        {
            return (value - OrigintToBase) / ConversionFactorToBase;
        }

        public string FromBaseToStringNoLabel(double value)
        {
            return ConvertFromBase(value).ToString(FormatLabel, CultureInfo.InvariantCulture);
        }

        public string FromBaseToString(double value, bool with_label)
        {
            string text = FromBaseToStringNoLabel(value);
            return with_label ? text + " " + Label : text;
        }

        public override string ToString()
        {
            return Label;
        }

        public enum SubTypeUnit
        {
            subUF1Amplitude = 0,
            DB = subUF1Amplitude,
            DECIBEL = subUF1Amplitude,
            Decibel = subUF1Amplitude,
            dB = subUF1Amplitude,
            db = subUF1Amplitude,
            DB_FULL_SCALE = subUF1Amplitude,
            eDB_FSH = subUF1Amplitude,
            SUST_DB_FS = subUF1Amplitude,
            UT_PERCENT_FULLDBPOS = subUF1Amplitude,
            PercentDB = subUF1Amplitude,
            ePercentageFSP = subUF1Amplitude,
            dB_Prefered = subUF1Amplitude,
            UmPa = subUF1Amplitude,
            UT_AMPLITUDE_PERCENTUAL_TO_DECIBEL = subUF1Amplitude,
            subUF1_05Amplitude = 1,
            NNPercentage = subUF1_05Amplitude,
            LINEAL = subUF1_05Amplitude,
            DB_REL = subUF1_05Amplitude,
            DBREF = subUF1_05Amplitude,
            eVOLT = subUF1_05Amplitude,
            VOLTAGE = subUF1_05Amplitude,
            Neper = subUF1_05Amplitude,
            dBperCent = subUF1_05Amplitude,
            eAmplitudedB = subUF1_05Amplitude,
            SUST_DB_AMPLITUDE = subUF1_05Amplitude,
            UT_PERCENT_FULLDBSPAN = subUF1_05Amplitude,
            MPa = subUF1_05Amplitude,
            db_squared = subUF1_05Amplitude,
            PoF = subUF1_05Amplitude,
            ANGLE = subUF1_05Amplitude,
            UT_AMPLITUDE_DECIBEL_TO_PERCENTUAL = subUF1_05Amplitude,
            subUF1PercentageAmplitude = 2,
            Percentage = subUF1PercentageAmplitude,
            PORCENTAGE = subUF1PercentageAmplitude,
            PERCENTAGE = subUF1PercentageAmplitude,
            ePERCENTAGE = subUF1PercentageAmplitude,
            PERCENT = subUF1PercentageAmplitude,
            percent = subUF1PercentageAmplitude,
            PercentFSH = subUF1PercentageAmplitude,
            ePercentageFSH = subUF1PercentageAmplitude,
            PERCENTAGE_FULL_SCALE = subUF1PercentageAmplitude,
            SUST_PC = subUF1PercentageAmplitude,
            UT_PERCENT_ABSOLUTE = subUF1PercentageAmplitude,
            PercentWithoutLimits = subUF1PercentageAmplitude,
            SHINGLE = subUF1PercentageAmplitude,
            SUBTYPEUNIT_PERCENTAGE = subUF1PercentageAmplitude,
            time_percent = subUF1PercentageAmplitude,
            None = subUF1PercentageAmplitude,
            PDF = subUF1PercentageAmplitude,
            UT_AMPLITUDE_DB_TO_LINEAR = subUF1PercentageAmplitude,
            subUF2PathSoundPath = 3,
            UT_SOUNDPATH_POINT1 = subUF2PathSoundPath,
            subUF2PathTime = 4,
            Time = subUF2PathTime,
            TIME = subUF2PathTime,
            time = subUF2PathTime,
            MICROS = subUF2PathTime,
            MICROSECOND = subUF2PathTime,
            SUST_US = subUF2PathTime,
            eUs = subUF2PathTime,
            TimeUnit = subUF2PathTime,
            UT_TIMEPATH_T0 = subUF2PathTime,
            mmmicroseconds = subUF2PathTime,
            subUF2PathSample = 5,
            SAMPLES = subUF2PathSample,
            SAMPLE = subUF2PathSample,
            Sample = subUF2PathSample,
            Samples = subUF2PathSample,
            eSample = subUF2PathSample,
            UT_SAMPLE_USM = subUF2PathSample,
            UT_TIMEPATH_SAMPLE = subUF2PathSample,
            UT_SOUNDPATH_POINT2 = 6,
            SUBTYPEUNIT_NORMALIZED = 7,
        }

        public enum UnitsType
        {
            utAmplitude = 0,
            utSoundPath = 1,
            Velocity = 2,
            MATERIAL_VELOCITY = Velocity,
            LENGTH = 3,
            ANGULAR = 4,
        }

        public enum Formats
        {
            F0 = 0,
            F0F1 = 1,
            F0F2 = 2,
            F0D = 3,
        }
    }

    /// <summary>Index of the units in mutMeasureUnits.Amplitude.</summary>
    public enum AMPLITUDE_TYPE
    {
        AMPLITUDE_TYPE_DB = 0,
        AMPLITUDE_TYPE_PERCENTAGE = 1,
        AMPLITUDE_TYPE_DB_FS = 2,
        AMPLITUDE_TYPE_VOLT = 3,
        AMPLITUDE_TYPE_MILLI_VOLT = 4,
    }

    /// <summary>The units of a planning or project, one list per kind; the first unit flagged Default of a kind is its default.</summary>
    public class mutMeasureUnits
    {
        private List<mutUnit> m_amplitude = new List<mutUnit>();
        private List<mutUnit> m_sound_path = new List<mutUnit>();
        private List<mutUnit> m_velocity = new List<mutUnit>();
        private List<mutUnit> m_length = new List<mutUnit>();
        private List<mutUnit> m_angular = new List<mutUnit>();

        public mutMeasureUnits()
        {
            Add(m_amplitude, mutUnit.UnitsType.utAmplitude, mutUnit.SubTypeUnit.subUF1Amplitude, "decibel", "dB", 1, -100, true);
            Add(m_amplitude, mutUnit.UnitsType.utAmplitude, mutUnit.SubTypeUnit.subUF1PercentageAmplitude, "percentage", "%", 1, 0, false);
            Add(m_amplitude, mutUnit.UnitsType.utAmplitude, mutUnit.SubTypeUnit.subUF1_05Amplitude, "decibel", "-dB", 1, 0, false);
            Add(m_amplitude, mutUnit.UnitsType.utAmplitude, mutUnit.SubTypeUnit.subUF1PercentageAmplitude, "volt", "V", 1, 0, false);
            Add(m_amplitude, mutUnit.UnitsType.utAmplitude, mutUnit.SubTypeUnit.subUF1PercentageAmplitude, "millivolt", "mV", 0.001, 0, false);

            Add(m_sound_path, mutUnit.UnitsType.utSoundPath, mutUnit.SubTypeUnit.subUF2PathSoundPath, "milimeter", "mm", 1, 0, true);
            Add(m_sound_path, mutUnit.UnitsType.utSoundPath, mutUnit.SubTypeUnit.subUF2PathSoundPath, "centimeter", "cm", 10, 0, false);
            Add(m_sound_path, mutUnit.UnitsType.utSoundPath, mutUnit.SubTypeUnit.subUF2PathSoundPath, "micron", "µm", 0.001, 0, false);
            Add(m_sound_path, mutUnit.UnitsType.utSoundPath, mutUnit.SubTypeUnit.subUF2PathSoundPath, "inch", "in", 25.4, 0, false);
            Add(m_sound_path, mutUnit.UnitsType.utSoundPath, mutUnit.SubTypeUnit.subUF2PathSoundPath, "inch/1000", "mils", 0.0254, 0, false);
            Add(m_sound_path, mutUnit.UnitsType.utSoundPath, mutUnit.SubTypeUnit.subUF2PathTime, "microsecond", "µs", 0.000001, 0, false);
            Add(m_sound_path, mutUnit.UnitsType.utSoundPath, mutUnit.SubTypeUnit.subUF2PathTime, "nanosecond", "ns", 0.000000001, 0, false);
            Add(m_sound_path, mutUnit.UnitsType.utSoundPath, mutUnit.SubTypeUnit.subUF2PathSample, "sample", "sample", 1, 0, false);

            // The base velocity is mm/s, as the plug-in computes with it (sound paths in mm, times in s).
            Add(m_velocity, mutUnit.UnitsType.Velocity, mutUnit.SubTypeUnit.subUF2PathSoundPath, "meter/second", "m/s", 1000, 0, true);
            Add(m_velocity, mutUnit.UnitsType.Velocity, mutUnit.SubTypeUnit.subUF2PathSoundPath, "inch/microsecond", "in/µs", 25400000, 0, false);
            Add(m_length, mutUnit.UnitsType.LENGTH, mutUnit.SubTypeUnit.subUF2PathSoundPath, "milimeter", "mm", 1, 0, true);
            Add(m_length, mutUnit.UnitsType.LENGTH, mutUnit.SubTypeUnit.subUF2PathSoundPath, "inch", "in", 25.4, 0, false);
            Add(m_angular, mutUnit.UnitsType.ANGULAR, mutUnit.SubTypeUnit.subUF2PathSoundPath, "degree", "º", 1, 0, true);
            Add(m_angular, mutUnit.UnitsType.ANGULAR, mutUnit.SubTypeUnit.subUF2PathSoundPath, "radian", "rad", 180.0 / Math.PI, 0, false);
        }

        private static void Add(List<mutUnit> list, mutUnit.UnitsType type, mutUnit.SubTypeUnit sub_type, string name, string label, double factor, double origin, bool is_default)
        {
            mutUnit unit = new mutUnit();
            unit.Id = (uint)list.Count;
            unit.Type = type;
            unit.SubType = sub_type;
            unit.Name = name;
            unit.Label = label;
            unit.ConversionFactorToBase = factor;
            unit.OrigintToBase = origin;
            unit.Default = is_default;
            unit.Protected = true;
            unit.Format = mutUnit.Formats.F0F2;
            list.Add(unit);
        }

        public List<mutUnit> Amplitude { get { return m_amplitude; } }
        public List<mutUnit> SoundPath { get { return m_sound_path; } }
        public List<mutUnit> Velocity { get { return m_velocity; } }
        public List<mutUnit> Length { get { return m_length; } }
        public List<mutUnit> Angular { get { return m_angular; } }

        public List<mutUnit> GetUnits(mutUnit.UnitsType type)
        {
            switch (type)
            {
                case mutUnit.UnitsType.utAmplitude: return m_amplitude;
                case mutUnit.UnitsType.utSoundPath: return m_sound_path;
                case mutUnit.UnitsType.Velocity: return m_velocity;
                case mutUnit.UnitsType.LENGTH: return m_length;
                default: return m_angular;
            }
        }

        public mutUnit GetDefault(mutUnit.UnitsType type)
        {
            List<mutUnit> units = GetUnits(type);
            mutUnit unit = units.Find(u => u.Default);
            return unit ?? (units.Count > 0 ? units[0] : null);
        }
    }
}
