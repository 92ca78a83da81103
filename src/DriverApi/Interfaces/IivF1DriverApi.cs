/*
 * Typed command channel to the F1 driver. Each method sends one command, identified by access
 * mode, command id, provider id and index, with a payload of one fixed type, and returns a
 * DRVF1_ERROR_T status. Every timeout defaults to IivF1DriverApiConstants.DefaultTimeout, which is
 * 5000.
 */
using F1;

namespace ivF1.DriverApi.Interfaces {
    public interface IivF1DriverApi {

        /// <summary>
        /// The payload is passed by ref, as in the other value-typed overloads, so the
        /// implementation can overwrite the caller's variable.
        /// </summary>
        DRVF1_ERROR_T SendBoolCommand(DRVF1_COMMAND_ACCESS_T access, DRVF1_COMMAND_T commandId, uint providerId, uint index, ref bool dataStructure, uint timeout = IivF1DriverApiConstants.DefaultTimeout);

        /// <summary>
        /// The string goes in by value, so no result can come back through it.
        /// </summary>
        DRVF1_ERROR_T SendStringCommand(DRVF1_COMMAND_ACCESS_T access, DRVF1_COMMAND_T commandId, uint providerId, uint index, string dataStructure, uint timeout = IivF1DriverApiConstants.DefaultTimeout);

        /// <summary>
        /// Sends only the command header, with no payload.
        /// </summary>
        DRVF1_ERROR_T SendVoidCommand(DRVF1_COMMAND_ACCESS_T access, DRVF1_COMMAND_T commandId, uint providerId, uint index, uint timeout = IivF1DriverApiConstants.DefaultTimeout);

        DRVF1_ERROR_T SendByteCommand(DRVF1_COMMAND_ACCESS_T access, DRVF1_COMMAND_T commandId, uint providerId, uint index, ref byte dataStructure, uint timeout = IivF1DriverApiConstants.DefaultTimeout);

        DRVF1_ERROR_T SendSByteCommand(DRVF1_COMMAND_ACCESS_T access, DRVF1_COMMAND_T commandId, uint providerId, uint index, ref sbyte dataStructure, uint timeout = IivF1DriverApiConstants.DefaultTimeout);

        DRVF1_ERROR_T SendUInt16Command(DRVF1_COMMAND_ACCESS_T access, DRVF1_COMMAND_T commandId, uint providerId, uint index, ref ushort dataStructure, uint timeout = IivF1DriverApiConstants.DefaultTimeout);

        DRVF1_ERROR_T SendInt16Command(DRVF1_COMMAND_ACCESS_T access, DRVF1_COMMAND_T commandId, uint providerId, uint index, ref short dataStructure, uint timeout = IivF1DriverApiConstants.DefaultTimeout);

        DRVF1_ERROR_T SendUInt32Command(DRVF1_COMMAND_ACCESS_T access, DRVF1_COMMAND_T commandId, uint providerId, uint index, ref uint dataStructure, uint timeout = IivF1DriverApiConstants.DefaultTimeout);

        DRVF1_ERROR_T SendInt32Command(DRVF1_COMMAND_ACCESS_T access, DRVF1_COMMAND_T commandId, uint providerId, uint index, ref int dataStructure, uint timeout = IivF1DriverApiConstants.DefaultTimeout);

        /// <summary>
        /// Takes an untyped object and a separate byte length instead of a ref value.
        /// </summary>
        DRVF1_ERROR_T SendStructCommand(DRVF1_COMMAND_ACCESS_T access, DRVF1_COMMAND_T commandId, uint providerId, uint index, uint length, object structObject, uint timeout = IivF1DriverApiConstants.DefaultTimeout);
    }
}
