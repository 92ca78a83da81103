// The plug-in's own command contract (ivF1Commands).
namespace ivF1Commands.Entities
{
    /// <summary>TCG mode of a channel and its reference level.</summary>
    public class ivF1ResponseObjectTCGMode
    {
        public int Mode { get; set; }
        public double ReferenceLevel { get; set; }
    }

    /// <summary>Gain (dB) and delay (sound-path units) of one TCG point.</summary>
    public class ivF1ResponseObjectTCGPointValue
    {
        public double Gain { get; set; }
        public double Delay { get; set; }
    }

    /// <summary>The last A-scan of a shot: amplitudes and their sound paths, sample by sample.</summary>
    public class ivF1ResponseObjectAscan
    {
        public double[] Amplitudes { get; set; }
        public double[] SoundPaths { get; set; }
    }

    /// <summary>One echo found by a gate in the last frame of a shot.</summary>
    public class ivF1ResponseObjectEcho
    {
        public int Gate { get; set; }
        public double Amplitude { get; set; }
        public double SoundPath { get; set; }
    }

    /// <summary>One module of the system.</summary>
    public class ivF1ResponseObjectModule
    {
        public uint Mac { get; set; }
        public int Type { get; set; }
        public uint Id { get; set; }
        public uint FirmwareVersion { get; set; }
    }

    /// <summary>The sound-path unit a channel shows.</summary>
    public class ivF1ResponseObjectCurrentSPUnit
    {
        public string Label { get; set; }
        public int SubType { get; set; }
    }

    /// <summary>The amplitude unit a channel shows.</summary>
    public class ivF1ResponseObjectCurrentAmplitudeUnit
    {
        public string Label { get; set; }
        public int SubType { get; set; }
    }
}
