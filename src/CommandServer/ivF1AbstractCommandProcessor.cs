/*
 * Provides a base command processor in which every virtual method answers with an
 * ivF1CommandError.NotSupported result and reads neither its arguments nor any state. A derived
 * processor overrides only the calls it supports, so a client gets NotSupported for all the
 * others. The calls cover channel and shot setup, per-channel and per-gate settings, filters, TCG
 * points, raw A-scan windows, encoders, scans, per-module settings keyed by mac, acquisition reads
 * and calibration. The ivF1 system sits in a protected field that derived classes share. Static
 * helpers compare doubles with a relative tolerance, and an internal helper looks up an
 * ivF1CommandProcessor method by name for its XML documentation.
 */
using ivCommands.Logic.Utils;
using ivF1Commands.Client;
using ivF1Commands.Entities;
using ivKernel;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ivF1.CommandServer
{
    /// <summary>
    /// Class for ivF1CommandClients. 
    /// Must be derived in an specific ivF1CommandProcessor
    /// </summary>
    public abstract class ivF1AbstractCommandProcessor : ivF1CommandClientInterface
    {
        #region CONSTANTS
        /// <summary>
        /// Plays two roles in the auxiliary methods. It is the relative tolerance of the
        /// two-argument EqualsPrecision. It is also the absolute threshold at which both overloads
        /// treat the first value as zero, even when the three-argument overload gets a different
        /// precision.
        /// </summary>
        protected const double COMPARE_DOUBLE_DEFAULT_PRECISION = 0.00001;

        #endregion

        /// <summary>
        /// Nothing in this class assigns or reads this field, and the protected constructor leaves
        /// it null. A derived processor must set it before any override that uses it.
        /// </summary>
        protected ivF1 m_electronic_system;
				
				#region VIRTUAL METHODS
        /// <summary>
        /// Default for adding a channel. It returns NotSupported with an explicit int value of 0
        /// and creates nothing from tx, rx or scanId. Callers must check the error part before
        /// using the value, because 0 comes back whenever the call is not overridden.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, int> AddChannel(
          int tx,
          int rx,
          string scanId)
        {
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.NotSupported, 0);
        }
        /// <summary>
        /// The channel request object is never dereferenced here. A null channel therefore gives
        /// the same NotSupported result as a real one, not an exception. This holds for every
        /// method in this region that takes a request object.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> RemoveChannel(ivF1RequestObjectChannel channel)
        {
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// The base keeps no channel list, so this call has nothing to program. An override of
        /// AddChannel or RemoveChannel needs its own store for an override of this call to act on.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> ProgramChannels()
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Returns NotSupported like ProgramChannels, so a caller that tries one and then the other
        /// gets the same answer from both in the base.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> DiscardChannelChanges()
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Passes an explicit count of 0, the same placeholder value that AddChannel returns.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, int> GetNumChannels()
        {
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.NotSupported, 0);
        }
        /// <summary>
        /// One of the few channel-level setters that also takes a shot request object. Neither
        /// object is read in the base.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetActiveChannelShot(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Uses the single-argument result constructor, so no value is passed here, unlike
        /// GetNumChannels, which passes 0. The value part is whatever that constructor leaves.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, int> GetActiveChannel()
        {
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// The tx number is not range-checked here. Any int, including a negative one, gives the
        /// same NotSupported result.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetTxPhysicalChannel(ivF1RequestObjectChannel logicChannel, int tx)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Returns -1 as the value part instead of 0. A caller that reads the value without
        /// checking the error therefore gets -1.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, int> GetTxPhysicalChannel(ivF1RequestObjectChannel logicChannel)
        {
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.NotSupported, -1);
        }
        /// <summary>
        /// Mirrors SetTxPhysicalChannel for the receive side. The rx argument is not checked.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetRxPhysicalChannel(ivF1RequestObjectChannel logicChannel, int rx)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Returns -1 as the value, the same placeholder the tx getter uses.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, int> GetRxPhysicalChannel(ivF1RequestObjectChannel logicChannel)
        {
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.NotSupported, -1);
        }
        /// <summary>
        /// scanId is not looked up or compared against created scans. An empty or unknown id gives
        /// the same result.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetChannelScan(ivF1RequestObjectChannel logicChannel, string scanId)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Returns an empty string as the scan id value. No lookup by logicChannel takes place.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, string> GetChannelScan(ivF1RequestObjectChannel logicChannel)
        {

            return new ivCommandValueResult<ivF1CommandError, string>(ivF1CommandError.NotSupported, "");
        }
        
        /// <summary>
        /// Passes false explicitly as the value, so an unchecked read reports auto-adjust as off.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, bool> GetAutoAdjustChannelsDuration()
        {
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.NotSupported, false);
        }
        /// <summary>
        /// The flag is ignored. Setting true or false leaves GetAutoAdjustChannelsDuration
        /// returning false in the base.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetAutoAdjustChannelsDuration(bool autoAdjust)
        {
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// prf is not validated. Zero, negative, infinite or NaN values all give NotSupported, so
        /// any range rule belongs in the override.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetCalPRF(double prf)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Separate from SetCalPRF, so an override can hold distinct calibration and acquisition
        /// PRF values. Both are unchecked here.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetAcqPRF(double prf)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// The source number is an int with no range check in the base.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetAcqTriggerSource(int source)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// mode is passed as a raw int. No enumeration restricts it here.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetChannelsMode(int mode)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Like the other getters that call the single-argument constructor, this one sets no PRF
        /// value explicitly.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, double> GetCalPRF()
        {

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, double> GetAcqPRF()
        {

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// The paired setter takes an int, and this getter returns one, but nothing is stored in
        /// between in the base.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, int> GetAcqTriggerSource()
        {

            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, int> GetChannelsMode()
        {

            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Shot counts are asked per channel, so an override can give channels different numbers of
        /// shots.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, int> GetNumShots(ivF1RequestObjectChannel channel)
        {

            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Takes no channel, unlike GetNumShots.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, int> GetActiveShot()
        {

            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Gain values are doubles with no limits here. Any value reaches an override unchanged.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetAnalogGain(ivF1RequestObjectChannel channel, double gain)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, double> GetAnalogGain(ivF1RequestObjectChannel channel)
        {

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// The digital gain is set per channel, alongside the analog gain.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetDigitalGain(ivF1RequestObjectChannel channel, double gain)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, double> GetDigitalGain(ivF1RequestObjectChannel channel)
        {

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// This correction is set per channel and per shot, unlike SetAnalogGain, which is per
        /// channel only.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetAnalogGainCorrection(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, double gain)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Needs the same channel and shot pair as its setter to identify one correction.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, double> GetAnalogGainCorrection(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// pulseWidth is taken as a double per channel. Units are not fixed by this class.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetPulseWidth(ivF1RequestObjectChannel channel, double pulseWidth)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, double> GetPulseWidth(ivF1RequestObjectChannel channel)
        {

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// The enable flag is ignored in the base, and GetMuteEnable stays NotSupported regardless.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetMuteEnable(ivF1RequestObjectChannel channel, bool enable)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, bool> GetMuteEnable(ivF1RequestObjectChannel channel)
        {

            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// The length value has no bounds check here.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetMuteLength(ivF1RequestObjectChannel channel, double length)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, double> GetMuteLength(ivF1RequestObjectChannel channel)
        {

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Per-channel boolean switch, handled like the other enable setters.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetExtendedRangeEnable(ivF1RequestObjectChannel channel, bool enable)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, bool> GetExtendedRangeEnable(ivF1RequestObjectChannel channel)
        {

            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// waveType is a raw int. Valid codes are defined only by an override.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetWaveform(ivF1RequestObjectChannel channel, int waveType)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, int> GetWaveform(ivF1RequestObjectChannel channel)
        {

            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// postTrigger is a per-channel double with no checks here.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetPosttrigger(ivF1RequestObjectChannel channel, double postTrigger)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, double> GetPosttrigger(ivF1RequestObjectChannel channel)
        {
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Delay and field are keyed by channel and shot, so an override can give each shot its own
        /// window.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetDelay(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, double delay)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, double> GetDelay(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Pairs with SetDelay, keyed by the same channel and shot.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetField(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, double field)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, double> GetField(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Has no setter in this class. Only SetFrecuencyPrescaler and GetFrecuencyPrescaler adjust
        /// sampling here.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, double> GetBaseSamplingFrequency(ivF1RequestObjectChannel channel)
        {

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// The prescaler value arrives in a double parameter named frequency. It is not checked in
        /// the base.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetFrecuencyPrescaler(ivF1RequestObjectChannel channel, double frequency)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Overrides must keep this exact method name to match the interface member.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, double> GetFrecuencyPrescaler(ivF1RequestObjectChannel channel)
        {

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// A read-only value per channel, with no setter in this class.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, double> GetInterfacePoint(ivF1RequestObjectChannel channel)
        {

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// First of the interface gate settings. Each is per channel only, unlike the hardware
        /// gates, which are also keyed by shot and gate number.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetInterfaceGateEnabled(ivF1RequestObjectChannel channel, bool enabled)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, bool> GetInterfaceGateEnabled(ivF1RequestObjectChannel channel)
        {

            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// delay is unchecked, like the width and threshold setters that follow.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetInterfaceGateDelay(ivF1RequestObjectChannel channel, double delay)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, double> GetInterfaceGateDelay(ivF1RequestObjectChannel channel)
        {

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandResult<ivF1CommandError> SetInterfaceGateWidth(ivF1RequestObjectChannel channel, double width)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, double> GetInterfaceGateWidth(ivF1RequestObjectChannel channel)
        {

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// The threshold is a double per channel and is not limited here.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetInterfaceGateThreshold(ivF1RequestObjectChannel channel, double threshold)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, double> GetInterfaceGateThreshold(ivF1RequestObjectChannel channel)
        {

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Polarity is a raw int. Meaningful values come only from an override.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetInterfaceGatePolarity(ivF1RequestObjectChannel channel, int polarity)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, int> GetInterfaceGatePolarity(ivF1RequestObjectChannel channel)
        {

            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Keyed by channel and shot, like the compression settings below.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetEnable8BitsMode(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, bool enable)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, bool> GetEnable8BitsMode(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {

            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Enables compression for one channel and shot pair. SetCompressionFactor holds the factor
        /// separately.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetEnableCompressionMode(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, bool enable)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, bool> GetEnableCompressionMode(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {

            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// compression is a double with no range check. Zero or negative factors also return
        /// NotSupported.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetCompressionFactor(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, double compression)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, double> GetCompressionFactor(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// The hardware gate calls take a gate index as an int alongside channel and shot. Negative
        /// or out-of-range gates are not rejected in the base.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetHWGateDelay(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate, double delay)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, double> GetHWGateDelay(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
        {

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Width pairs with SetHWGateDelay and uses the same channel, shot and gate key.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetHWGateWidth(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate, double width)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, double> GetHWGateWidth(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
        {

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Threshold for one gate of one channel and shot. Nothing is stored.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetHWGateThreshold(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate, double threshold)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, double> GetHWGateThreshold(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
        {

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Takes the mse value as a double per gate.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetHWGateMse(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate, double mse)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, double> GetHWGateMse(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
        {

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);             
        }
        /// <summary>
        /// echoes is an int count with no range check here.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetHWGateEchoes(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate, int echoes)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Returns an int to match the setter, with no value passed explicitly.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, int> GetHWGateEchoes(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
        {

            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// The global gate setters take a channel and a gate but no shot. The delay and width
        /// variants also take deep, which, like the other arguments, is not read here.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetGlobalHWGateDelay(ivF1RequestObjectChannel channel, int gate, bool deep, double delay)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Same argument shape as SetGlobalHWGateDelay, with width in place of delay.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetGlobalHWGateWidth(ivF1RequestObjectChannel channel, int gate, bool deep, double width)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Unlike the delay and width globals, this one has no deep flag.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetGlobalHWGateThreshold(ivF1RequestObjectChannel channel, int gate, double threshold)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandResult<ivF1CommandError> SetGlobalHWGateMse(ivF1RequestObjectChannel channel, int gate, double mse)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Global counterpart of SetHWGateEchoes, without a shot argument.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetGlobalHWGateEchoes(ivF1RequestObjectChannel channel, int gate, int echoes)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Enables one gate of one channel and shot.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetEnableHWGate(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate, bool enable)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, bool> GetEnableHWGate(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, int gate)
        {

            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Enables a gate for a channel without naming a shot.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetGlobalEnableHWGate(ivF1RequestObjectChannel channel, int gate, bool enable)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Overrides must use this exact spelling of the name, which differs from the
        /// GetEnableIterativeFilters getter.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetEnableIterattiveFilters(ivF1RequestObjectChannel channel, bool enable)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, bool> GetEnableIterativeFilters(ivF1RequestObjectChannel channel)     
        {       
               return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.NotSupported);       
        }      
        /// <summary>
        /// type is a raw int selecting a filter kind only in an override. It is ignored here.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetIterativeFilterType(ivF1RequestObjectChannel channel,int type)        {          
                  return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);        }        
        public virtual ivCommandValueResult<ivF1CommandError, int> GetIterativeFilterType(ivF1RequestObjectChannel channel)      
         {      
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.NotSupported);        }
        /// <summary>
        /// Shares the Iterattive spelling with SetEnableIterattiveFilters, while the getter below
        /// uses Iterative.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetIterattiveFilterOrder(ivF1RequestObjectChannel channel, int order)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, int> GetIterativeFilterOrder(ivF1RequestObjectChannel channel)
        {
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Enables the IIR filters per channel, separately from the iterative filters above.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetEnableIIRFilters(ivF1RequestObjectChannel channel, bool enable)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, bool> GetEnableIIRFilters(ivF1RequestObjectChannel channel)
        {
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Passes the whole filter setup in one call, active flag included. None of frequency,
        /// order, type or ripple is validated here.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetHighPassFilter(ivF1RequestObjectChannel channel, bool active, double frequency, int order, int type, double ripple)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Same argument shape as SetHighPassFilter, for the low-pass case.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetLowPassFilter(ivF1RequestObjectChannel channel, bool active, double frequency, int order, int type, double ripple)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Adds a width argument typed as int while frequency stays a double. None of the values is
        /// checked here.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetBandPassFilter(ivF1RequestObjectChannel channel, bool active, double frequency, int width, int order, int type, double ripple)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Switches TCG per channel. No TCG points are kept in the base.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetEnableTCG(ivF1RequestObjectChannel channel, bool enable)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, bool> GetEnableTCG(ivF1RequestObjectChannel channel)
        {
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Sets a mode code and a reference level together. Neither is stored.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetTCGMode(ivF1RequestObjectChannel channel, int mode, double referenceLevel)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Returns a response object in the value part, which the single-argument constructor
        /// leaves unset.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGMode> GetTCGMode(ivF1RequestObjectChannel channel)
        {
            return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGMode>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Takes no gain or delay. Points get their values afterwards through SetTCGPointValue by
        /// index.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> AddTCGPoint(ivF1RequestObjectChannel channel)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// point is an index with no bounds check here, so removing from an empty list just returns
        /// NotSupported.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> RemoveTCGPoint(ivF1RequestObjectChannel channel, int point)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Sets gain and delay together for the point at the given index.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetTCGPointValue(ivF1RequestObjectChannel channel, int point, double gain, double delay)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Reads back one point by index as a response object.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGPointValue> GetTCGPointValue(ivF1RequestObjectChannel channel, int point)
        {
            return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectTCGPointValue>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Counts the points that AddTCGPoint and RemoveTCGPoint would change.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, int> GetNumberOfTCGPoints(ivF1RequestObjectChannel channel)
        {
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Turns the raw A-scan on or off per channel. Its delay and field are set separately.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetEnableRawASCAN(ivF1RequestObjectChannel channel, bool enable)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, bool> GetEnableRawASCAN(ivF1RequestObjectChannel channel)
        {

            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Delay of the raw A-scan window, unchecked here.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetRawASCANDelay(ivF1RequestObjectChannel channel, double delay)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, double> GetRawASCANDelay(ivF1RequestObjectChannel channel)
        {

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Field of the raw A-scan window, set like its delay.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetRawASCANField(ivF1RequestObjectChannel channel, double field)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, double> GetRawASCANField(ivF1RequestObjectChannel channel)
        {

            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Takes no arguments. Encoder calls below address an encoder by an int index that is not
        /// checked.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, int> GetNumberEncoders()
        {
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Neither encoder nor value is checked, so any index returns NotSupported.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetEncoderValue(int encoder, double value)
        {
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, double> GetEncoderValue(int encoder)
        {
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// grid is a double per encoder. Zero or negative values are not rejected here.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetEncoderGrid(int encoder, double grid)
        {
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, double> GetEncoderGrid(int encoder)
        {
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// None of the twelve scan arguments is validated here. Zero shots, negative apertures or
        /// negative element steps all return NotSupported, and no scan is created.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, string> CreateScan( 
            string name, 
            bool pulseEcho,
            int numberOfShots,
            int initialElementTx,
            int initialElementRx,
            int apertureTx,
            int apertureRx,
            int elementStepTx,
            int elementStepRx,
            double incrementXmm,
            double offsetX,
            double wedgeDelay)
        {
            return new ivCommandValueResult<ivF1CommandError, string>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// scanId is not looked up. Deleting an unknown or empty id gives the same result.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> DeleteScan( string scanId)
        {
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// No file is opened at path, and name is not used.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, string> LoadScan( string name,  string path)
        {
            return new ivCommandValueResult<ivF1CommandError, string>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Nothing is written to path. The error flag, like the other arguments, has no effect in
        /// the base.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SaveScan( string scanId, string path, bool error)
        {
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Takes no arguments and reads no data store in the base.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> LoadScanFromDB() {
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }

        /// <summary>
        /// index is not range-checked. Any int gives NotSupported.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, string> GetScanId( int index)
        {
            return new ivCommandValueResult<ivF1CommandError, string>(ivF1CommandError.NotSupported);
        }

        /// <summary>
        /// The value part is a list of module objects, which the single-argument constructor leaves
        /// unset.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, List<ivF1ResponseObjectModule>> GetModules()     
        {
              return new ivCommandValueResult<ivF1CommandError, List<ivF1ResponseObjectModule>>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// The module-level calls from here on are keyed by a uint mac rather than a channel
        /// request object.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetPulserVoltage(uint mac, double voltage)
        {
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, double> GetPulserVoltage(uint mac)
        {
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Mode and cycles are uint values with no range checks here.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetPulserMode(uint mac, uint mode)
        {
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, uint> GetPulserMode(uint mac)
        {
            return new ivCommandValueResult<ivF1CommandError, uint>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandResult<ivF1CommandError> SetPulserCycles(uint mac, uint cycles)
        {
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, uint> GetPulserCycles(uint mac)
        {
            return new ivCommandValueResult<ivF1CommandError, uint>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Keyed by mac and physical channel. frequency is an int, unlike the double frequencies of
        /// the digital filters.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetHighPassAnalogFilterFrequency(uint mac,int physicalChannel, int frequency)
        {
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, int> GetHighPassAnalogFilterFrequency(uint mac,int physicalChannel)
        {
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Switches the probe preamplifier supply for one physical channel of one module.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetRxProbePreamplifierSupplyOn(uint mac, int physicalChannel, bool enable)
        {
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, bool> GetRxProbePreamplifierSupplyOn(uint mac, int physicalChannel)
        {
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Per-element calibration is keyed by mac and element index. The index is not checked
        /// here.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetElementCalibrationGain(uint mac, int element, double gain)
        {
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, double> GetElementCalibrationGain(uint mac, int element)
        {
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Tx and rx delays are set by separate calls per element.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetElementCalibrationTxDelay(uint mac, int element, double delay)
        {
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, double> GetElementCalibrationTxDelay(uint mac, int element)
        {
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandResult<ivF1CommandError> SetElementCalibrationRxDelay(uint mac, int element, double delay)
        {
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, double> GetElementCalibrationRxDelay(uint mac, int element)
        {
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Enables or disables one element of a module.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetElementEnabled(uint mac, int element, bool enabled)
        {
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, bool> GetElementEnabled(uint mac, int element)
        {
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// channelIndex is an int index, distinct from the request objects the channel calls use.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetSingleProbeMode(uint mac, int channelIndex, bool singleProbe)
        {
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, bool> GetSingleProbeMode(uint mac, int channelIndex)
        {
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Maps a channel to a module. The value part is a uint, matching the mac type of the
        /// module calls.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, uint> GetRXModule(ivF1RequestObjectChannel channel)
        {
            return new ivCommandValueResult<ivF1CommandError, uint>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, uint> GetTXModule(ivF1RequestObjectChannel channel)
        {
            return new ivCommandValueResult<ivF1CommandError, uint>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// A per-module flag whose name reads as off, so true here sets HighVoltageOff to true.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetHighVoltageOff(uint mac, bool enable)
        {
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, bool> GetHighVoltageOff(uint mac)
        {
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// A module-wide transmit switch, separate from SetElementEnabled.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetGlobalTXEnable(uint mac, bool enable)
        {
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, bool> GetGlobalTXEnable(uint mac)
        {
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// A per-module boolean switch like the ones above.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetNearFieldMatchingOn(uint mac, bool enable)
        {
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, bool> GetNearFieldMatchingOn(uint mac)
        {
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Returns an A-scan object for one channel and shot. No data is read in the base.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectAscan> GetAscan(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {
            return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectAscan>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// The echo list is keyed by channel and shot, like GetAscan.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, List<ivF1ResponseObjectEcho>> GetEchoes(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {
            return new ivCommandValueResult<ivF1CommandError, List<ivF1ResponseObjectEcho>>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// ACQ, RAW and IG each have their own sound velocity setter and getter per channel. The
        /// base stores none of them.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetACQSoundVelocity(ivF1RequestObjectChannel channel, double soundVelocity)
        {
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, double> GetACQSoundVelocity(ivF1RequestObjectChannel channel)
        {
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// RAW counterpart of SetACQSoundVelocity.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetRAWSoundVelocity(ivF1RequestObjectChannel channel, double soundVelocity)
        {
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, double> GetRAWSoundVelocity(ivF1RequestObjectChannel channel)
        {
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// IG counterpart of SetACQSoundVelocity.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetIGSoundVelocity(ivF1RequestObjectChannel channel, double soundVelocity)
        {
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, double> GetIGSoundVelocity(ivF1RequestObjectChannel channel)
        {
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Turns a cursor request object into an int sample. The ACQ and RAW variants are separate
        /// calls.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, int> GetACQSampleCursor(ivF1RequestObjectCursor cursor)
        {
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.NotSupported);
        }
        public virtual ivCommandValueResult<ivF1CommandError, int> GetRAWSampleCursor(ivF1RequestObjectCursor cursor)
        {
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Takes a known velocity, a sample and a sound path. Nothing is computed or programmed,
        /// whatever programWedgeDelay is.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> CalibrateACQOneEcho(ivF1RequestObjectChannel channel, double soundVelocity, int sample, double soundPath, bool programWedgeDelay)
        {
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Unlike the one-echo form, this returns a double value and takes no velocity, only two
        /// samples and two sound paths.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, double> CalibrateACQTwoEchoes(ivF1RequestObjectChannel channel, int sample1, int sample2, double soundPath1, double soundPath2, bool programWedgeDelay)
        {
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// RAW version of the one-echo calibration, without the wedge delay flag.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> CalibrateRAWOneEcho(ivF1RequestObjectChannel channel, double soundVelocity, int sample, double soundPath)
        {
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// RAW two-echo calibration, returning a double like the ACQ form.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, double> CalibrateRAWTwoEchoes(ivF1RequestObjectChannel channel, int sample1, int sample2, double soundPath1, double soundPath2)
        {
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// IG one-echo calibration, with the same arguments as the RAW form.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> CalibrateIGOneEcho(ivF1RequestObjectChannel channel, double soundVelocity, int sample, double soundPath)
        {
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// IG two-echo calibration, returning a double value.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, double> CalibrateIGTwoEchoes(ivF1RequestObjectChannel channel, int sample1, int sample2, double soundPath1, double soundPath2)
        {
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }
        /// <summary>
        /// Read-only per channel, with no setter in this class.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, double> GetACQSoundPathOrigin(ivF1RequestObjectChannel channel)
        {
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.NotSupported);
        }

        /// <summary>
        /// Returns a unit object for sound paths. No unit is tracked in the base.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectCurrentSPUnit> GetCurrentSoundPathUnit(ivF1RequestObjectChannel channel)
        {
            return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectCurrentSPUnit>(ivF1CommandError.NotSupported);
        }

        /// <summary>
        /// Amplitude counterpart of GetCurrentSoundPathUnit.
        /// </summary>
        public virtual ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectCurrentAmplitudeUnit> GetCurrentAmplitudeUnit(ivF1RequestObjectChannel channel)
        {
            return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectCurrentAmplitudeUnit>(ivF1CommandError.NotSupported);
        }

        /// <summary>
        /// Takes a master and a slave index as ints. Neither is checked.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetActiveTool(int masterTool, int slaveTool)
        {

            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }

        /// <summary>
        /// snsiFileId is a uint naming a file by id. effort is an unchecked double.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> CalibrateSNSFromBuiltInFile(ivF1RequestObjectChannel channel, uint snsiFileId, double effort)
        {
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }

        /// <summary>
        /// No file is read at snsiFilePath in the base.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> CalibrateSNSFromPath(ivF1RequestObjectChannel channel, string snsiFilePath, double effort)
        {
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }

        /// <summary>
        /// Switches SNS per channel. The calibration calls above do not turn it on here.
        /// </summary>
        public virtual ivCommandResult<ivF1CommandError> SetEnableSNS(ivF1RequestObjectChannel channel, bool enable)
        {
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.NotSupported);
        }

        public virtual ivCommandValueResult<ivF1CommandError, bool> GetEnableSNS(ivF1RequestObjectChannel channel)
        {
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.NotSupported);
        }

        #endregion
				
        #region AUXILIARY METHODS


        /// <summary>
        /// Uses the default constant as the relative tolerance, for example 0.00001 times the
        /// absolute value of double1.
        /// </summary>
        protected static bool EqualsPrecision(double double1, double double2)
        {

            return EqualsPrecision(double1, double2, COMPARE_DOUBLE_DEFAULT_PRECISION);

        }

        /// <summary>
        /// The relative test is measured against double1 alone, so swapping the arguments can
        /// change the result when they lie near the tolerance edge.
        /// </summary>
        protected static bool EqualsPrecision(double double1, double double2, double precision)
        {


            // Needed because the relative formula gives zero tolerance when double1 is 0, so the
            // strict test would never pass, not even for 0 against 0. The zero test always uses
            // the default constant, so a looser precision does not widen it.
            if (double1.EqualsEpsilon(0d, COMPARE_DOUBLE_DEFAULT_PRECISION))
            {
                // When double1 counts as zero, the result depends only on whether double2 also
                // counts as zero by the same default threshold.
                return double2.EqualsEpsilon(0d, COMPARE_DOUBLE_DEFAULT_PRECISION);
            }
            // With precision 0.00001 and double1 = 200, the tolerance is 0.002. double2 = 200.001
            // differs by 0.001 and gives true, while 200.003 gives false. Math.Abs makes double1 =
            // -200 give the same tolerance.
            return Math.Abs(double1 - double2) < precision * Math.Abs(double1);



        }
        #endregion
				
				
        #region XML COMMAND DOCUMENTATION

        /// <summary>
        /// Returns a command description type from the ivCommands documentation namespace. The name
        /// is matched against public instance methods only.
        /// </summary>
        internal static ivCommands.Logic.Documentation.ivCommandServerCommandDescription GetXmlDocumentation(string methodName)
        {

            // The lookup uses the concrete ivF1CommandProcessor type, not this base. GetMethod
            // returns null for an unknown name and throws AmbiguousMatchException when the name is
            // overloaded. The XMLFromMember result is not kept.
            DocsByReflection.XMLFromMember(typeof(ivF1CommandProcessor).GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public));

            // Callers get null whatever the lookup found, so they must handle a null description.
            return null;
        }

        /// <summary>
        /// Protected, so only derived processors can construct this class. It leaves
        /// m_electronic_system at null.
        /// </summary>
        protected ivF1AbstractCommandProcessor()
        {

        }

        #endregion
				
				
				
    }
}
