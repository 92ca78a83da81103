/*
 * Closes the generic finished-command event arguments over ivF1CommandId and ivF1CommandError,
 * adding no state of its own.
 */
using ivCommands.Logic.Server;
using ivF1Commands.Entities;
namespace ivF1.CommandServer
{
    public class ivF1ProcessCommandFinishedEventArgs : ivProcessCommandFinishedEventArgs<ivF1CommandId, ivF1CommandError>
    {
        /// <summary>
        /// Forwards all three arguments unchanged to the base constructor.
        /// </summary>
        public ivF1ProcessCommandFinishedEventArgs(ivF1CommandId commandId, object[] parameters, object result)
            : base(commandId, parameters, result)
        {
        }
    }
}
