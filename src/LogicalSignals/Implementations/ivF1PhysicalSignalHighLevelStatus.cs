/*
 * Wraps one snapshot of the physical inputs as three parallel lists of flags, indexed by global
 * input number: current level, rising edge and falling edge. The lists are kept by reference and
 * not copied, and every accessor checks bounds the same way before indexing.
 */
using System;
using System.Collections.Generic;
using ivF1.LogicalSignals.Interfaces;

namespace ivF1.LogicalSignals.Implementations
{
    public class ivF1PhysicalSignalHighLevelStatus : IivF1PhysicalSignalHighLevelStatus
    {
        private List<Boolean> SignalsStatusBuffer { get; set; }
        private List<Boolean> SignalsRisingEdgeBuffer { get; set; }
        private List<Boolean> SignalsFallingEdgeBuffer { get; set; }

        public ivF1PhysicalSignalHighLevelStatus(List<Boolean> status, List<bool> raisingEdge, List<bool> fallingEdge)
        {
            SignalsStatusBuffer = status;
            SignalsRisingEdgeBuffer = raisingEdge;
            SignalsFallingEdgeBuffer = fallingEdge;
        }


        /// <summary>
        /// Throws a plain Exception when the buffer is null or the index is at or past its end. A
        /// negative index reaches the list indexer, which throws ArgumentOutOfRangeException.
        /// </summary>
        public bool IsPhysicalSignalActive(int physicalSignalIndex)
        {
            if (SignalsStatusBuffer == null || physicalSignalIndex >= SignalsStatusBuffer.Count)
            {
                throw new Exception();
            }
            return SignalsStatusBuffer[physicalSignalIndex];
        }

        /// <summary>
        /// Uses the same bounds rule as IsPhysicalSignalActive, applied to the rising-edge list.
        /// </summary>
        public bool RisingEdgeDetectedInPhysicalSignal(int physicalSignalIndex)
        {
            if (SignalsRisingEdgeBuffer == null || physicalSignalIndex >= SignalsRisingEdgeBuffer.Count)
            {
                throw new Exception();
            }
            return SignalsRisingEdgeBuffer[physicalSignalIndex];
        }

        /// <summary>
        /// Uses the same bounds rule, applied to the falling-edge list.
        /// </summary>
        public bool FallingEdgeDetectedInPhysicalSignal(int physicalSignalIndex)
        {
            if (SignalsFallingEdgeBuffer == null || physicalSignalIndex >= SignalsFallingEdgeBuffer.Count)
            {
                throw new Exception();
            }
            return SignalsFallingEdgeBuffer[physicalSignalIndex];
        }
    }
}
