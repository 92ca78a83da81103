namespace ivF1.FPA128M {

    /// <summary>
    /// Indicates the criterium that should be used to compute the automatic gates.
    /// </summary>
    public enum ivF1AutomaticCalibrationGateCriterium {
        /// <summary>
        /// Use maximum positive amplitude to compute gates.
        /// </summary>
        [mutKernel.mutDataEnumDisplayValue("Max. Positive")]
        MAX_POSITIVE = 0,

        /// <summary>
        /// Use maximum negative amplitude to compute gates.
        /// </summary>
        [mutKernel.mutDataEnumDisplayValue("Max. Negative")]
        MAX_NEGATIVE = 1,

        /// <summary>
        /// Use maximum absolute amplitude to compute gates.
        /// </summary>
        [mutKernel.mutDataEnumDisplayValue("Max. Absolute")]
        MAX_ABSOLUTE = 2
    }

    /// <summary>
    /// Channel selecion to execute calibration estimation.
    /// </summary>
    public enum ivFPACalibrationChannel {

        /// <summary>
        /// FW logical channels
        /// </summary>
        FW = 0,

        /// <summary>
        /// RAW signals for all channels
        /// </summary>
        RAW = 1,

        /// <summary>
        /// IG logical channels
        /// </summary>
        IG = 2,

        /// <summary>
        /// All logical channels (RAW + FW + IG)
        /// </summary>
        ALL = 3
    }
}
