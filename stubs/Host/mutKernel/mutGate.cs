// Stand-in for the host application's framework (mutKernel): gates and echoes.
using System;
using System.Drawing;

namespace mutKernel
{
    public class mutGate
    {
        public static Color[] PredefinedColors = new Color[] { Color.Red, Color.Lime, Color.Blue, Color.Yellow, Color.Magenta, Color.Cyan, Color.Orange, Color.White };

        public mutGate() { }

        public mutGate(mutGate other)
        {
            EnableHW = other.EnableHW; EnableSW = other.EnableSW; EchoesNumber = other.EchoesNumber;
            Start = other.Start; End = other.End; UpperThreshold = other.UpperThreshold; LowerThreshold = other.LowerThreshold;
            Polarity = other.Polarity; Color = other.Color; Fill = other.Fill; FillColor = other.FillColor;
        }

        public bool EnableHW { get; set; }
        public bool EnableSW { get; set; }
        public uint EchoesNumber { get; set; }
        public double Start { get; set; }
        public double End { get; set; }
        public double UpperThreshold { get; set; }
        public double LowerThreshold { get; set; }
        public PolarityType Polarity { get; set; }
        public Color Color { get; set; }
        public bool Fill { get; set; }
        public Color FillColor { get; set; }

        public enum PolarityType
        {
            POSITIVE = 0,
            NEGATIVE = 1,
            BOTH = 2,
        }
    }

    public class mutSWGate : mutGate
    {
        public mutSWGate() { IndexGateStartSynchronization = -1; IndexGateEndSynchronization = -1; SynchronizationType = SynchronizationOfGates.NONE; EchoLossOfSyncStartOfGate = EchoLossOfSynchronization.NONE; EchoLossOfSyncEndOfGate = EchoLossOfSynchronization.NONE; }

        public double MSE { get; set; }
        public Detection DetectionType { get; set; }
        public SynchronizationOfGates SynchronizationType { get; set; }
        public EchoLossOfSynchronization EchoLossOfSyncStartOfGate { get; set; }
        public EchoLossOfSynchronization EchoLossOfSyncEndOfGate { get; set; }
        public int IndexGateStartSynchronization { get; set; }
        public int IndexGateEndSynchronization { get; set; }
        public uint SelectedEchoes { get; set; }
        public bool GateEchoesEnabled { get; set; }
        public double Gap { get; set; }
        public uint RejectedValuesNumber { get; set; }
        public uint PreviousValuesBwEchoNumber { get; set; }

        public enum Detection
        {
            DETECTION_NONE = -1,
            Threshold_Crossing = 0,
            Peak,
            Maximum,
            Minimum,
            First_Peak,
            First_Maximum,
            First_Minimum,
            SLOPE_VALUE,
            SLOPE_MAXIMUM,
            SLOPE_MINIMUM,
        }
        public enum EchoLossOfSynchronization
        {
            NONE = -1,
            BACKWALL = 0,
        }
        public enum SynchronizationOfGates
        {
            NONE = -1,
            START = 0,
            END,
            START_AND_END,
        }
    }

    public class mutInterfaceGate : mutGate
    {
        public bool Enable { get; set; }
        public double SoundPathOrigin { get; set; }
        public double SoundPathResolution { get; set; }
        public double AmplitudeOrigin { get; set; }
        public double AmplitudeResolution { get; set; }
        public double SamplingFrequency { get; set; }
        public double DigitalizationFrequency { get; set; }
        public double MaterialVelocity { get; set; }
        public int MinCodeSP { get; set; }
        public int MaxCodeSP { get; set; }
    }

    public struct mutEcho
    {
        public double Amplitude { get; set; }
        public double Time { get; set; }
        public double Sample { get; set; }
    }
}
