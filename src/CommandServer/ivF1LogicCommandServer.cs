using System;
using System.Collections.Generic;
using System.Linq;
using ivCommands.Logic.Documentation;
using ivCommands.Logic.Entities;
using ivCommands.Logic.Server;
using ivCommands.Logic.Utils;
using ivF1Commands.Entities;
using ivF1Commands.Utils;
using System.Reflection;

namespace ivF1.CommandServer
{
    /// <summary>
    /// ivF1LogicCommandServer class.
    /// This class behaves as the command manager that connects
    /// the electronic system with the method server.
    /// </summary>
    [ivCommandFlag("CMD_F1")]
    internal class ivF1LogicCommandServer : ivLogicCommandServerInterface,
        ivGenericLogicCommandServerInterface<ivF1CommandId, ivF1CommandError>
    {

        #region ctor's
        /// <summary>
        /// Command server constructor
        /// </summary>
        /// <param name="electronic_system">Electronic system to control</param>
        internal ivF1LogicCommandServer(ivF1 electronic_system)
        {
            // The processor is built from the same electronic system this server holds, so both
            // act on one device instance.
            this.m_electronic_system = electronic_system;
            this.CommandProcessor = new ivF1CommandProcessor(this.m_electronic_system);
        }
        #endregion

        #region private methods
        /// <summary>
        /// Checks if the ivF1CommandError is properly implemented. It has to be implemented with
        /// the proper enumeration values as in the F1CommandServer project.
        /// </summary>
        private bool CheckCommandErrors()
        {
            // The initial value is only a placeholder for the out argument of TryParse.
            ivF1CommandError error = new ivF1CommandError();
            List<int> intErrorList = new List<int>();
            List<int> intGenericErrorList = new List<int>();

            foreach (var e in ivF1CommandError.GetValues(typeof(ivF1CommandError)))
            {
                intErrorList.Add((int)e);
            }

            // Every generic error must exist in ivF1CommandError under the same name and with the
            // same integer value. Otherwise generic codes and F1 codes would disagree on the wire.
            foreach (var genericError in ivCommandError.GetValues(typeof(ivCommandError)))
            {
                intGenericErrorList.Add((int)genericError);
                var genericErrorString = ((ivCommandError)genericError).ToString();
                if (!ivF1CommandUtils.TryParse<ivF1CommandError>(genericErrorString, out error) ||
                    (int)genericError != (int)error)
                {
                    return false;
                }
            }

            // Duplicate integer values in either enumeration fail the check, because one numeric
            // code would map to several names.
            if ((intErrorList.Distinct().Count() != intErrorList.Count) ||
                (intGenericErrorList.Distinct().Count() != intGenericErrorList.Count))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks if the ivF1CommandId is properly implemented. It has to be implemented with
        /// the proper enumeration values as in the F1CommandServer project.
        /// </summary>
        private bool CheckCommandIds()
        {
            ivF1CommandId id = new ivF1CommandId();
            List<int> intCommandIdList = new List<int>();
            List<int> intGenericIdList = new List<int>();

            foreach (var e in ivF1CommandId.GetValues(typeof(ivF1CommandId)))
            {
                intCommandIdList.Add((int)e);
            }

            // This applies the same rule as the error check: each generic id must appear in
            // ivF1CommandId by name with an equal integer value.
            foreach (var genericError in ivCommandId.GetValues(typeof(ivCommandId)))
            {
                intGenericIdList.Add((int)genericError);
                var genericErrorString = ((ivCommandId)genericError).ToString();
                if (!ivF1CommandUtils.TryParse<ivF1CommandId>(genericErrorString, out id) ||
                    (int)genericError != (int)id)
                {
                    return false;
                }
            }

            if ((intCommandIdList.Distinct().Count() != intCommandIdList.Count) ||
                (intGenericIdList.Distinct().Count() != intGenericIdList.Count))
            {
                return false;
            }

            return true;
        }
        #endregion

        #region ivGenericLogicCommandServerInterface implementation
        /// <summary>
        /// Creates a generic request.
        /// </summary>
        /// <returns>The requested request</returns>
        public ivCommandRequest<ivF1CommandId> CreateRequest()
        {
            return new ivCommandRequest<ivF1CommandId>();
        }
        /// <summary>
        /// Flag that indicates that some command has to wait for incoming data. The command
        /// that has this flag has also the DataReceivedError return value.
        /// </summary>
        public bool MustWaitForData { get; private set; }

        /// <summary>
        /// Processes an incoming command using an abstract request.
        /// </summary>
        /// <param name="abstractRequest">The abstract request</param>
        /// <returns>The response of the command</returns>
        public ivCommandResponse<ivF1CommandError> ProcessCommand(ivCommandRequest<ivF1CommandId> abstractRequest)
        {
            var request = abstractRequest as ivCommandRequest<ivF1CommandId>;
            if (request == null)
            {
                return new ivCommandResponse<ivF1CommandError>(new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidCommandError));
            }
            var vars = this.CommandProcessor;
            ivF1CommandId command = request.CommandId;
            // The command's description attribute names the processor method to call, so the id
            // must carry that attribute.
            var atr = ivF1CommandUtils.GetCommandDescriptionAttribute(command);
            var methodName = atr.MethodName;
            // Only public instance methods of the processor can be reached this way.
            var mInf = vars.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance);
            
            // This is required if the method uses a request object.
            List<Object> parameters = new List<object>();
            var mInfParams = mInf.GetParameters();
            // This tracks the position in InParameters, which advances differently from i once a
            // request object consumes several values.
            int nonRequestParameterIndex = 0;
            for (int i = 0; i < mInfParams.Length; i++)
            {
                if (request.InParameters[nonRequestParameterIndex] == null)
                {
                    return new ivCommandResponse<ivF1CommandError>(ivF1CommandError.InvalidCommandError);
                }

                // A request-object parameter is filled from consecutive InParameters, and each
                // property is placed by its PropertyIndex relative to the current offset.
                if (ivCommandUtils.IsRequestObject(mInfParams[i].ParameterType))
                {
                    var requestObjProps = mInfParams[i].ParameterType.GetProperties();
                    if (requestObjProps.Length > 0)
                    {
                        var requestObj = Activator.CreateInstance(mInfParams[i].ParameterType);
                        int maxIndex = 0;
                        foreach (var prop in requestObjProps)
                        {
                            var atributes = prop.GetCustomAttributes(true);
                            // The first custom attribute on every property must be
                            // ivRequestObjectPropertyAttribute, or the cast throws.
                            var propAttribute = (ivRequestObjectPropertyAttribute)atributes[0];
                            var propIndex = propAttribute.PropertyIndex;
                            if (propIndex > maxIndex)
                            {
                                maxIndex = propIndex;
                            }
                            prop.SetValue(requestObj, request.InParameters[nonRequestParameterIndex + propIndex], null);
                        }
                        // This skips past the highest index used. For example, properties indexed
                        // 0, 1 and 2 read from offset 1 use InParameters[1..3], and the offset
                        // then becomes 4.
                        nonRequestParameterIndex += maxIndex + 1;
                        parameters.Add(requestObj);
                    }
                    // A request type with no properties adds no argument and consumes no input
                    // value.
                    continue;
                }

                parameters.Add(request.InParameters[nonRequestParameterIndex]);
                nonRequestParameterIndex++;
            }
            object[] objParams = parameters.ToArray();
            try
            {
                // The processor method must return ivCommandResult<ivF1CommandError>; any other
                // return type makes the cast throw and lands in the catch.
                var result = (ivCommandResult<ivF1CommandError>)mInf.Invoke(vars, objParams);
                return new ivCommandResponse<ivF1CommandError>(result);
            }
            catch (Exception e)
            {
                var response = new ivCommandResponse<ivF1CommandError>(ivF1CommandError.ErrorOnCommand);
                var lastException = e;
                // Invoke wraps failures thrown inside the target method, so the innermost
                // exception is logged to show the real cause.
                while (lastException.InnerException != null)
                {
                    lastException = lastException.InnerException;
                }
                mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.ERROR, string.Format("Exception ocurred: {0}", lastException), mutKernel.mutLog.CategoryTypes.EXCEPTION);
                return response;
            }
        }
        /// <summary>
        /// Gets the command server description
        /// </summary>
        /// <returns>The command server description</returns>
        public ivCommandServerDescription GetDescription()
        {
            return new ivCommandServerDescription();
        }
        #endregion

        #region ivLogicCommandServerInterface implementation
        /// <summary>
        /// Proccess a command coded in text
        /// </summary>
        /// <param name="buffer">Text command</param>
        /// <returns>Response of the command</returns>
        public string ProcessCommand(string[] buffer)
        {
            // A valid text command needs at least the command flag in position 0 and the numeric
            // command id in position 1. Everything after that is a parameter.
            if (buffer.Length < 2)
            {
                return new ivCommandResponse<ivF1CommandError>(ivF1CommandError.InvalidCommandError).ToString();
            }

            var commandFlag = ivCommandUtils.GetCommandFlag(this);
            // The flag is read from the ivCommandFlag attribute on this class ("CMD_F1"), and it
            // must match exactly.
            if (!commandFlag.Equals(buffer[0]))
            {
                return new ivCommandResponse<ivF1CommandError>(ivF1CommandError.NoCommandReceivedError).ToString();
            }

            ivCommandRequest<ivF1CommandId> request = new ivCommandRequest<ivF1CommandId>();
            try
            {
                // Any integer is cast to the enum here. A non-numeric or overflowing id gives
                // InvalidCommandError.
                request.CommandId = (ivF1CommandId)int.Parse(buffer[1]);
            }
            catch
            {
                return new ivCommandResponse<ivF1CommandError>(ivF1CommandError.InvalidCommandError).ToString();
            }

            List<Type> methodParameterTypes;
            try
            {
                // A failure to resolve the command's method signature is reported as
                // ErrorOnCommand, not as invalid input.
                methodParameterTypes = ivF1CommandUtils.GetMethodParameterTypes(request.CommandId);
            }
            catch
            {
                return new ivCommandResponse<ivF1CommandError>(ivF1CommandError.ErrorOnCommand).ToString();
            }

            try
            {
                // The text parameters after flag and id are converted to the types the target
                // method expects. A conversion failure means the caller sent bad input.
                request.ParseParameters(buffer.SubArray(2, buffer.Length - 2), methodParameterTypes);
            }
            catch
            {
                return new ivCommandResponse<ivF1CommandError>(ivF1CommandError.InvalidCommandError).ToString();
            }

            ivCommandResponse<ivF1CommandError> response;
            try
            {
                response = ProcessCommand(request);
            }
            catch
            {
                return new ivCommandResponse<ivF1CommandError>(ivF1CommandError.ErrorOnCommand).ToString();
            }

            ivF1CommandError error = response.ReturnCode;
            // The flag is recomputed on every command, so it reflects only the most recent
            // response.
            if (error == ivF1CommandError.DataReceivedError)
            {
                this.MustWaitForData = true;
            }
            else
            {
                this.MustWaitForData = false;
            }
            return response.ToString();
        }
        #endregion

        #region consts and readonlys
        /// <summary>
        /// The command processor. It is readonly so the access to the
        /// command from the header of the project is guaranted only
        /// for the methods and not for the properties. This command processor
        /// connects the electronic system with the command processor.
        /// </summary>
        public readonly ivF1CommandProcessor CommandProcessor;
        #endregion
        #region member variables
        private ivF1 m_electronic_system;
        #endregion
    }
}
