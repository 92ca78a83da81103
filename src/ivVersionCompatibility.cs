namespace ivF1 {

    /// <summary>
    /// Enum to get the version of ivF1 SDK that is compatible with user's OEM software.
    /// </summary>
    public enum ivF1CompatibilityLevel {
        /// <summary>
        /// No compatibility verify between ivF1 and OEM software.
        /// </summary>
        Unknown,
        /// <summary>
        /// ivF1 SDK and OEM software are compatible.
        /// </summary>
        Compatible,
        /// <summary>
        /// Not all of ivF1's features are available in this version...
        /// </summary>
        LackOfFunctionality,
        /// <summary>
        /// ivF1 & OEM software are incompatible.
        /// Functionality in OEM software may not existe because of this.
        /// </summary>
        Incompatible
    }

    /// <summary>
    /// Enum to give information about compatibility sublevel (Unknown, None, UpdateMustBeDoneHigh or UpdateMustBeDoneLow).
    /// </summary>
    public enum ivF1CompatibilitySublevel {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown,
        /// <summary>
        /// None
        /// </summary>
        None,
        /// <summary>
        /// To become back to compatible level, there is an HIGH level version update must be done to put both
        /// modules at InterControl at same release level...
        /// </summary>
        MustUpdateHighLevel,
        /// <summary>
        /// To become back to compatible level, there is an LOW level version update must be done to put both
        /// modules at InterControl at same release level...
        /// </summary>
        MustHupdateLowLevel,
        /// <summary>
        /// To become back to compatible level, the driver version must be updated.
        /// </summary>
        MustHDriverVersion
    }
}
