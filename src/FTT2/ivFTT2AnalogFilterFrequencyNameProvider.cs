using System;

namespace ivF1.FTT2
{
    /// <summary>
    /// Names of the FTT2 high-pass analog filter frequencies, in the order of their enum values, so
    /// a list index can be cast straight to the enum (e.g. FTT2_HPAF_0_HZ gives "0 Hz").
    /// </summary>
    public static class ivFTT2AnalogFilterFrequencyNameProvider
    {
        public static string[] GetAllNames()
        {
            string[] names = Enum.GetNames(typeof(F1.FTT2_HIGH_PASS_ANALOG_FILTER_FREQUENCY_T));
            for (int i = 0; i < names.Length; i++)
                names[i] = GetName(names[i]);
            return names;
        }

        private static string GetName(string name)
        {
            if (name.StartsWith("FTT2_HPAF_")) name = name.Substring("FTT2_HPAF_".Length);
            return name.Replace('_', ' ').Replace("KHZ", "kHz").Replace("MHZ", "MHz").Replace("HZ", "Hz");
        }
    }
}
