// Stand-in for the F1 hardware and its driver: the channel, metachannel and physical channel wrappers, the synthesised
// A-scan frames, and the KUKA kinematics driver wrapper of a simulated F1.
using System;
using System.Collections.Generic;
using WutKernel;

namespace WivF1
{
    public partial class WivF1Channel : WChannelUT
    {
        /// <summary>Where a board's encoders sit in the frame: byte offset and encoder mask.</summary>
        public class EncoderBoardInfo { public uint Offset; public uint Mask; }
        /// <summary>Where a board's digital inputs sit in the frame: byte offset, bit shift and byte size.</summary>
        public class DigitalInputsBoardInfo { public uint Offset; public uint Shift; public uint Size; }
        /// <summary>Where one digital input sits in the frame: byte offset, bit shift and mask.</summary>
        public class DigitalInputsFrameInfo { public uint Offset; public uint Shift; public uint Mask; }

        public WivF1Channel() { }
        public WivF1Channel(WivF1Channel right)
        {
            ID = right.ID; FrameComponentID = right.FrameComponentID; FrameSize = right.FrameSize; FrameRXSize = right.FrameRXSize;
            Compressed = right.Compressed; Preescaler = right.Preescaler; DecimationPreescaler = right.DecimationPreescaler;
            _8BitsMode = right._8BitsMode; Unsigned = right.Unsigned;
        }

        public void ResetFramesDataFlows() { FramesACQFlow = 0; FramesRXACQFlow = 0; FramesACQSpeed = 0; }
        public void ResetFramesLoses() { LostAcqFrames = 0; LastLostFrame = 0; }
        public void UpdateEncoderMapByMAC(Dictionary<uint, EncoderBoardInfo> map) { }
        public void UpdateDigitalInputsMapByMAC(Dictionary<uint, DigitalInputsBoardInfo> map) { }
        public void UpdateDigitalInputsMapFrameInfo(Dictionary<uint, DigitalInputsFrameInfo> map) { }
    }

    public class WivF1MetaChannel : WMetaChannelUT
    {
        public WivF1MetaChannel() { }
        public WivF1MetaChannel(WivF1MetaChannel right)
        {
            CurrentPRFIndex = right.CurrentPRFIndex; HeaderComponentID = right.HeaderComponentID; EncoderComponentID = right.EncoderComponentID;
        }

        public uint CurrentPRFIndex { get; set; }
        public uint HeaderComponentID { get; set; }
        public uint EncoderComponentID { get; set; }
        public string RawFileName { get; protected set; }
        public bool OpenRawFile(string name) { RawFileName = name; return !string.IsNullOrEmpty(name); }
        public bool ClosesRawFile() { RawFileName = null; return true; }
    }

    public partial class WivF1PhysicalChannel : IDisposable
    {
        /// <summary>The scan (the host scan's wrapper) this physical channel acquires.</summary>
        public object Scan { get; set; }
        public void Dispose() { }
    }

    /// <summary>A-scan frames the simulated F1 gives for a setting.</summary>
    public static class WivAScanSynthesizer
    {
        /// <summary>
        /// Samples of the A-scan of setting in % of full screen, with the time (us) of each sample in times: an interface
        /// echo at 20 % of the window and a back-wall echo at 70 %, each a 5 MHz burst under a Gaussian envelope; times
        /// follow from the window the setting's registers give (a window of one sample or less stays flat).
        /// </summary>
        public static double[] Synthesize(WivSetting setting, int samples, out double[] times)
        {
            double start = 0, end = 0;
            setting.GetAcquisitionWindow(ref start, ref end, default(mutKernel.TechniqueType), default(mutKernel.TechniqueType), 0);
            double[] data = new double[Math.Max(0, samples)];
            times = new double[data.Length];
            double dt = (end - start) / Math.Max(1, samples - 1);
            bool flat = samples <= 1 || end <= start;
            double[] echoes = { start + 0.2 * (end - start), start + 0.7 * (end - start) };
            double[] amplitudes = { 0.9, 0.5 };
            const double f = 5.0, width = 0.3;
            for (int i = 0; i < samples; i++)
            {
                double t = start + i * dt, a = 0;
                times[i] = t;
                for (int k = 0; k < echoes.Length && !flat; k++)
                {
                    double x = t - echoes[k];
                    a += amplitudes[k] * Math.Exp(-x * x / (2 * width * width)) * Math.Cos(2 * Math.PI * f * x);
                }
                data[i] = a * 100.0;
            }
            return data;
        }
    }

    public class WivF1KUKADriver : WWorldCoordinatesProvider
    {
        public enum WFSD_STATE { WFSD_STATE_DISCONNECTED, WFSD_STATE_CONNECTED, WFSD_STATE_SYNCRONIZED }
        public enum WFSD_ACQ_MODE { WFSD_ACQ_MODE_CLOCK, WFSD_ACQ_MODE_PERIOD }

        protected bool m_enabled;
        protected WFSD_STATE m_state = WFSD_STATE.WFSD_STATE_DISCONNECTED;

        public string AuxiliaryPath { get; set; }
        public WFSD_ACQ_MODE ACQMode { get; set; }
        public uint ACQPeriod { get; set; }
        public uint PositionGrid { get; set; }
        public uint TimeoutUdp { get; set; }
        public int ClockFramePosition { get; set; }
        public int TriggerFramePosition { get; set; }
        public int ScanActiveFramePosition { get; set; }
        public WivEncoderF1 Clock { get; set; }
        public WivEncoderF1 Trigger { get; set; }
        public WivDigitalInputF1 ScanActive { get; set; }
        public WivF1Module Module { get; set; }

        public void EnableFSD(bool enable) { m_enabled = enable; }
        public bool IsEnabled() { return m_enabled; }
        public WFSD_STATE GetState() { return m_state; }
        public bool IsConnected() { return m_state != WFSD_STATE.WFSD_STATE_DISCONNECTED; }
        public bool IsSyncronized() { return m_state == WFSD_STATE.WFSD_STATE_SYNCRONIZED; }
        public override bool Connect() { base.Connect(); m_state = WFSD_STATE.WFSD_STATE_CONNECTED; return true; }
        public override bool Disconnect() { base.Disconnect(); m_state = WFSD_STATE.WFSD_STATE_DISCONNECTED; return true; }
        public bool Syncronize()
        {
            if (m_state == WFSD_STATE.WFSD_STATE_DISCONNECTED) return false;
            m_state = WFSD_STATE.WFSD_STATE_SYNCRONIZED;
            return true;
        }
    }
}
