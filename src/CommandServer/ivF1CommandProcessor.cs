/*
 * Routes every public command to one of eight per-module-type command processors and reports each
 * completed command to callbacks registered for that command id. Each public override passes its
 * own method name and arguments to CallProcessor. CallProcessor maps the name to an ivF1CommandId,
 * uses GetCommandProcessor to pick the target processor from the command's type attribute and,
 * where needed, the hardware module behind the first argument, then invokes the same-named method
 * on it by reflection. After the call returns, the result goes to the callbacks for that command
 * id in m_events and then back to the caller. The sub-processors are built once in the constructor
 * and share the same electronic system object.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ivCommands.Logic.Server;
using ivCommands.Logic.Utils;
using ivF1Commands.Entities;
using ivF1Commands.Utils;
using WivF1;

#endregion

namespace ivF1.CommandServer
{
    /// <summary>
    /// Acts as a front over the module-specific processors. The wrappers hold no logic of their
    /// own, so behaviour, validation and the concrete result objects all come from whichever
    /// sub-processor GetCommandProcessor selects.
    /// </summary>
    public class ivF1CommandProcessor : ivF1AbstractCommandProcessor
    {
        #region EVENT DEFINITION

        /// <summary>
        /// Signature for per-command completion callbacks. The sender is this processor, and the
        /// event args carry the command id, the argument array as passed to CallProcessor, and the
        /// boxed result object.
        /// </summary>
        public delegate void ProcessCommandFinishedEventHandler(object sender, ivProcessCommandFinishedEventArgs<ivF1CommandId, ivF1CommandError> e);

        /// <summary>
        /// Holds one multicast delegate per command id. Entries are only created by
        /// AssociateToCommandEvent and are never removed, so a key, once present, stays for the
        /// life of the processor.
        /// </summary>
        private Dictionary<ivF1CommandId, ProcessCommandFinishedEventHandler> m_events;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ivF1CommandProcessor" /> class.
        /// </summary>
        /// <param name="electronic_system">The electronic_system.</param>
        public ivF1CommandProcessor(ivF1 electronic_system)
        {
            // Keeps the electronic system so that GetCommandProcessor and GetCommandProcessorByMAC
            // can read physical channel settings and the module configuration when routing.
            m_electronic_system = electronic_system;
            // Every sub-processor gets the same electronic system instance. Any state they change
            // there is seen by all the others and by the routing lookups in this class.
            FPR8CommandProcessor = new ivF1FPR8CommandProcessor(electronic_system);
            FPR8ACommandProcessor = new ivF1FPR8ACommandProcessor(electronic_system);
            FTT2CommandProcessor = new ivF1FTT2CommandProcessor(electronic_system);
            FPRHF1CommandProcessor = new ivF1FPRHF1CommandProcessor(electronic_system);
            FPA128MCommandProcessor = new ivF1FPA128MCommandProcessor(electronic_system);
            FSCCommandProcessor = new ivF1FSCCommandProcessor(electronic_system);
            FDH4CommandProcessor = new ivF1FDH4CommandProcessor(electronic_system);
            GeneralCommandProcessor = new ivF1GeneralCommandProcessor(electronic_system);
            // Starts empty, so no callbacks run until AssociateToCommandEvent registers one for a
            // given command id.
            m_events = new Dictionary<ivF1CommandId, ProcessCommandFinishedEventHandler>();
        }

        #endregion

        #region Virtual Methods

        /// <summary>
        /// Shared dispatch path for every public override. methodName must be the caller's own
        /// name: it selects the command id, the routing, and the method invoked on the
        /// sub-processor. Parameters must be in the caller's declared order, because
        /// GetCommandProcessor reads parameters[0] for channel and module routing and reflection
        /// matches arguments by position. If the sub-processor throws, MethodInfo.Invoke wraps the
        /// exception in a TargetInvocationException and no completion callback runs.
        /// </summary>
        private object CallProcessor(string methodName, params object[] parameters)
        {
            // For RX, TX and module commands the routing depends on the first argument. For
            // example, SetAnalogGain with a channel whose Value is 2 is sent to the processor for
            // the module type of physical channel 2, if that command's attribute marks it as an RX
            // command.
            var commandProcessor = GetCommandProcessor(ivF1CommandUtils.GetCommandId(methodName), parameters);

            // The lookup is by name only, with public instance binding. If the sub-processor has
            // more than one public overload with this name, GetMethod throws an
            // AmbiguousMatchException. If it has none, mi is null and the Invoke call below
            // throws.
            MethodInfo mi = commandProcessor.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public);

            // ToArray hands Invoke its own array, built from the same boxed values, while the
            // array given to the event args below is the original parameters array. Value-type
            // arguments arrive boxed, and the argument types must fit the target method's
            // signature or Invoke throws an ArgumentException.
            var result = mi.Invoke(commandProcessor, parameters.ToArray());

            // Callback
            OnProcessCommandFinished(new ivProcessCommandFinishedEventArgs<ivF1CommandId, ivF1CommandError>(ivF1CommandUtils.GetCommandId(methodName), parameters, result));

            // The result is returned as object. Each wrapper converts it with 'as', so if the
            // sub-processor returns a different result type, the wrapper returns null instead of
            // throwing.
            return result;
        }

        // Capsula de llamada a los eventos public Event

        private void OnProcessCommandFinished(ivProcessCommandFinishedEventArgs<ivF1CommandId, ivF1CommandError> e)
        {
            // Commands with no registered callbacks are skipped without allocation or error. Once
            // a key exists, its delegate is never null, because AssociateToCommandEvent seeds it
            // with an empty delegate.
            if (m_events.ContainsKey(e.CommandId))
            {
                // Callbacks run synchronously on the caller's thread, before CallProcessor
                // returns. A callback that throws stops the rest of the chain and the exception
                // leaves the wrapper, so the caller never receives the command's result.
                m_events[e.CommandId](this, e);
            }
        }

        #region Channel Management


        /// <summary>
        /// The first argument is an int, not a channel or a MAC. Routing can only succeed if this
        /// command is typed as a general command: the RX/TX branches cast parameters[0] to
        /// ivF1RequestObjectChannel, and the module branch unboxes it as uint. Either would throw
        /// for a boxed int.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, int> AddChannel(int tx, int rx, string scanId)
        {
            // Every wrapper in this class follows this shape. Renaming a wrapper, or reordering
            // its arguments, changes which command id, routing and target method are used, so the
            // name must stay in step with ivF1CommandUtils and with the sub-processor methods.
            return CallProcessor(MethodBase.GetCurrentMethod().Name, tx, rx, scanId) as ivCommandValueResult<ivF1CommandError, int>;
        }

        /// <summary>
        /// The channel object is the first argument, so it is what RX or TX routing would read if
        /// this command were typed that way.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> RemoveChannel(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandResult<ivF1CommandError>;
        }

        /// <summary>
        /// No arguments are passed, so the parameters array is empty. Only a general command can be
        /// routed here, because the RX, TX and module branches index parameters[0] and would throw
        /// an IndexOutOfRangeException.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> ProgramChannels()
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandResult<ivF1CommandError> DiscardChannelChanges()
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name) as ivCommandResult<ivF1CommandError>;
        }

        /// <summary>
        /// Like the other parameterless wrappers, this depends on its command being typed as
        /// general. The int count comes back inside the value result.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, int> GetNumChannels()
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name) as ivCommandValueResult<ivF1CommandError, int>;
        }

        #region Active Channel & Shot

        /// <summary>
        /// Argument order is channel first, then shot. The shot object is never used for routing;
        /// it is only forwarded to the target method.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetActiveChannelShot(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, shot) as ivCommandResult<ivF1CommandError>;
        }

        /// <summary>
        /// Parameterless, so it has the same dependency on general-command routing as
        /// ProgramChannels.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, int> GetActiveChannel()
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name) as ivCommandValueResult<ivF1CommandError, int>;
        }

        #endregion

        #region Channel PhysicalChannels

        /// <summary>
        /// The logical channel object leads, and the physical tx index follows as a plain int. Only
        /// the channel can influence routing.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetTxPhysicalChannel(ivF1RequestObjectChannel logicChannel, int tx)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, logicChannel, tx) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, int> GetTxPhysicalChannel(ivF1RequestObjectChannel logicChannel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, logicChannel) as ivCommandValueResult<ivF1CommandError, int>;
        }

        public override ivCommandResult<ivF1CommandError> SetRxPhysicalChannel(ivF1RequestObjectChannel logicChannel, int rx)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, logicChannel, rx) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, int> GetRxPhysicalChannel(ivF1RequestObjectChannel logicChannel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, logicChannel) as ivCommandValueResult<ivF1CommandError, int>;
        }

        /// <summary>
        /// The scan id string is forwarded unchanged. Any check that the scan exists happens in the
        /// sub-processor, if anywhere.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetChannelScan(ivF1RequestObjectChannel logicChannel, string scanId)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, logicChannel, scanId) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, string> GetChannelScan(ivF1RequestObjectChannel logicChannel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, logicChannel) as ivCommandValueResult<ivF1CommandError, string>;
        }

        /// <summary>Gets the automatic adjust channels duration.</summary>
        /// <returns></returns>
        public override ivCommandValueResult<ivF1CommandError, bool> GetAutoAdjustChannelsDuration()
        {
            // Parameterless, so routing depends on this command being typed as general. The bool
            // is wrapped in the value result.
            return CallProcessor(MethodBase.GetCurrentMethod().Name) as ivCommandValueResult<ivF1CommandError, bool>;
        }

        /// <summary>Sets the automatic adjust channels duration.</summary>
        /// <param name="autoAdjust">The automatic adjust.</param>
        /// <returns></returns>
        public override ivCommandResult<ivF1CommandError> SetAutoAdjustChannelsDuration(bool autoAdjust)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, autoAdjust) as ivCommandResult<ivF1CommandError>;
        }

        #endregion

        #region ACQ PRF

        /// <summary>
        /// The PRF value is a double and no channel is given, so only general routing applies; a
        /// module branch would fail to unbox a double as uint.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetCalPRF(double prf)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, prf) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandResult<ivF1CommandError> SetAcqPRF(double prf)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, prf) as ivCommandResult<ivF1CommandError>;
        }

        /// <summary>
        /// Trigger source and, below, channels mode are passed as raw ints. Their meaning and range
        /// checks belong to the target processor.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetAcqTriggerSource(int source)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, source) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandResult<ivF1CommandError> SetChannelsMode(int mode)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, mode) as ivCommandResult<ivF1CommandError>;
        }

        /// <summary>
        /// Returns the double held by the sub-processor's value result. A mismatched result type
        /// makes this wrapper return null.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, double> GetCalPRF()
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name) as ivCommandValueResult<ivF1CommandError, double>;
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetAcqPRF()
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name) as ivCommandValueResult<ivF1CommandError, double>;
        }

        public override ivCommandValueResult<ivF1CommandError, int> GetAcqTriggerSource()
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name) as ivCommandValueResult<ivF1CommandError, int>;
        }

        public override ivCommandValueResult<ivF1CommandError, int> GetChannelsMode()
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name) as ivCommandValueResult<ivF1CommandError, int>;
        }

        #endregion

        #region Analog & Digital Gain

        /// <summary>
        /// Takes a channel and returns how many shots it has, which gives the valid range of shot
        /// objects for the per-shot commands further down, if the sub-processor enforces it.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, int> GetNumShots(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, int>;
        }

        /// <summary>
        /// Parameterless, so it again relies on general-command routing. The companion to
        /// SetActiveChannelShot for the shot side.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, int> GetActiveShot()
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name) as ivCommandValueResult<ivF1CommandError, int>;
        }

        /// <summary>
        /// The gain is a double in whatever unit the target processor expects. This class neither
        /// converts nor clamps it.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetAnalogGain(ivF1RequestObjectChannel channel, double gain)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, gain) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetAnalogGain(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, double>;
        }

        public override ivCommandResult<ivF1CommandError> SetDigitalGain(ivF1RequestObjectChannel channel, double gain)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, gain) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetDigitalGain(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, double>;
        }

        /// <summary>
        /// Per channel and per shot. The argument order is channel, shot, gain, and reflection
        /// matches it by position against the target's signature.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetAnalogGainCorrection(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, double gain)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, shot, gain) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetAnalogGainCorrection(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, shot) as ivCommandValueResult<ivF1CommandError, double>;
        }

        #endregion

        #region Pulse Width & Mute

        /// <summary>
        /// The pulse width and the mute settings below are per channel only, with no shot argument.
        /// The channel is still parameters[0] for routing.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetPulseWidth(ivF1RequestObjectChannel channel, double pulseWidth)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, pulseWidth) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetPulseWidth(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, double>;
        }

        public override ivCommandResult<ivF1CommandError> SetMuteEnable(ivF1RequestObjectChannel channel, bool enable)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, enable) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, bool> GetMuteEnable(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, bool>;
        }

        public override ivCommandResult<ivF1CommandError> SetMuteLength(ivF1RequestObjectChannel channel, double length)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, length) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetMuteLength(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, double>;
        }

        /// <summary>
        /// The enable flag is forwarded as a boxed bool. The getter below returns the value the
        /// sub-processor reports, not a copy cached here.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetExtendedRangeEnable(ivF1RequestObjectChannel channel, bool enable)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, enable) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, bool> GetExtendedRangeEnable(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, bool>;
        }

        #endregion

        #region Waveform

        /// <summary>
        /// The waveform type is a plain int code. Its meaning is defined by the target processor.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetWaveform(ivF1RequestObjectChannel channel, int waveType)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, waveType) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, int> GetWaveform(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, int>;
        }

        #endregion

        #region Posttrigger

        /// <summary>
        /// The post-trigger value is forwarded as given. The same get/set pairing is used as for
        /// the other per-channel settings.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetPosttrigger(ivF1RequestObjectChannel channel, double postTrigger)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, postTrigger) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetPosttrigger(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, double>;
        }

        #endregion

        #region Fields & Delays

        /// <summary>
        /// Delay and field are set per channel and per shot. Both request objects are forwarded,
        /// but only the channel can affect routing.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetDelay(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, double delay)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, shot, delay) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetDelay(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, shot) as ivCommandValueResult<ivF1CommandError, double>;
        }

        public override ivCommandResult<ivF1CommandError> SetField(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, double field)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, shot, field) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetField(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, shot) as ivCommandValueResult<ivF1CommandError, double>;
        }

        /// <summary>
        /// A getter with no setter in this class. The base frequency comes entirely from the
        /// sub-processor that the channel routes to.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, double> GetBaseSamplingFrequency(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, double>;
        }

        #endregion

        #region Frecuency Prescaler

        /// <summary>
        /// Named with this spelling. The wrapper's name is the dispatch key, so the command id and
        /// the sub-processor method must use exactly the same spelling.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetFrecuencyPrescaler(ivF1RequestObjectChannel channel, double frequency)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, frequency) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetFrecuencyPrescaler(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, double>;
        }

        #endregion

        #region Interface Gate

        /// <summary>
        /// Read-only, like GetBaseSamplingFrequency. The interface gate setters below share the
        /// channel-first argument layout.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, double> GetInterfacePoint(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, double>;
        }

        /// <summary>
        /// Enable flag, delay, width and threshold for the interface gate each have their own
        /// command, so each one raises its own completion callback.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetInterfaceGateEnabled(ivF1RequestObjectChannel channel, bool enabled)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, enabled) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, bool> GetInterfaceGateEnabled(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, bool>;
        }

        public override ivCommandResult<ivF1CommandError> SetInterfaceGateDelay(ivF1RequestObjectChannel channel, double delay)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, delay) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetInterfaceGateDelay(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, double>;
        }

        public override ivCommandResult<ivF1CommandError> SetInterfaceGateWidth(ivF1RequestObjectChannel channel, double width)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, width) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetInterfaceGateWidth(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, double>;
        }

        public override ivCommandResult<ivF1CommandError> SetInterfaceGateThreshold(ivF1RequestObjectChannel channel, double threshold)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, threshold) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetInterfaceGateThreshold(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, double>;
        }

        /// <summary>
        /// Polarity is passed as an int code, not an enum. The target processor interprets and
        /// validates it.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetInterfaceGatePolarity(ivF1RequestObjectChannel channel, int polarity)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, polarity) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, int> GetInterfaceGatePolarity(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, int>;
        }

        #endregion

        #region ACQ Options

        /// <summary>
        /// The acquisition option flags and the compression factor are stored per channel and per
        /// shot, in the order channel, shot, value.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetEnable8BitsMode(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, bool enable)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, shot, enable) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, bool> GetEnable8BitsMode(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, shot) as ivCommandValueResult<ivF1CommandError, bool>;
        }

        public override ivCommandResult<ivF1CommandError> SetEnableCompressionMode(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, bool enable)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, shot, enable) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, bool> GetEnableCompressionMode(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, shot) as ivCommandValueResult<ivF1CommandError, bool>;
        }

        /// <summary>
        /// The compression factor is a double and is forwarded unchanged. Whether it only applies
        /// while compression mode is enabled is up to the target processor.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetCompressionFactor(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, double compression)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, shot, compression) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetCompressionFactor(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, shot) as ivCommandValueResult<ivF1CommandError, double>;
        }

        #endregion

        #region HW Gate & Global Hw Gate

        /// <summary>
        /// Hardware gate settings are addressed by channel, shot and an int gate index, followed by
        /// the value. The gate index is never used for routing.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetHWGateDelay(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate, double delay)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, shot, gate, delay) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetHWGateDelay(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, shot, gate) as ivCommandValueResult<ivF1CommandError, double>;
        }

        public override ivCommandResult<ivF1CommandError> SetHWGateWidth(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate, double width)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, shot, gate, width) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetHWGateWidth(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, shot, gate) as ivCommandValueResult<ivF1CommandError, double>;
        }

        public override ivCommandResult<ivF1CommandError> SetHWGateThreshold(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate, double threshold)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, shot, gate, threshold) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetHWGateThreshold(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, shot, gate) as ivCommandValueResult<ivF1CommandError, double>;
        }

        public override ivCommandResult<ivF1CommandError> SetHWGateMse(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate, double mse)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, shot, gate, mse) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetHWGateMse(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, shot, gate) as ivCommandValueResult<ivF1CommandError, double>;
        }

        public override ivCommandResult<ivF1CommandError> SetHWGateEchoes(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate, int echoes)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, shot, gate, echoes) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, int> GetHWGateEchoes(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, shot, gate) as ivCommandValueResult<ivF1CommandError, int>;
        }

        /// <summary>
        /// The global variants omit the shot and add a deep flag before the value. The order must
        /// match the target method exactly, because reflection binds by position.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetGlobalHWGateDelay(ivF1RequestObjectChannel channel, int gate, bool deep, double delay)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, gate, deep, delay) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandResult<ivF1CommandError> SetGlobalHWGateWidth(ivF1RequestObjectChannel channel, int gate, bool deep, double width)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, gate, deep, width) as ivCommandResult<ivF1CommandError>;
        }

        /// <summary>
        /// The global threshold, mse and echoes setters take no deep flag; the argument order is
        /// channel, gate, value.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetGlobalHWGateThreshold(ivF1RequestObjectChannel channel, int gate, double threshold)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, gate, threshold) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandResult<ivF1CommandError> SetGlobalHWGateMse(ivF1RequestObjectChannel channel, int gate, double mse)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, gate, mse) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandResult<ivF1CommandError> SetGlobalHWGateEchoes(ivF1RequestObjectChannel channel, int gate, int echoes)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, gate, echoes) as ivCommandResult<ivF1CommandError>;
        }

        /// <summary>
        /// The per-shot enable pairs with GetEnableHWGate. SetGlobalEnableHWGate below drops the
        /// shot argument.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetEnableHWGate(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate, bool enable)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, shot, gate, enable) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, bool> GetEnableHWGate(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, shot, gate) as ivCommandValueResult<ivF1CommandError, bool>;
        }

        public override ivCommandResult<ivF1CommandError> SetGlobalEnableHWGate(ivF1RequestObjectChannel channel, int gate, bool enable)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, gate, enable) as ivCommandResult<ivF1CommandError>;
        }

        #endregion

        #region Iterative Filter

        /// <summary>
        /// This name is spelled differently from GetEnableIterativeFilters below. Each wrapper
        /// dispatches on its own exact name, so the command mapping and the target processor must
        /// carry this exact spelling too.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetEnableIterattiveFilters(ivF1RequestObjectChannel channel, bool enable)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, enable) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, bool> GetEnableIterativeFilters(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, bool>;
        }

        public override ivCommandResult<ivF1CommandError> SetIterativeFilterType(ivF1RequestObjectChannel channel, int type)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, type) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, int> GetIterativeFilterType(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, int>;
        }

        /// <summary>
        /// Also uses its own spelling, separate from the matching getter; the same rule on exact
        /// names applies.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetIterattiveFilterOrder(ivF1RequestObjectChannel channel, int order)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, order) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, int> GetIterativeFilterOrder(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, int>;
        }

        #endregion

        #region IIR Filters

        /// <summary>
        /// A master enable for the IIR filters. The three filter setters below configure each
        /// filter type on its own.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetEnableIIRFilters(ivF1RequestObjectChannel channel, bool enable)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, enable) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, bool> GetEnableIIRFilters(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, bool>;
        }

        /// <summary>
        /// The argument order is channel, active, frequency, order, type, ripple. The high-pass and
        /// low-pass setters share this layout.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetHighPassFilter(ivF1RequestObjectChannel channel, bool active, double frequency, int order, int type, double ripple)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, active, frequency, order, type, ripple) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandResult<ivF1CommandError> SetLowPassFilter(ivF1RequestObjectChannel channel, bool active, double frequency, int order, int type, double ripple)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, active, frequency, order, type, ripple) as ivCommandResult<ivF1CommandError>;
        }

        /// <summary>
        /// This setter adds an int width after the frequency, so it takes seven arguments, all
        /// forwarded by position to the target method.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetBandPassFilter(ivF1RequestObjectChannel channel, bool active, double frequency, int width, int order, int type, double ripple)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, active, frequency, width, order, type, ripple) as ivCommandResult<ivF1CommandError>;
        }

        #endregion

        #region TCG

        /// <summary>
        /// The TCG enable flag is per channel. Mode, reference level and points are set by the
        /// separate commands below.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetEnableTCG(ivF1RequestObjectChannel channel, bool enable)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, enable) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, bool> GetEnableTCG(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, bool>;
        }

        /// <summary>
        /// Sets mode and reference level in one call. GetTCGMode returns both together in a single
        /// response object.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetTCGMode(ivF1RequestObjectChannel channel, int mode, double referenceLevel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, mode, referenceLevel) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGMode> GetTCGMode(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGMode>;
        }

        /// <summary>
        /// Takes no index. The new point's position and initial value are decided by the target
        /// processor; GetNumberOfTCGPoints reports the resulting count.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> AddTCGPoint(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandResult<ivF1CommandError> RemoveTCGPoint(ivF1RequestObjectChannel channel, int point)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, point) as ivCommandResult<ivF1CommandError>;
        }

        /// <summary>
        /// Addresses a point by its int index and sets gain and delay together. The valid index
        /// range is whatever GetNumberOfTCGPoints reports, if the target checks it.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetTCGPointValue(ivF1RequestObjectChannel channel, int point, double gain, double delay)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, point, gain, delay) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGPointValue> GetTCGPointValue(ivF1RequestObjectChannel channel, int point)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, point) as ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGPointValue>;
        }

        public override ivCommandValueResult<ivF1CommandError, int> GetNumberOfTCGPoints(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, int>;
        }

        #endregion

        #region Ascan

        /// <summary>
        /// The raw A-scan settings are per channel: an enable flag plus delay and field as doubles,
        /// each with a matching getter.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetEnableRawASCAN(ivF1RequestObjectChannel channel, bool enable)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, enable) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, bool> GetEnableRawASCAN(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, bool>;
        }

        public override ivCommandResult<ivF1CommandError> SetRawASCANDelay(ivF1RequestObjectChannel channel, double delay)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, delay) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetRawASCANDelay(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, double>;
        }

        public override ivCommandResult<ivF1CommandError> SetRawASCANField(ivF1RequestObjectChannel channel, double field)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, field) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetRawASCANField(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, double>;
        }


        #endregion

        #region Encoders

        /// <summary>
        /// Parameterless, so it needs general-command routing. The count it returns bounds the
        /// encoder indexes used below, if the target checks them.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, int> GetNumberEncoders()
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name) as ivCommandValueResult<ivF1CommandError, int>;
        }

        /// <summary>
        /// The encoder index is an int in first position. For the same reason as AddChannel, only
        /// general-command routing can handle it.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetEncoderValue(int encoder, double value)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, encoder, value) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetEncoderValue(int encoder)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, encoder) as ivCommandValueResult<ivF1CommandError, double>;
        }

        public override ivCommandResult<ivF1CommandError> SetEncoderGrid(int encoder, double grid)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, encoder, grid) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetEncoderGrid(int encoder)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, encoder) as ivCommandValueResult<ivF1CommandError, double>;
        }

        #endregion

        #region Scan

        /// <summary>
        /// Public entry point for creating a scan. It goes through CallProcessor, so it raises the
        /// completion callback for its command id and returns the new scan's id string in the value
        /// result.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, string> CreateScan(string name, bool pulseEcho, int numberOfShots,
            int initialElementTx, int initialElementRx, int apertureTx, int apertureRx, int elementStepTx, int elementStepRx,
            double incrementXmm, double offsetX, double wedgeDelay)
        {
            // Twelve arguments are forwarded in declared order. The first is a string name, so
            // this too can only be routed as a general command.
            return
                CallProcessor(MethodBase.GetCurrentMethod().Name, name, pulseEcho, numberOfShots, initialElementTx, initialElementRx, apertureTx,
                    apertureRx, elementStepTx, elementStepRx, incrementXmm, offsetX, wedgeDelay) as ivCommandValueResult<ivF1CommandError, string>;
        }

        /// <summary>
        /// An internal overload that adds errorIfAreadyExists. It skips CallProcessor entirely: no
        /// reflection, no routing and no completion callback. The call always goes straight to
        /// GeneralCommandProcessor.
        /// </summary>
        internal ivCommandValueResult<ivF1CommandError, string> CreateScan(string name, bool pulseEcho, int numberOfShots, int initialElementTx,
            int initialElementRx, int apertureTx, int apertureRx, int elementStepTx, int elementStepRx, double incrementXmm, double offsetX,
            double wedgeDelay, bool errorIfAreadyExists)
        {
            // Calls the general processor directly, so callers of this overload must not count on
            // callbacks registered for the scan-creation command id.
            return
                GeneralCommandProcessor.CreateScan(name, pulseEcho, numberOfShots, initialElementTx, initialElementRx, apertureTx, apertureRx,
                    elementStepTx, elementStepRx, incrementXmm, offsetX, wedgeDelay, errorIfAreadyExists);
        }


        /// <summary>
        /// The scan id is the first argument and is a string, so general routing is required. The
        /// same applies to LoadScan, SaveScan and GetScanId below.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> DeleteScan(string scanId)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, scanId) as ivCommandResult<ivF1CommandError>;
        }

        /// <summary>
        /// Returns the id of the loaded scan as a string. The name and path are forwarded
        /// unchanged.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, string> LoadScan(string name, string path)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, name, path) as ivCommandValueResult<ivF1CommandError, string>;
        }

        /// <summary>
        /// The bool error flag is passed through unchanged. How it affects saving is decided by the
        /// target processor.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SaveScan(string scanId, string path, bool error)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, scanId, path, error) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandResult<ivF1CommandError> LoadScanFromDB()
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name) as ivCommandResult<ivF1CommandError>;
        }

        /// <summary>
        /// Looks a scan up by an int index. The index is the first argument, so it must be routed
        /// as a general command.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, string> GetScanId(int index)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, index) as ivCommandValueResult<ivF1CommandError, string>;
        }

        #endregion

        #region Channel

        /// <summary>
        /// Returns the module list built by the target processor. The list is not filtered or
        /// copied here.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, List<ivF1ResponseObjectModule>> GetModules()
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name) as ivCommandValueResult<ivF1CommandError, List<ivF1ResponseObjectModule>>;
        }

        #endregion

        #region Pulser Parameters

        /// <summary>
        /// Pulser parameters are addressed by a uint MAC in first position. If this command is
        /// typed as a module command, GetCommandProcessorByMAC picks the processor from that MAC's
        /// module type. The unboxing there works only because the MAC arrives as a boxed uint.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetPulserVoltage(uint mac, double voltage)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, mac, voltage) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetPulserVoltage(uint mac)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, mac) as ivCommandValueResult<ivF1CommandError, double>;
        }

        /// <summary>
        /// Mode and cycles are uint values, forwarded unchanged after the MAC.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetPulserMode(uint mac, uint mode)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, mac, mode) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, uint> GetPulserMode(uint mac)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, mac) as ivCommandValueResult<ivF1CommandError, uint>;
        }

        public override ivCommandResult<ivF1CommandError> SetPulserCycles(uint mac, uint cycles)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, mac, cycles) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, uint> GetPulserCycles(uint mac)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, mac) as ivCommandValueResult<ivF1CommandError, uint>;
        }


        #endregion

        #region RxParameters

        /// <summary>
        /// The order is MAC, physical channel index, value. The MAC stays in first position, and
        /// that is what module routing reads.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetHighPassAnalogFilterFrequency(uint mac, int physicalChannel, int frequency)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, mac, physicalChannel, frequency) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, int> GetHighPassAnalogFilterFrequency(uint mac, int physicalChannel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, mac, physicalChannel) as ivCommandValueResult<ivF1CommandError, int>;
        }

        public override ivCommandResult<ivF1CommandError> SetRxProbePreamplifierSupplyOn(uint mac, int physicalChannel, bool enable)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, mac, physicalChannel, enable) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, bool> GetRxProbePreamplifierSupplyOn(uint mac, int physicalChannel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, mac, physicalChannel) as ivCommandValueResult<ivF1CommandError, bool>;
        }


        #endregion

        #region Calibration

        /// <summary>
        /// Per-element calibration values are addressed by MAC and element index. Gain, Tx delay
        /// and Rx delay each have their own set/get pair.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetElementCalibrationGain(uint mac, int element, double gain)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, mac, element, gain) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetElementCalibrationGain(uint mac, int element)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, mac, element) as ivCommandValueResult<ivF1CommandError, double>;
        }

        public override ivCommandResult<ivF1CommandError> SetElementCalibrationTxDelay(uint mac, int element, double delay)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, mac, element, delay) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetElementCalibrationTxDelay(uint mac, int element)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, mac, element) as ivCommandValueResult<ivF1CommandError, double>;
        }

        public override ivCommandResult<ivF1CommandError> SetElementCalibrationRxDelay(uint mac, int element, double delay)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, mac, element, delay) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetElementCalibrationRxDelay(uint mac, int element)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, mac, element) as ivCommandValueResult<ivF1CommandError, double>;
        }

        public override ivCommandResult<ivF1CommandError> SetElementEnabled(uint mac, int element, bool enabled)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, mac, element, enabled) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, bool> GetElementEnabled(uint mac, int element)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, mac, element) as ivCommandValueResult<ivF1CommandError, bool>;
        }

        /// <summary>
        /// The single-probe flag is keyed by MAC and channel index, not by a channel request
        /// object.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetSingleProbeMode(uint mac, int channelIndex, bool singleProbe)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, mac, channelIndex, singleProbe) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, bool> GetSingleProbeMode(uint mac, int channelIndex)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, mac, channelIndex) as ivCommandValueResult<ivF1CommandError, bool>;
        }


        /// <summary>
        /// Takes a channel and returns a uint, which by its name is a module MAC. The pair with
        /// GetTXModule below mirrors the RX/TX routing sides.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, uint> GetRXModule(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, uint>;
        }

        public override ivCommandValueResult<ivF1CommandError, uint> GetTXModule(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, uint>;
        }

        /// <summary>
        /// A per-MAC switch. The high voltage, global TX and near-field matching flags share the
        /// MAC-first layout.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetHighVoltageOff(uint mac, bool enable)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, mac, enable) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, bool> GetHighVoltageOff(uint mac)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, mac) as ivCommandValueResult<ivF1CommandError, bool>;
        }

        public override ivCommandResult<ivF1CommandError> SetGlobalTXEnable(uint mac, bool enable)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, mac, enable) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, bool> GetGlobalTXEnable(uint mac)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, mac) as ivCommandValueResult<ivF1CommandError, bool>;
        }

        public override ivCommandResult<ivF1CommandError> SetNearFieldMatchingOn(uint mac, bool enable)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, mac, enable) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, bool> GetNearFieldMatchingOn(uint mac)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, mac) as ivCommandValueResult<ivF1CommandError, bool>;
        }

        #endregion

        #region Echoes

        /// <summary>
        /// Returns the A-scan response object for one channel and shot, taken from the
        /// sub-processor's value result.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectAscan> GetAscan(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, shot) as ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectAscan>;
        }

        /// <summary>
        /// Returns a list of echo objects from the target processor. It may be empty; what counts
        /// as failure is signalled through the error in the result.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, List<ivF1ResponseObjectEcho>> GetEchoes(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, shot) as ivCommandValueResult<ivF1CommandError, List<ivF1ResponseObjectEcho>>;
        }

        #endregion

        #region Sound Velocity

        /// <summary>
        /// Sound velocity is set separately for ACQ, RAW and IG, with a getter for each, all per
        /// channel.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetACQSoundVelocity(ivF1RequestObjectChannel channel, double soundVelocity)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, soundVelocity) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetACQSoundVelocity(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, double>;
        }

        public override ivCommandResult<ivF1CommandError> SetRAWSoundVelocity(ivF1RequestObjectChannel channel, double soundVelocity)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, soundVelocity) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetRAWSoundVelocity(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, double>;
        }

        public override ivCommandResult<ivF1CommandError> SetIGSoundVelocity(ivF1RequestObjectChannel channel, double soundVelocity)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, soundVelocity) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetIGSoundVelocity(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, double>;
        }

        #endregion

        #region Calibration

        /// <summary>
        /// Takes a cursor request object rather than a channel. RX or TX routing would cast
        /// parameters[0] to ivF1RequestObjectChannel, which only succeeds if the cursor's runtime
        /// type derives from it.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, int> GetACQSampleCursor(ivF1RequestObjectCursor cursor)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, cursor) as ivCommandValueResult<ivF1CommandError, int>;
        }

        public override ivCommandValueResult<ivF1CommandError, int> GetRAWSampleCursor(ivF1RequestObjectCursor cursor)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, cursor) as ivCommandValueResult<ivF1CommandError, int>;
        }

        /// <summary>
        /// One-echo calibration takes a known sound velocity, a sample index and a sound path.
        /// programWedgeDelay is forwarded to the target, which decides what it programs.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> CalibrateACQOneEcho(ivF1RequestObjectChannel channel, double soundVelocity, int sample, double soundPath, bool programWedgeDelay)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, soundVelocity, sample, soundPath, programWedgeDelay) as ivCommandResult<ivF1CommandError>;
        }

        /// <summary>
        /// Two-echo calibration takes two samples and two sound paths and returns a double in the
        /// value result. The ACQ form adds programWedgeDelay; the RAW and IG forms below do not.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, double> CalibrateACQTwoEchoes(ivF1RequestObjectChannel channel, int sample1, int sample2, double soundPath1, double soundPath2, bool programWedgeDelay)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, sample1, sample2, soundPath1, soundPath2, programWedgeDelay) as ivCommandValueResult<ivF1CommandError, double>;
        }

        public override ivCommandResult<ivF1CommandError> CalibrateRAWOneEcho(ivF1RequestObjectChannel channel, double soundVelocity, int sample, double soundPath)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, soundVelocity, sample, soundPath) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, double> CalibrateRAWTwoEchoes(ivF1RequestObjectChannel channel, int sample1, int sample2, double soundPath1, double soundPath2)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, sample1, sample2, soundPath1, soundPath2) as ivCommandValueResult<ivF1CommandError, double>;
        }

        public override ivCommandResult<ivF1CommandError> CalibrateIGOneEcho(ivF1RequestObjectChannel channel, double soundVelocity, int sample, double soundPath)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, soundVelocity, sample, soundPath) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, double> CalibrateIGTwoEchoes(ivF1RequestObjectChannel channel, int sample1, int sample2, double soundPath1, double soundPath2)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, sample1, sample2, soundPath1, soundPath2) as ivCommandValueResult<ivF1CommandError, double>;
        }

        /// <summary>
        /// Read-only. Returns the ACQ sound path origin for the channel as a double.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, double> GetACQSoundPathOrigin(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, double>;
        }

        #endregion

        #region Units

        /// <summary>
        /// Returns unit descriptor objects for the channel. They come from the target processor as
        /// they are.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectCurrentSPUnit> GetCurrentSoundPathUnit(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectCurrentSPUnit>;
        }

        public override ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectCurrentAmplitudeUnit> GetCurrentAmplitudeUnit(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectCurrentAmplitudeUnit>;
        }



        #endregion

        #region Active Tool

        /// <summary>
        /// Two int tool ids, master then slave. With an int first argument, only general-command
        /// routing applies.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetActiveTool(int masterTool, int slaveTool)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, masterTool, slaveTool) as ivCommandResult<ivF1CommandError>;
        }

        #endregion

        #region SNS

        /// <summary>
        /// Both SNS calibration commands take a channel first, then a file source (a built-in uint
        /// id or a path string), then an effort value.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> CalibrateSNSFromBuiltInFile(ivF1RequestObjectChannel channel, uint snsiFileId, double effort)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, snsiFileId, effort) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandResult<ivF1CommandError> CalibrateSNSFromPath(ivF1RequestObjectChannel channel, string snsiFilePath, double effort)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, snsiFilePath, effort) as ivCommandResult<ivF1CommandError>;
        }

        /// <summary>
        /// The SNS enable flag and its getter follow the channel-first pattern like the other
        /// per-channel toggles.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetEnableSNS(ivF1RequestObjectChannel channel, bool enable)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel, enable) as ivCommandResult<ivF1CommandError>;
        }

        public override ivCommandValueResult<ivF1CommandError, bool> GetEnableSNS(ivF1RequestObjectChannel channel)
        {
            return CallProcessor(MethodBase.GetCurrentMethod().Name, channel) as ivCommandValueResult<ivF1CommandError, bool>;
        }

        #endregion

        #endregion

        #region Aux

        /// <summary>
        /// Chooses the target processor in two stages. First the command's description attribute
        /// gives its type. General commands go to GeneralCommandProcessor, and module commands are
        /// routed by the MAC in parameters[0]. For RX and TX commands, the first argument is read
        /// as a channel and the module type of that physical channel's RX or TX setting is then
        /// mapped to one of seven processors. An unknown type at either stage throws an
        /// ArgumentOutOfRangeException.
        /// </summary>
        private ivF1AbstractCommandProcessor GetCommandProcessor(ivF1CommandId commandId, params object[] parameters)
        {
            // The attribute lookup depends entirely on ivF1CommandUtils. A command id without a
            // description attribute fails there or on the Type read below.
            ivF1CommandDescriptionAttribute attribute = ivF1CommandUtils.GetCommandDescriptionAttribute(commandId);

            ivF1CommandType type = attribute.Type;

            // Assigned only in the RX and TX branches. Every other branch returns or throws before
            // the module-type switch, which satisfies definite assignment.
            WF1_MODULE_TYPE mt;

            switch (type)
            {
                // General commands ignore the arguments entirely, so they are the only type that
                // works with no arguments or a non-channel first argument.
                case ivF1CommandType.GeneralCommand:
                    return GeneralCommandProcessor;
                case ivF1CommandType.RXCommand:
                    // The channel's Value is used directly as the index into PhysicalChannels. For
                    // example, Value 3 reads PhysicalChannels[3]. An empty parameter list throws
                    // an IndexOutOfRangeException, and a first argument of another type throws an
                    // InvalidCastException.
                    var ch = (ivF1RequestObjectChannel)parameters[0];
                    // RX commands are routed by the receive side's module type. The cast to
                    // ivF1PhysicalChannel requires the stored entry to be of that type.
                    mt = ((ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[ch.Value]).SettingRX.ModuleType;
                    break;
                case ivF1CommandType.TXCommand:
                    var ch2 = (ivF1RequestObjectChannel)parameters[0];
                    // Same indexing as the RX branch, but the transmit side's module type decides
                    // the processor. A channel whose TX and RX sides sit on different module types
                    // can reach two different processors.
                    mt = ((ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[ch2.Value]).SettingTX.ModuleType;
                    break;
                case ivF1CommandType.ModuleCommand:
                    // Unboxing needs the first argument to be a boxed uint exactly. A boxed int
                    // with the same value would throw an InvalidCastException, which is why the
                    // MAC-based wrappers declare mac as uint.
                    return GetCommandProcessorByMAC((uint)parameters[0]);
                default:
                    // Reached for any command type not handled above.
                    throw new ArgumentOutOfRangeException();
            }

            // The same mapping as in GetCommandProcessorByMAC. Adding a module type means adding a
            // case to both switches, a field, and a constructor line.
            switch (mt)
            {
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                    return FPR8CommandProcessor;
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                    return FPR8ACommandProcessor;
                case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    return FTT2CommandProcessor;
                case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                    return FPRHF1CommandProcessor;
                case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                    return FPA128MCommandProcessor;
                case WF1_MODULE_TYPE.WF1_MODULE_FSC:
                    return FSCCommandProcessor;
                case WF1_MODULE_TYPE.WF1_MODULE_FDH4:
                    return FDH4CommandProcessor;
                // A module type with no processor, for example a new hardware type, makes the
                // whole command throw before anything is invoked.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Public so callers can reach a module's processor directly by MAC. Calls made on the
        /// returned processor bypass CallProcessor, so they raise no completion callbacks.
        /// </summary>
        public ivF1AbstractCommandProcessor GetCommandProcessorByMAC(uint mac)
        {
            // The module is found through the electronic configuration. What GetModuleByMAC does
            // for an unknown MAC is decided there; the ModuleType read happens on whatever it
            // returns.
            var mt = m_electronic_system.F1Configuration.ElectronicConfiguration.GetModuleByMAC(mac).ModuleType;

            switch (mt)
            {
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                    return FPR8CommandProcessor;
                case WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                    return FPR8ACommandProcessor;
                case WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    return FTT2CommandProcessor;
                case WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                    return FPRHF1CommandProcessor;
                case WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                    return FPA128MCommandProcessor;
                case WF1_MODULE_TYPE.WF1_MODULE_FSC:
                    return FSCCommandProcessor;
                case WF1_MODULE_TYPE.WF1_MODULE_FDH4:
                    return FDH4CommandProcessor;
                // Unmapped module types throw here too, matching the second switch in
                // GetCommandProcessor.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion // Aux

        #endregion // Virtual Methods

        /// <summary>
        /// One processor per supported module type. These are created once in the constructor and
        /// reused for every routed command, so any state they keep lasts across calls.
        /// </summary>
        internal readonly ivF1FPR8CommandProcessor FPR8CommandProcessor;
        internal readonly ivF1FPR8ACommandProcessor FPR8ACommandProcessor;
        internal readonly ivF1FTT2CommandProcessor FTT2CommandProcessor;
        internal readonly ivF1FPRHF1CommandProcessor FPRHF1CommandProcessor;
        internal readonly ivF1FPA128MCommandProcessor FPA128MCommandProcessor;
        internal readonly ivF1FSCCommandProcessor FSCCommandProcessor;
        internal readonly ivF1FDH4CommandProcessor FDH4CommandProcessor;
        /// <summary>
        /// Handles commands whose attribute type is general, and also serves the internal
        /// CreateScan overload directly.
        /// </summary>
        internal readonly ivF1GeneralCommandProcessor GeneralCommandProcessor;

        /// <summary>
        /// Adds a callback to the chain for one command id. The callback fires after every
        /// successful dispatch of that command through CallProcessor. Adding the same callback
        /// twice makes it run twice per command.
        /// </summary>
        public void AssociateToCommandEvent(ivF1CommandId commandId, ProcessCommandFinishedEventHandler callback)
        {
            // Creates the entry on first registration. Later registrations for the same id are
            // added to the existing chain.
            if (!m_events.ContainsKey(commandId))
            {
                // The empty delegate keeps the entry non-null even after every real callback has
                // been removed, so OnProcessCommandFinished can invoke any existing key without a
                // null check.
                m_events[commandId] = delegate { };
            }
            // Delegates are immutable, so this stores a new combined delegate under the key. A
            // dispatch already running keeps the chain it started with.
            m_events[commandId] += callback;
        }

        /// <summary>
        /// Removes one registration of the callback for a command id. Unknown ids are ignored, and
        /// the key itself stays in the dictionary.
        /// </summary>
        public void DeassociateToCommandEvent(ivF1CommandId commandId, ProcessCommandFinishedEventHandler callback)
        {
            // Guards against an unregistered id. The indexer would throw a KeyNotFoundException on
            // the read that -= performs.
            if (m_events.ContainsKey(commandId))
            {
                // Delegate removal takes off the last matching occurrence only, so a callback
                // added twice needs two calls to remove. Removing a callback that was never added
                // leaves the chain unchanged.
                m_events[commandId] -= callback;
            }
        }
    }
}
