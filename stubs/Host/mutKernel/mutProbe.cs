// Stand-in for the host application's framework (mutKernel): probes and inspection techniques.
using System;
using System.Collections.Generic;

namespace mutKernel
{
    public enum TechniqueType
    {
        FW = 0,
        AT = 1,
        RAW = 2,
    }

    public enum WaveType
    {
        LONGITUDINAL = 0,
        LONGITUDINAL_WAVE_TYPE = LONGITUDINAL,
        SHEAR = 1,
        TRANSVERSAL = SHEAR,
        SHEAR_WAVE_TYPE = SHEAR,
        TRANSVERSAL_LONGITUDINAL = 2,
        LONGITUDINAL_FOCUSED = TRANSVERSAL_LONGITUDINAL,
        HEADWAVE_WAVE_TYPE = TRANSVERSAL_LONGITUDINAL,
        TRANSVERSAL_SURFACE_LONGITUDINAL = 3,
        SURFACE_COMBINED = TRANSVERSAL_SURFACE_LONGITUDINAL,
        SURFACE_LONGITUDINAL = 4,
        SURFACE_WAVE_TYPE = SURFACE_LONGITUDINAL,
        LAMB_SYMMETRIC = SURFACE_LONGITUDINAL,
        UNKNOWN_WAVE_TYPE = 5,
        UT_RF = UNKNOWN_WAVE_TYPE,
    }

    /// <summary>A part of the inspected piece with its sound velocities (m/s).</summary>
    public class mutPart
    {
        public mutPart() { LongitudinalWaveVelocity = 5920; ShearWaveVelocity = 3250; }

        public double LongitudinalWaveVelocity { get; set; }
        public double ShearWaveVelocity { get; set; }
    }

    public class mutPiece
    {
        private List<mutPart> m_parts = new List<mutPart>() { new mutPart() };

        public string Identifier { get; set; }

        public mutPart Parts(int index) { return m_parts[index]; }
    }

    public class mutProbe
    {
        public mutProbe() { Name = ""; Item = ""; NumCristals = 1; Part = new mutPart(); }

        public int Id { get; set; }
        public string Name { get; set; }
        public string Item { get; set; }
        public double Frequency { get; set; }
        public double AngleLongWave { get; set; }
        public double Skew { get; set; }
        public double MechanicalSkew { get; set; }
        public WaveType Wave { get; set; }
        public mutPart Part { get; set; }
        public uint NumCristals { get; set; }
        public bool IsExample { get; set; }
        public bool Preamplifier { get; set; }

        public bool HasPreamplifier() { return Preamplifier; }
        public bool IsArray() { return NumCristals > 1; }
    }

    public class mutProbeModule
    {
        private List<mutProbe> m_probes = new List<mutProbe>();

        public string Name { get; set; }
        public int ProbesCount { get { return m_probes.Count; } }

        public mutProbe ProbesByIndex(int index) { return m_probes[index]; }
        public void AddProbe(mutProbe probe) { m_probes.Add(probe); }
    }

    /// <summary>The probes known to the application, grouped in modules.</summary>
    public class mutProbeHolder
    {
        private List<mutProbeModule> m_modules = new List<mutProbeModule>();

        public int ProbeModulesCount { get { return m_modules.Count; } }

        public mutProbeModule ProbeModules(int index) { return m_modules[index]; }
        public void AddProbeModule(mutProbeModule module) { m_modules.Add(module); }

        public mutProbe FindProbe(Predicate<mutProbe> match)
        {
            foreach (mutProbeModule module in m_modules)
                for (int i = 0; i < module.ProbesCount; i++)
                    if (match(module.ProbesByIndex(i)))
                        return module.ProbesByIndex(i);
            return null;
        }

        /// <summary>The probe with that id, or null.</summary>
        public mutProbe ProbesById(int id)
        {
            return FindProbe(p => p.Id == id);
        }
    }
}
