namespace ivF1.LogicalSignals.Interfaces {

    /// <summary>
    /// An interface that provides the basic information of a F1's module that might
    /// be used in a ivVideoEncoder.
    /// </summary>
    public interface IivF1PhysicalSignalModule {

        /// <summary>
        /// Gets the module name.
        /// </summary>
        /// <returns>Module name.</returns>
        string GetModuleName();

        /// <summary>
        /// This count bounds the digital inputs of the module that a video encoder can use.
        /// </summary>
        int GetNumberOfDigitalInputs();

    }
}
