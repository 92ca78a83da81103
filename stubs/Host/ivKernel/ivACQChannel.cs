// Stand-in for the host application's framework (ivKernel): acquisition channels and metachannels.
using System;
using mutKernel;

namespace ivKernel
{
    public class ivACQChannel : mutChannel
    {
        /// <summary>
        /// How a channel is calibrated. The calibration panels use the value as the box index: TOFD back wall and
        /// lateral wave are items 4 and 5 of the conventional box, and the values the plug-in sets by itself (NONE and
        /// DELAY_ONLY on array channels, REFERENCEECHO on a new channel) lie inside the boxes.
        /// </summary>
        public enum CALIBRATION_TECHNIQUE
        {
            NONE,
            DELAY_ONLY,
            WEDGE,
            REFERENCEECHO,
            TOFD_BACKWALL,
            TOFD_LATWAVE,
            WEDGE_REFERENCE,
            IMMERSION,
            IMMERSION_REFERENCE,
            TWO_CRYSTAL_PITCH_CATCH,
            KNOWNMATERIALVELOCITY,
            TWOKNOWREFLECTOR,
            KNOWNDELAYLINEMATERIALVELOCITY,
            AUTO_MAX_ECHO2,
            AUTO_MIN_ECHO2,
            AUTO_INT_INCREASED_PROPAGATION,
            AUTO_INT_DECREASED_PROPAGATION,
        }

        protected CALIBRATION_TECHNIQUE m_calibration_technique;
        protected double m_cal_first_sample_acq;
        protected mutUTScan m_scan;

        public ivACQChannel() : base() { TOFDParameters = new ivTOFDParameters(); }
        public ivACQChannel(ivACQChannel other) : base(other)
        {
            m_calibration_technique = other.m_calibration_technique;
            m_cal_first_sample_acq = other.m_cal_first_sample_acq;
            m_scan = other.m_scan;
            TOFDParameters = new ivTOFDParameters(other.TOFDParameters);
        }

        public CALIBRATION_TECHNIQUE CalibrationTechnique { get { return m_calibration_technique; } set { m_calibration_technique = value; } }
        public override double CalFirstSampleAcquisition { get { return m_cal_first_sample_acq; } set { m_cal_first_sample_acq = value; } }
        /// <summary>The shot of the channel (the channel's Shot).</summary>
        protected mutShot m_shot { get { return Shot; } set { Shot = value; } }
        /// <summary>The scan the channel's shot belongs to.</summary>
        public mutUTScan Scan { get { return m_scan; } set { m_scan = value; } }
        public ivTOFDParameters TOFDParameters { get; set; }

        /// <summary>Frames per second the channel delivers.</summary>
        public virtual double FramesACQFlow { get; set; }
        /// <summary>Frames per second the channel receives.</summary>
        public virtual double FramesRXACQFlow { get; set; }

        /// <summary>A number of samples as a length in the unit (no origin: sample counts, offsets and widths).</summary>
        public virtual double ConvertSampleToUnit(double sample, mutUnit unit)
        {
            return unit.ConvertFromBase(sample * SoundPathResolution);
        }

        /// <summary>A length in the unit as a number of samples (no origin).</summary>
        public virtual double ConvertUnitToSample(double value, mutUnit unit)
        {
            return SoundPathResolution == 0 ? 0 : unit.ConvertToBase(value) / SoundPathResolution;
        }

        public virtual bool GetPostTriger(out double posttriger, ivACQChannel ref_channel)
        {
            posttriger = 0;
            return false;
        }
    }

    /// <summary>
    /// Time-of-flight diffraction geometry: two probes ProbeSeparation apart (between their entry points), a tip at Depth.
    /// Distance is the sound path entry point - tip - entry point; at depth 0 it is the lateral wave's path.
    /// </summary>
    public class ivTOFDParameters
    {
        public ivTOFDParameters() { }
        public ivTOFDParameters(ivTOFDParameters other)
        {
            if (other == null) return;
            ProbeSeparation = other.ProbeSeparation;
            Depth = other.Depth;
            Distance = other.Distance;
        }

        public double ProbeSeparation { get; set; }
        public double Depth { get; set; }
        public double Distance { get; set; }

        public void Compute()
        {
            double half = ProbeSeparation / 2.0;
            Distance = 2.0 * Math.Sqrt(half * half + Depth * Depth);
        }
    }

    public class ivACQMetaChannel : mutMetaChannel
    {
        public ivACQMetaChannel() : base() { Store = true; }
        public ivACQMetaChannel(ivACQMetaChannel other) : base(other)
        {
            AcqID = other.AcqID;
            AcquisitionSystem = other.AcquisitionSystem;
            Store = other.Store;
            Reconstruction = other.Reconstruction;
            FileName = other.FileName;
        }

        /// <summary>Id of the acquisition system the metachannel belongs to.</summary>
        public int AcqID { get; set; }
        public ivAcquisitionSystem AcquisitionSystem { get; set; }
        /// <summary>Whether the metachannel's frames are written to FileName while recording.</summary>
        public bool Store { get; set; }
        /// <summary>Whether the metachannel's frames are reconstructed while recording.</summary>
        public bool Reconstruction { get; set; }
        public string FileName { get; set; }
    }
}
