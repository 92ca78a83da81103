// Stand-in for the host application's framework (ivCommands): the generic command server contracts.
using System;

namespace ivCommands.Logic.Server
{
    /// <summary>A command server reached with text commands.</summary>
    public interface ivLogicCommandServerInterface
    {
        string ProcessCommand(string[] buffer);
    }

    /// <summary>A command server reached with typed requests.</summary>
    public interface ivGenericLogicCommandServerInterface<TId, TErr>
        where TId : struct
        where TErr : struct
    {
        ivCommands.Logic.Utils.ivCommandRequest<TId> CreateRequest();
        bool MustWaitForData { get; }
        ivCommands.Logic.Utils.ivCommandResponse<TErr> ProcessCommand(ivCommands.Logic.Utils.ivCommandRequest<TId> request);
        ivCommands.Logic.Documentation.ivCommandServerDescription GetDescription();
    }

    /// <summary>Tells which command finished, with the arguments it was called with and its result.</summary>
    public class ivProcessCommandFinishedEventArgs<TId, TErr> : EventArgs
        where TId : struct
        where TErr : struct
    {
        public ivProcessCommandFinishedEventArgs(TId commandId, object[] parameters, object result)
        {
            CommandId = commandId;
            Parameters = parameters;
            Result = result as ivCommands.Logic.Utils.ivCommandResult<TErr>;
        }

        public TId CommandId { get; private set; }
        public object[] Parameters { get; private set; }
        public ivCommands.Logic.Utils.ivCommandResult<TErr> Result { get; private set; }
    }
}
