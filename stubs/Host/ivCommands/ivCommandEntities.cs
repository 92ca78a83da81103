// Stand-in for the host application's framework (ivCommands): the generic command ids and error codes.
namespace ivCommands.Logic.Entities
{
    /// <summary>Error codes every command server shares; a server's own error enum repeats them by name and value.</summary>
    public enum ivCommandError
    {
        Ok = 0,
        NotSupported = 1,
        InvalidCommandError = 2,
        NoCommandReceivedError = 3,
        ErrorOnCommand = 4,
        DataReceivedError = 5,
    }

    /// <summary>Command ids every command server shares (none).</summary>
    public enum ivCommandId
    {
    }
}
