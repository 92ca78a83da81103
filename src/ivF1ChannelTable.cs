/*
 * Holds one channel's configuration as plain public fields with no behaviour of their own. The
 * scan id and equalisation flag sit beside the channel settings, and both probes start null until
 * they are assigned.
 */
using mutKernel;
using ivKernel;
using WivF1;

namespace ivF1
{
    /// <summary>
    /// Represents the configuration information of a channel.
    /// </summary>
    public class ivF1ChannelTable
    {
        public string Label;
        public uint RX;
        public uint TX;
        public WF1_FPR8_SIGNAL_MODE SignalMode;
        public uint Gain;
        public double Frequency;
        public uint PulseWidth;
        public bool ACQAscan;
        public bool RawAscan;
        public bool AT;
        public bool Monitor;
        public uint TimeSlot;
        public ivF1PhysicalChannel Channel;

        public string ScanId;
        public bool IsEqualisationScan = false;
        public ivF1ArrayProbe RxProbe=null;
        public ivF1ArrayProbe TxProbe=null;
    }
}
