/*
 * Per-index query of whether a physical signal is active, and whether a rising or falling edge was
 * detected on it.
 */
namespace ivF1.LogicalSignals.Interfaces {

    public interface IivF1PhysicalSignalHighLevelStatus {

        bool IsPhysicalSignalActive(int physicalSignalIndex);

        bool RisingEdgeDetectedInPhysicalSignal(int physicalSignalIndex);

        bool FallingEdgeDetectedInPhysicalSignal(int physicalSignalIndex);

    }
}
