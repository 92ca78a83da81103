namespace ivF1.LogicalSignals.Interfaces {

    /// <summary>
    /// Status is a snapshot; call the refresh method before reading it or the values are stale.
    /// </summary>
    public interface IivF1PhysicalSignalHighLevelStatusProvider {

        /// <summary>
        /// Gets the IivF1PhysicalSignalHighLevelStatus interface.
        /// </summary>
        /// <returns>IivF1PhysicalSignalHighLevelStatus interface.</returns>
        IivF1PhysicalSignalHighLevelStatus GetPhysicalSignalHighLevelStatus();

        /// <summary>
        /// Makes an invocation to ivKernel and F1 Driver to obtain current status in F1.
        /// Is it necessary to call RefeshPhysicalSignalHighLevelStatus() before
        /// GetPhysicalSignalHighLevelStatus().
        /// </summary>
        void RefreshPhysicalSignalHighLevelStatus();

        /// <summary>
        /// Valid physical signal indices are expected to fall below this count.
        /// </summary>
        int NumberOfPhysicalSignals();

    }
}
