// The plug-in's own command contract (ivF1Commands).
namespace ivF1Commands.Entities
{
    /// <summary>
    /// Error codes of the F1 commands. The first six repeat the generic codes of the command
    /// framework by name and value. Other spellings of one code are aliases of it.
    /// </summary>
    public enum ivF1CommandError
    {
        Ok = 0,
        NotSupported = 1,
        InvalidCommandError = 2,
        NoCommandReceivedError = 3,
        ErrorOnCommand = 4,
        DataReceivedError = 5,

        InvalidChannel = 10,
        InvalidShot = 11,
        InvalidValue = 12,
        FrontWallMemberMissing = 13,
        AtMemberMissing = 14,
        ERR_DEVICE_ERROR = 15,
        ERR_NOT_SNS_CONFIGURED = 16,
        ERR_PARSING = 17,
        WrongXMLContent = 18,
        EQUALISATION_CHANNEL = 19,
        CommandNotAllowedInDisplay = 20,
        CommandNotAllowedInFreeze = 21,
        CommandNotAllowedInTransaction = 22,
        CommandNotAllowedInGeneralSettingsPanel = 23,
        eCommandExecutionSucceedAndStateChanged = 24,

        // Success
        OK = Ok,
        None = Ok,
        SUCCESS = Ok,
        ALL_OK = Ok,
        ERR_SUCCESS = Ok,
        eCommandExecutionSucceedAndStateNotChanged = Ok,
        // Channel index out of range
        InvalidPhysicalChannelIndex = InvalidChannel,
        ERR_INVALID_PHYSICAL_CHANNEL = InvalidChannel,
        // Shot index out of range
        InvalidShotIndex = InvalidShot,
        ERR_INVALID_SHOT = InvalidShot,
        // Value out of range
        InvalidParameterValue = InvalidValue,
        InvalidParameter = InvalidValue,
        InvalidArguments = InvalidValue,
        ERR_INVALID_VALUE = InvalidValue,
        // The focal law has no FW channel (or no focal law at all)
        ComponentNotAvailable = FrontWallMemberMissing,
        ERR_CURRENT_FOCALLAW_IS_DISABLE = FrontWallMemberMissing,
        InvalidSoundPath = FrontWallMemberMissing,
        NotExistsFocalLawOrSettings = FrontWallMemberMissing,
        // The focal law has no AT channel
        ComponentNotFound = AtMemberMissing,
        InvalidFocalLaw = AtMemberMissing,
    }
}
