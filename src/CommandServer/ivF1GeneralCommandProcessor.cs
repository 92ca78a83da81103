/*
 * Serves the remote commands that concern the whole F1 system rather than one module, answering
 * every request with an error code and, where asked, a value instead of letting a bad index throw.
 * Channel-table edits first snapshot the table through KeepProgrammedChannels, so
 * DiscardChannelChanges can put it back until ProgramChannels builds and programs the settings and
 * drops the snapshot. Data, cursor, velocity and calibration commands resolve the RX focal law of
 * a shot through GetFocalLaw, or of the channel's active shot through GetActiveFocalLaw, and
 * convert velocities between m/s on the wire and mm/s in the channels. UpdateLastFrame, run after
 * each acquired frame, stores the frame's encoder values under a lock that GetEncoderValue takes
 * when reading them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ivCommands.Logic.Utils;
using ivF1Commands.Entities;
using ivKernel;
using mutKernel;

namespace ivF1.CommandServer
{
    /// <summary>
    /// Handles the commands that belong to the whole system rather than to one module: the
    /// channel table, PRF and trigger, encoders, scans, A-scans and echoes, sound velocities,
    /// calibrations, units and the active tool. The channel given to the channel-table commands
    /// (remove, TX/RX mapping, scan) is an index into ivF1.Channels; every other channel is a
    /// physical channel index.
    /// </summary>
    internal class ivF1GeneralCommandProcessor : ivF1AbstractCommandProcessor
    {
        /// <summary>
        /// Copy of the channel table as last programmed, taken before the first change after
        /// programming. DiscardChannelChanges puts it back.
        /// </summary>
        private List<ivF1ChannelTable> m_programmed_channels;

        /// <summary>
        /// Encoder values of the last acquired frame and how many of them are valid, kept by
        /// UpdateLastFrame for the remote encoder reads.
        /// </summary>
        private int[] m_last_frame_encoders;
        /// <summary>
        /// Count of leading entries of m_last_frame_encoders that hold real values; it can be
        /// smaller than the array length, so both limits are checked before an entry is read.
        /// </summary>
        private uint m_last_frame_valid_encoders;

        /// <summary>
        /// Nothing else is set up here; the snapshot and the last-frame encoders start as null,
        /// which every reader treats as having nothing stored yet.
        /// </summary>
        public ivF1GeneralCommandProcessor(ivF1 electronic_system)
        {
            // Every command in this processor reads and changes this system object, so it must be
            // set before any command runs.
            m_electronic_system = electronic_system;
        }

        #region Channel Management

        /// <summary>
        /// TX and RX are checked before the snapshot is taken, so a rejected request leaves both
        /// the table and any pending snapshot untouched. On success the value is the new channel's
        /// index, always the last one because the channel is appended.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, int> AddChannel(int tx, int rx, string scanId)
        {
            // TX and RX are keys of the global board channel table.
            if (!m_electronic_system.RXTX.ContainsKey(tx) || !m_electronic_system.RXTX.ContainsKey(rx))
                return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.InvalidValue, -1);

            // Taken before the Add so the snapshot holds the table without the new channel; only
            // the first change after programming actually copies.
            KeepProgrammedChannels();
            // A new channel acquires the A-scan and the AT gates at the full 125 MHz sampling rate
            // with a 100 ns pulse, a width every pulser module accepts.
            ivF1ChannelTable channel = new ivF1ChannelTable();
            // A new channel starts with an empty label so its caption is blank rather than null.
            channel.Label = string.Empty;
            // The keys were checked to exist in RXTX above; only then are they cast to uint, so a
            // negative key can only reach here if RXTX holds one.
            channel.TX = (uint)tx;
            channel.RX = (uint)rx;
            channel.Frequency = 125.0;
            channel.PulseWidth = 100;
            channel.ACQAscan = true;
            channel.AT = true;
            // An empty or null scan id is stored as null, the same value GetChannelScan turns back
            // into an empty string.
            channel.ScanId = string.IsNullOrEmpty(scanId) ? null : scanId;
            m_electronic_system.Channels.Add(channel);
            // Example: with three channels already in the table, the new one sits at index 3 and 3
            // is returned as the value.
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.Ok, m_electronic_system.Channels.Count - 1);
        }

        /// <summary>
        /// The index here is a position in ivF1.Channels, not a physical channel; removing one
        /// shifts every later channel down by one index.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> RemoveChannel(ivF1RequestObjectChannel channel)
        {
            // An out-of-range index is caught here before the equalisation check indexes the list.
            if (!IsLogicChannel(channel))
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);
            // The equalisation channel belongs to the electronic equalisation and is removed there.
            if (m_electronic_system.Channels[channel.Value].IsEqualisationScan)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.EQUALISATION_CHANNEL);

            // The snapshot is taken only once both checks pass, so a refused removal does not
            // start a pending change.
            KeepProgrammedChannels();
            // RemoveAt shifts later entries, so a client that removes channels 2 and 3 in that
            // order actually removes the original channels 2 and 4.
            m_electronic_system.Channels.RemoveAt(channel.Value);
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Builds the settings, time slots and physical channels of the channel table and programs
        /// them, in the programming mode of the configuration.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> ProgramChannels()
        {
            // The time slots are associated first, before anything is taken down: the
            // auto-association of the mode, or the manual one of Advanced mode.
            ivF1Configuration.F1_PROGRAMMING_MODE mode = m_electronic_system.F1Configuration.ProgrammingMode;
            // The second argument is true for every mode except PROGRAMM_ADVANCED, where the
            // association set by hand is kept instead of being recomputed.
            m_electronic_system.UpdateTimeslotsAssociation(mode, mode != ivF1Configuration.F1_PROGRAMMING_MODE.PROGRAMM_ADVANCED);
            // Serial mode builds one kind of settings; PARALLEL, parallel DDR and ADVANCED all go
            // through CreateParallelSettings.
            if (mode == ivF1Configuration.F1_PROGRAMMING_MODE.PROGRAMM_SERIAL)
                m_electronic_system.CreateSerialSettings(m_electronic_system.Channels);
            else
                m_electronic_system.CreateParallelSettings(m_electronic_system.Channels);
            // The table just programmed becomes the new baseline, so the next edit snapshots it
            // afresh and DiscardChannelChanges has nothing to undo until then.
            m_programmed_channels = null;
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Restores the table to its state at the last ProgramChannels, or before the first edit if
        /// it was never programmed; with no pending edit it does nothing and still answers Ok.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> DiscardChannelChanges()
        {
            // A null snapshot means no channel-table command has changed anything since the
            // baseline.
            if (m_programmed_channels != null)
            {
                // The list is cleared and refilled in place rather than replaced, so holders of
                // the Channels list keep seeing the current table.
                m_electronic_system.Channels.Clear();
                // The restored entries are the snapshot copies, not the objects that were in the
                // table when it was taken, so references kept to the old entries no longer point
                // into the table.
                m_electronic_system.Channels.AddRange(m_programmed_channels);
                // Cleared so a second discard is a no-op and the next edit snapshots the restored
                // table.
                m_programmed_channels = null;
            }
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        public override ivCommandValueResult<ivF1CommandError, int> GetNumChannels()
        {
            // Counts the logical channel table; the number of physical channels after programming
            // can differ and is what IsPhysicalChannel checks against.
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.Ok, m_electronic_system.Channels.Count);
        }

        /// <summary>
        /// Both indices are checked before anything is written, so a bad shot leaves the active
        /// channel unchanged too.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetActiveChannelShot(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {
            if (!IsPhysicalChannel(channel))
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);
            // The cast assumes every entry of PhysicalChannels is an ivF1PhysicalChannel, as in
            // every other physical-channel command here.
            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            // The shot must exist in the scan of this physical channel; e.g. with 16 shots, 0 to
            // 15 pass and 16 returns InvalidShot.
            if ((shot.Value < 0) || (shot.Value >= physical_channel.Scan.Shots.Count))
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidShot);

            // The active channel is set first, then that channel's own active shot; each physical
            // channel keeps its own active shot.
            m_electronic_system.ActivePhysicalChannel = channel.Value;
            physical_channel.ActiveShot = shot.Value;
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        public override ivCommandValueResult<ivF1CommandError, int> GetActiveChannel()
        {
            // Returned as stored, without a range check, so it may name a channel that no longer
            // exists.
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.Ok, m_electronic_system.ActivePhysicalChannel);
        }

        public override ivCommandValueResult<ivF1CommandError, int> GetActiveShot()
        {
            // The stored active index is turned into a channel request so the same range check as
            // for client input can be applied.
            ivF1RequestObjectChannel channel = m_electronic_system.ActivePhysicalChannel;
            // When the active index is out of range, for instance before any channel was made
            // active, the answer is InvalidChannel with 0.
            if (!IsPhysicalChannel(channel))
                return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.InvalidChannel, 0);
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.Ok, m_electronic_system.PhysicalChannels[channel.Value].ActiveShot);
        }

        public override ivCommandResult<ivF1CommandError> SetTxPhysicalChannel(ivF1RequestObjectChannel logicChannel, int tx)
        {
            // The logical index is checked before the TX key, so a request with both wrong reports
            // InvalidChannel.
            if (!IsLogicChannel(logicChannel))
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);
            if (!m_electronic_system.RXTX.ContainsKey(tx))
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidValue);

            // Like every channel-table edit, this only changes the table; the hardware keeps the
            // old mapping until ProgramChannels runs.
            KeepProgrammedChannels();
            m_electronic_system.Channels[logicChannel.Value].TX = (uint)tx;
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        public override ivCommandValueResult<ivF1CommandError, int> GetTxPhysicalChannel(ivF1RequestObjectChannel logicChannel)
        {
            if (!IsLogicChannel(logicChannel))
                return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.InvalidChannel, -1);
            // TX is held as uint; the cast gives the same key that SetTxPhysicalChannel accepted.
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.Ok, (int)m_electronic_system.Channels[logicChannel.Value].TX);
        }

        public override ivCommandResult<ivF1CommandError> SetRxPhysicalChannel(ivF1RequestObjectChannel logicChannel, int rx)
        {
            // Same order of checks as SetTxPhysicalChannel: logical index first, then the RX key.
            if (!IsLogicChannel(logicChannel))
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);
            if (!m_electronic_system.RXTX.ContainsKey(rx))
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidValue);

            // Snapshot first, so DiscardChannelChanges can bring back the previous RX.
            KeepProgrammedChannels();
            m_electronic_system.Channels[logicChannel.Value].RX = (uint)rx;
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        public override ivCommandValueResult<ivF1CommandError, int> GetRxPhysicalChannel(ivF1RequestObjectChannel logicChannel)
        {
            if (!IsLogicChannel(logicChannel))
                return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.InvalidChannel, -1);
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.Ok, (int)m_electronic_system.Channels[logicChannel.Value].RX);
        }

        /// <summary>
        /// The channel is a logical index; the scan id is a GUID string of a scan held by the scan
        /// manager.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetChannelScan(ivF1RequestObjectChannel logicChannel, string scanId)
        {
            if (!IsLogicChannel(logicChannel))
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidChannel);
            // The scan must be one the scan manager holds.
            Guid id;
            // An unparsable id and a well-formed id of an unknown scan both answer InvalidValue,
            // and neither starts a snapshot.
            if (!Guid.TryParse(scanId, out id) || m_electronic_system.ScanManager.GetScanById(id) == null)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidValue);

            KeepProgrammedChannels();
            // The id is stored as the client wrote it, not normalised through the parsed Guid, so
            // GetChannelScan returns that same text.
            m_electronic_system.Channels[logicChannel.Value].ScanId = scanId;
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        public override ivCommandValueResult<ivF1CommandError, string> GetChannelScan(ivF1RequestObjectChannel logicChannel)
        {
            if (!IsLogicChannel(logicChannel))
                return new ivCommandValueResult<ivF1CommandError, string>(ivF1CommandError.InvalidChannel, "");
            // A channel with no scan, stored as null, is reported as an empty string with Ok.
            return new ivCommandValueResult<ivF1CommandError, string>(ivF1CommandError.Ok, m_electronic_system.Channels[logicChannel.Value].ScanId ?? "");
        }

        public override ivCommandValueResult<ivF1CommandError, bool> GetAutoAdjustChannelsDuration()
        {
            // The value lives in the electronic configuration, not in the channel table, so it is
            // not part of the snapshot and survives DiscardChannelChanges.
            return new ivCommandValueResult<ivF1CommandError, bool>(ivF1CommandError.Ok, m_electronic_system.F1Configuration.ElectronicConfiguration.AutoAdjustTimeSlotsFreeTime);
        }

        public override ivCommandResult<ivF1CommandError> SetAutoAdjustChannelsDuration(bool autoAdjust)
        {
            // Only the flag is set; nothing is recomputed or reprogrammed here.
            m_electronic_system.F1Configuration.ElectronicConfiguration.AutoAdjustTimeSlotsFreeTime = autoAdjust;
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        public override ivCommandValueResult<ivF1CommandError, int> GetNumShots(ivF1RequestObjectChannel channel)
        {
            if (!IsPhysicalChannel(channel))
                return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.InvalidChannel, 0);
            // Counts the shots of the scan assigned to that physical channel, the same range
            // SetActiveChannelShot and GetFocalLaw check shots against.
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.Ok, m_electronic_system.PhysicalChannels[channel.Value].Scan.Shots.Count);
        }

        public override ivCommandValueResult<ivF1CommandError, uint> GetRXModule(ivF1RequestObjectChannel channel)
        {
            if (!IsPhysicalChannel(channel))
                return new ivCommandValueResult<ivF1CommandError, uint>(ivF1CommandError.InvalidChannel, 0);
            // Resolves which module receives for this physical channel through its RX setting and
            // returns that module's MAC.
            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            // On an invalid channel the value is 0, so clients must check the error before
            // trusting a MAC.
            return new ivCommandValueResult<ivF1CommandError, uint>(ivF1CommandError.Ok, physical_channel.SettingRX.F1Module.InfoModule.MAC);
        }

        public override ivCommandValueResult<ivF1CommandError, uint> GetTXModule(ivF1RequestObjectChannel channel)
        {
            if (!IsPhysicalChannel(channel))
                return new ivCommandValueResult<ivF1CommandError, uint>(ivF1CommandError.InvalidChannel, 0);
            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            // The TX setting is read the same way as the RX one, so TX and RX may report different
            // modules.
            return new ivCommandValueResult<ivF1CommandError, uint>(ivF1CommandError.Ok, physical_channel.SettingTX.F1Module.InfoModule.MAC);
        }

        /// <summary>
        /// The sample at which the interface gate found the interface in the active focal law.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, double> GetInterfacePoint(ivF1RequestObjectChannel channel)
        {
            // Uses the channel's active focal law directly, without the FW checks of GetFocalLaw.
            if (!IsPhysicalChannel(channel))
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidChannel, 0.0);
            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            // The value is a sample index as the interface gate found it, not a sound path.
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, physical_channel.ActiveFocalLaw.InterfaceGateSample);
        }

        #endregion

        #region Acquisition

        public override ivCommandResult<ivF1CommandError> SetCalPRF(double prf)
        {
            // Zero and negative rates are refused before anything is changed.
            if (prf <= 0.0)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidValue);
            // The configuration holds an integer rate; Math.Round rounds halves to even, so 1500.5
            // becomes 1500 and 1501.5 becomes 1502.
            m_electronic_system.F1Configuration.CalibrationPRF = (int)Math.Round(prf);
            // The trigger periods are derived from the PRF there.
            m_electronic_system.AutoAdjustTimeSlotsDuration(true);
            // GetCalPRF later returns the rounded integer, not the double given here.
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        public override ivCommandResult<ivF1CommandError> SetAcqPRF(double prf)
        {
            if (prf <= 0.0)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidValue);
            // Same handling as the calibration rate, but stored as the acquisition PRF.
            m_electronic_system.F1Configuration.AcquisitionPRF = (int)Math.Round(prf);
            m_electronic_system.AutoAdjustTimeSlotsDuration(true);
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        public override ivCommandResult<ivF1CommandError> SetAcqTriggerSource(int source)
        {
            // Only values named in F1_SOURCE_TRIGGER are accepted; any other integer answers
            // InvalidValue and leaves the trigger as it was.
            if (!Enum.IsDefined(typeof(ivF1Configuration.F1_SOURCE_TRIGGER), source))
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidValue);
            m_electronic_system.F1Configuration.AcquisitionTrigger = (ivF1Configuration.F1_SOURCE_TRIGGER)source;
            // The time slots are re-derived because the trigger source also enters the trigger
            // periods.
            m_electronic_system.AutoAdjustTimeSlotsDuration(true);
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Selects the programming mode (serial, parallel, parallel DDR, advanced) that the next
        /// ProgramChannels uses.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetChannelsMode(int mode)
        {
            // Values outside F1_PROGRAMMING_MODE are refused, so ProgramChannels always sees a
            // known mode.
            if (!Enum.IsDefined(typeof(ivF1Configuration.F1_PROGRAMMING_MODE), mode))
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidValue);
            // Nothing is reprogrammed here; the new mode takes effect at the next ProgramChannels.
            m_electronic_system.F1Configuration.ProgrammingMode = (ivF1Configuration.F1_PROGRAMMING_MODE)mode;
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetCalPRF()
        {
            // The stored integer is widened to double for the reply.
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, m_electronic_system.F1Configuration.CalibrationPRF);
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetAcqPRF()
        {
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, m_electronic_system.F1Configuration.AcquisitionPRF);
        }

        public override ivCommandValueResult<ivF1CommandError, int> GetAcqTriggerSource()
        {
            // Returned as the enum's integer, the same form SetAcqTriggerSource accepts.
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.Ok, (int)m_electronic_system.F1Configuration.AcquisitionTrigger);
        }

        public override ivCommandValueResult<ivF1CommandError, int> GetChannelsMode()
        {
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.Ok, (int)m_electronic_system.F1Configuration.ProgrammingMode);
        }

        #endregion

        #region Encoders

        public override ivCommandValueResult<ivF1CommandError, int> GetNumberEncoders()
        {
            // Encoder commands index this list from 0 to Count minus one.
            return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.Ok, m_electronic_system.Encoders.Count);
        }

        public override ivCommandResult<ivF1CommandError> SetEncoderValue(int encoder, double value)
        {
            // Example: with two encoders, indices 0 and 1 pass and 2 answers InvalidValue.
            if ((encoder < 0) || (encoder >= m_electronic_system.Encoders.Count))
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidValue);
            ivF1EncoderInBoard encoder_in_board = m_electronic_system.Encoders[encoder];
            // The value is rounded to an integer count; 10.5 becomes 10 and 11.5 becomes 12 by
            // round-half-to-even.
            encoder_in_board.Encoder.Value = (int)Math.Round(value);
            // The new value is written to the board at once, unlike channel-table edits.
            m_electronic_system.ProgramEncoder(encoder_in_board);
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// The encoder value of the last acquired frame; before any frame, the value held by the
        /// encoder.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, double> GetEncoderValue(int encoder)
        {
            // The range check uses the configured encoders, not the size of the last frame.
            if ((encoder < 0) || (encoder >= m_electronic_system.Encoders.Count))
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidValue, 0.0);
            // Same lock as UpdateLastFrame, so the array and its valid count are read as one pair.
            lock (this)
            {
                // Example: with 4 entries of which 2 are valid, encoder 1 is read from the frame,
                // while encoder 2 falls through to the value held by the encoder.
                if ((m_last_frame_encoders != null) && (encoder < m_last_frame_valid_encoders) && (encoder < m_last_frame_encoders.Length))
                    return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, m_last_frame_encoders[encoder]);
            }
            // Reached before any frame has been stored or when the frame does not cover this
            // encoder.
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, m_electronic_system.Encoders[encoder].Encoder.Value);
        }

        public override ivCommandResult<ivF1CommandError> SetEncoderGrid(int encoder, double grid)
        {
            // A negative grid is refused with the same error as a bad encoder index.
            if ((encoder < 0) || (encoder >= m_electronic_system.Encoders.Count) || (grid < 0.0))
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidValue);
            ivF1EncoderInBoard encoder_in_board = m_electronic_system.Encoders[encoder];
            // Rounded to a whole, non-negative number before being stored as uint.
            encoder_in_board.Encoder.TriggerGrid = (uint)Math.Round(grid);
            // This also programs the encoder and carries the grid to the machine axis and the
            // inspection plan.
            m_electronic_system.ProgramEncoderTriggerGrid(encoder_in_board);
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetEncoderGrid(int encoder)
        {
            if ((encoder < 0) || (encoder >= m_electronic_system.Encoders.Count))
                return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.InvalidValue, 0.0);
            // Returned as the stored integer grid, so a grid of 2.4 set earlier reads back as 2.
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, m_electronic_system.Encoders[encoder].Encoder.TriggerGrid);
        }

        #endregion

        #region Scan

        /// <summary>
        /// Public entry for remote clients; it always refuses a scan that already exists.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, string> CreateScan(string name, bool pulseEcho, int numberOfShots,
            int initialElementTx, int initialElementRx, int apertureTx, int apertureRx, int elementStepTx, int elementStepRx,
            double incrementXmm, double offsetX, double wedgeDelay)
        {
            // True here makes AddElectronicSwept report an existing scan as a failure instead of
            // accepting it.
            return CreateScan(name, pulseEcho, numberOfShots, initialElementTx, initialElementRx, apertureTx, apertureRx,
                elementStepTx, elementStepRx, incrementXmm, offsetX, wedgeDelay, true);
        }

        /// <summary>
        /// Builds an electronic swept scan and adds it to the scan manager. The value is the id
        /// of the new scan. Not public, so the reflective lookup of CreateScan finds one method.
        /// </summary>
        internal ivCommandValueResult<ivF1CommandError, string> CreateScan(string name, bool pulseEcho, int numberOfShots,
            int initialElementTx, int initialElementRx, int apertureTx, int apertureRx, int elementStepTx, int elementStepRx,
            double incrementXmm, double offsetX, double wedgeDelay, bool errorIfAreadyExists)
        {
            // Any exception from the definition or the scan manager becomes InvalidValue with the
            // exception message in Notes.
            try
            {
                // The definition checks its arguments and throws ArgumentException on a bad one.
                ivF1ScanManager.ElectronicSweptDefinition definition = new ivF1ScanManager.ElectronicSweptDefinition(name, pulseEcho,
                    numberOfShots, initialElementTx, initialElementRx, apertureTx, apertureRx, elementStepTx, elementStepRx,
                    incrementXmm, offsetX, wedgeDelay);
                // False from the manager means the scan already exists, reported with a fixed note
                // rather than an exception message.
                if (!((ivF1ScanManager)m_electronic_system.ScanManager).AddElectronicSwept(definition, errorIfAreadyExists))
                    return new ivCommandValueResult<ivF1CommandError, string>(ivF1CommandError.InvalidValue, "") { Notes = "The scan already exists" };
                // The scan manager appends the added scan to its list.
                var scans = m_electronic_system.ScanManager.ScanList;
                // The value is the GUID of the new scan as text, the form DeleteScan, SaveScan and
                // SetChannelScan parse.
                return new ivCommandValueResult<ivF1CommandError, string>(ivF1CommandError.Ok, scans[scans.Count - 1].ScanId.ToString());
            }
            catch (Exception e)
            {
                // The exception is not rethrown; the client gets only its message.
                return new ivCommandValueResult<ivF1CommandError, string>(ivF1CommandError.InvalidValue, "") { Notes = e.Message };
            }
        }

        /// <summary>
        /// Both an unparsable id and an id the manager could not delete answer InvalidValue, with
        /// no note telling them apart.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> DeleteScan(string scanId)
        {
            Guid id;
            if (!Guid.TryParse(scanId, out id) || !m_electronic_system.ScanManager.DeleteScan(id))
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidValue);
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Loads a scan file under the given label. The value is the id of the loaded scan.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, string> LoadScan(string name, string path)
        {
            try
            {
                // The path is the file read and name is the label the scan gets.
                m_electronic_system.ScanManager.LoadScan(path, name);
            }
            catch (Exception e)
            {
                // A load failure answers InvalidValue with the message in Notes; the scan list is
                // not read in that case.
                return new ivCommandValueResult<ivF1CommandError, string>(ivF1CommandError.InvalidValue, "") { Notes = e.Message };
            }
            // The scan manager appends the loaded scan to its list.
            var scans = m_electronic_system.ScanManager.ScanList;
            // As with CreateScan, the value is the GUID of the last scan in the list.
            return new ivCommandValueResult<ivF1CommandError, string>(ivF1CommandError.Ok, scans[scans.Count - 1].ScanId.ToString());
        }

        /// <summary>
        /// Saves a scan to a file. With error set, an existing file is not overwritten.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SaveScan(string scanId, string path, bool error)
        {
            Guid id;
            // An unparsable id gives null here, so both bad ids and unknown scans end at the same
            // check below.
            ivDataScan scan = Guid.TryParse(scanId, out id) ? m_electronic_system.ScanManager.GetScanById(id) : null;
            if (scan == null)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidValue);
            // With error false the file is written over; with error true an existing file answers
            // InvalidValue with the path in Notes.
            if (error && File.Exists(path))
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidValue) { Notes = string.Format("The file '{0}' already exists", path) };
            try
            {
                // Only the write itself is guarded; its failure answers ErrorOnCommand, kept apart
                // from the InvalidValue used for bad ids and existing files.
                scan.SaveToFile(path);
            }
            catch (Exception e)
            {
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.ErrorOnCommand) { Notes = e.Message };
            }
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Loads the focal-law files of the inspection database, each under its file name, and
        /// marks them as coming from the database. Files already loaded are skipped.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> LoadScanFromDB()
        {
            // The files come from the acquisition manager, which the host must have set on the
            // system before this command is used.
            var files = m_electronic_system.AcquisitionManager.FocalLawFiles;
            // No list of files is treated as nothing to load, not as an error.
            if (files == null)
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
            foreach (string file in files)
            {
                try
                {
                    // The file path is passed as both the path and the label.
                    m_electronic_system.ScanManager.LoadScan(file, file);
                    var scans = m_electronic_system.ScanManager.ScanList;
                    // Only a scan that was just appended is tagged; the tag is set after loading.
                    scans[scans.Count - 1].Source = ivDataScan.ivDataScanSource.eDataBase;
                }
                catch (ivF1ScanManager.ivScanAlreadyAddedException)
                {
                }
                catch (Exception e)
                {
                    // Any other failure stops the loop at once, but scans loaded from earlier
                    // files stay loaded and tagged.
                    return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidValue) { Notes = e.Message };
                }
            }
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        public override ivCommandValueResult<ivF1CommandError, string> GetScanId(int index)
        {
            // Indices follow the manager's list order, in which created and loaded scans are
            // appended.
            var scans = m_electronic_system.ScanManager.ScanList;
            // Example: with three scans, indices 0 to 2 give their GUIDs and 3 answers
            // InvalidValue.
            if ((index < 0) || (index >= scans.Count))
                return new ivCommandValueResult<ivF1CommandError, string>(ivF1CommandError.InvalidValue, "");
            return new ivCommandValueResult<ivF1CommandError, string>(ivF1CommandError.Ok, scans[index].ScanId.ToString());
        }

        #endregion

        #region Modules

        public override ivCommandValueResult<ivF1CommandError, List<ivF1ResponseObjectModule>> GetModules()
        {
            List<ivF1ResponseObjectModule> modules = new List<ivF1ResponseObjectModule>();
            // Every module in the electronic configuration is listed, including any without a
            // channel using it.
            foreach (ivF1Module module in m_electronic_system.F1Configuration.ElectronicConfiguration.GetAllModules())
            {
                // The module type is sent as its enum integer and the MAC and firmware version
                // come from the module's info block.
                modules.Add(new ivF1ResponseObjectModule
                {
                    Mac = module.InfoModule.MAC,
                    Type = (int)module.ModuleType,
                    Id = module.Id,
                    FirmwareVersion = module.InfoModule.FirmwareVersion
                });
            }
            return new ivCommandValueResult<ivF1CommandError, List<ivF1ResponseObjectModule>>(ivF1CommandError.Ok, modules);
        }

        #endregion

        #region Data

        /// <summary>
        /// The last A-scan of the FW channel of the shot, as its reconstructer holds it.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectAscan> GetAscan(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {
            // FW is required but RAW is not for reading an A-scan.
            ivF1FocalLaw focal_law;
            ivF1CommandError error = GetFocalLaw(channel, shot, false, out focal_law);
            // An invalid channel, shot or focal law without FW is answered with an empty A-scan
            // object and that error.
            if (error != ivF1CommandError.Ok)
                return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectAscan>(error, new ivF1ResponseObjectAscan());

            float[][] amplitudes;
            float[][] distances;
            // Reads the last frame of the shot from the reconstructer of the FW project.
            GetLastSignalFrame(focal_law, shot, out amplitudes, out distances);
            // An empty frame answers DataReceivedError, since there is no array 0 to read.
            if (amplitudes == null || amplitudes.Length == 0)
                return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectAscan>(ivF1CommandError.DataReceivedError, new ivF1ResponseObjectAscan());

            // Array 0 of the frame is the A-scan.
            ivF1ResponseObjectAscan ascan = new ivF1ResponseObjectAscan();
            // Amplitudes and sound paths are widened from float to double, one value a sample.
            ascan.Amplitudes = Array.ConvertAll(amplitudes[0], value => (double)value);
            // The sound paths are assumed to have the same length as the amplitudes, one per
            // sample.
            ascan.SoundPaths = Array.ConvertAll(distances[0], value => (double)value);
            return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectAscan>(ivF1CommandError.Ok, ascan);
        }

        /// <summary>
        /// The echoes the gates of the shot found in its last frame. Array 0 of the frame is the
        /// A-scan, array 1 the interface gate and arrays 2 on the gates G1, G2...; Gate is the
        /// array index less one, so 0 is the interface gate and 1 is G1.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, List<ivF1ResponseObjectEcho>> GetEchoes(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot)
        {
            // The list is created first so every error path still returns an empty list rather
            // than null.
            List<ivF1ResponseObjectEcho> echoes = new List<ivF1ResponseObjectEcho>();
            ivF1FocalLaw focal_law;
            ivF1CommandError error = GetFocalLaw(channel, shot, false, out focal_law);
            if (error != ivF1CommandError.Ok)
                return new ivCommandValueResult<ivF1CommandError, List<ivF1ResponseObjectEcho>>(error, echoes);

            float[][] amplitudes;
            float[][] distances;
            GetLastSignalFrame(focal_law, shot, out amplitudes, out distances);
            // Only a null frame is an error here; a frame with just the A-scan gives Ok and no
            // echoes.
            if (amplitudes == null)
                return new ivCommandValueResult<ivF1CommandError, List<ivF1ResponseObjectEcho>>(ivF1CommandError.DataReceivedError, echoes);

            // Starts at 1 to skip the A-scan in array 0.
            for (int gate = 1; gate < amplitudes.Length; gate++)
            {
                // Each value of a gate array is a separate echo, so a gate can report several or
                // none.
                for (int i = 0; i < amplitudes[gate].Length; i++)
                {
                    // Example: a frame of four arrays yields echoes with Gate 0 for the interface
                    // gate, 1 for G1 and 2 for G2.
                    echoes.Add(new ivF1ResponseObjectEcho { Gate = gate - 1, Amplitude = amplitudes[gate][i], SoundPath = distances[gate][i] });
                }
            }
            return new ivCommandValueResult<ivF1CommandError, List<ivF1ResponseObjectEcho>>(ivF1CommandError.Ok, echoes);
        }

        #endregion

        #region Sound velocity and cursors

        /// <summary>
        /// The commands give and take sound velocities in m/s; the channels hold them in the base
        /// unit, mm/s, as the calibrations compute with them.
        /// </summary>
        private const double m_velocity_to_base = 1000.0;

        /// <summary>
        /// The velocity comes in m/s and is checked to be positive before any focal law is looked
        /// up.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetACQSoundVelocity(ivF1RequestObjectChannel channel, double soundVelocity)
        {
            ivF1FocalLaw focal_law;
            // needs_raw is false: only FW is required for the acquisition chain.
            ivF1CommandError error = GetActiveFocalLaw(channel, soundVelocity, false, out focal_law);
            if (error != ivF1CommandError.Ok)
                return new ivCommandResult<ivF1CommandError>(error);
            // The acquisition chain is the FW channel with its AT channel.
            focal_law.ChannelFW.MaterialSoundSpeed = soundVelocity * m_velocity_to_base;
            // The AT channel is optional and gets the same velocity only when present.
            if (focal_law.ChannelAT != null)
                focal_law.ChannelAT.MaterialSoundSpeed = soundVelocity * m_velocity_to_base;
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetACQSoundVelocity(ivF1RequestObjectChannel channel)
        {
            ivF1FocalLaw focal_law;
            // A placeholder velocity of 1.0 passes the positive check of GetActiveFocalLaw;
            // getters have no velocity of their own.
            ivF1CommandError error = GetActiveFocalLaw(channel, 1.0, false, out focal_law);
            if (error != ivF1CommandError.Ok)
                return new ivCommandValueResult<ivF1CommandError, double>(error, 0.0);
            // Read back from FW only, divided by 1000, so 5 920 000 mm/s is returned as 5920.
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, focal_law.ChannelFW.MaterialSoundSpeed / m_velocity_to_base);
        }

        public override ivCommandResult<ivF1CommandError> SetRAWSoundVelocity(ivF1RequestObjectChannel channel, double soundVelocity)
        {
            ivF1FocalLaw focal_law;
            // needs_raw is true, so a focal law without a RAW channel answers
            // FrontWallMemberMissing.
            ivF1CommandError error = GetActiveFocalLaw(channel, soundVelocity, true, out focal_law);
            if (error != ivF1CommandError.Ok)
                return new ivCommandResult<ivF1CommandError>(error);
            // Only the RAW channel is changed; FW and AT keep their own velocities.
            focal_law.ChannelRAW.MaterialSoundSpeed = soundVelocity * m_velocity_to_base;
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetRAWSoundVelocity(ivF1RequestObjectChannel channel)
        {
            ivF1FocalLaw focal_law;
            ivF1CommandError error = GetActiveFocalLaw(channel, 1.0, true, out focal_law);
            if (error != ivF1CommandError.Ok)
                return new ivCommandValueResult<ivF1CommandError, double>(error, 0.0);
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, focal_law.ChannelRAW.MaterialSoundSpeed / m_velocity_to_base);
        }

        /// <summary>
        /// The interface gate velocity is held by the interface gate of the RAW channel, as the
        /// calibration panel reads it.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetIGSoundVelocity(ivF1RequestObjectChannel channel, double soundVelocity)
        {
            ivF1FocalLaw focal_law;
            // RAW is required because the gate that holds this velocity belongs to the RAW
            // channel.
            ivF1CommandError error = GetActiveFocalLaw(channel, soundVelocity, true, out focal_law);
            if (error != ivF1CommandError.Ok)
                return new ivCommandResult<ivF1CommandError>(error);
            // The gate's material velocity is stored in mm/s like the channel velocities.
            focal_law.ChannelRAW.InterfaceGate.MaterialVelocity = soundVelocity * m_velocity_to_base;
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetIGSoundVelocity(ivF1RequestObjectChannel channel)
        {
            ivF1FocalLaw focal_law;
            ivF1CommandError error = GetActiveFocalLaw(channel, 1.0, true, out focal_law);
            if (error != ivF1CommandError.Ok)
                return new ivCommandValueResult<ivF1CommandError, double>(error, 0.0);
            // Converted back to m/s in the same way as the other velocity getters.
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, focal_law.ChannelRAW.InterfaceGate.MaterialVelocity / m_velocity_to_base);
        }

        /// <summary>
        /// The sample under cursor 1 or 2 of the FW channel of the shot.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, int> GetACQSampleCursor(ivF1RequestObjectCursor cursor)
        {
            ivF1FocalLaw focal_law;
            // The cursor names its own channel and shot, so the active shot is not used here.
            ivF1CommandError error = GetFocalLaw(cursor.Channel, cursor.Shot, false, out focal_law);
            if (error != ivF1CommandError.Ok)
                return new ivCommandValueResult<ivF1CommandError, int>(error, -1);
            // Only FW is required; the cursor number is checked inside GetSampleCursor.
            return GetSampleCursor(focal_law.ChannelFW, cursor.Cursor);
        }

        public override ivCommandValueResult<ivF1CommandError, int> GetRAWSampleCursor(ivF1RequestObjectCursor cursor)
        {
            ivF1FocalLaw focal_law;
            // RAW must exist since its cursor is read.
            ivF1CommandError error = GetFocalLaw(cursor.Channel, cursor.Shot, true, out focal_law);
            if (error != ivF1CommandError.Ok)
                return new ivCommandValueResult<ivF1CommandError, int>(error, -1);
            return GetSampleCursor(focal_law.ChannelRAW, cursor.Cursor);
        }

        public override ivCommandValueResult<ivF1CommandError, double> GetACQSoundPathOrigin(ivF1RequestObjectChannel channel)
        {
            ivF1FocalLaw focal_law;
            ivF1CommandError error = GetActiveFocalLaw(channel, 1.0, false, out focal_law);
            if (error != ivF1CommandError.Ok)
                return new ivCommandValueResult<ivF1CommandError, double>(error, 0.0);
            // The origin is returned as stored, without the unit conversion used for velocities.
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, focal_law.ChannelFW.SoundPathOrigin);
        }

        #endregion

        #region Calibration

        /// <summary>
        /// One-echo calibration of the acquisition chain (FW and AT) of the active focal law: the
        /// velocity is known and the echo at the sample lies at the sound path.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> CalibrateACQOneEcho(ivF1RequestObjectChannel channel, double soundVelocity, int sample, double soundPath, bool programWedgeDelay)
        {
            ivF1FocalLaw focal_law;
            // The velocity is checked to be positive before any calibration runs.
            ivF1CommandError error = GetActiveFocalLaw(channel, soundVelocity, false, out focal_law);
            if (error != ivF1CommandError.Ok)
                return new ivCommandResult<ivF1CommandError>(error);
            // The sound path is passed through unchanged; only the velocity is converted to mm/s.
            focal_law.CalibrateFWOneEcho(soundVelocity * m_velocity_to_base, soundPath, sample, true);
            // AT is calibrated with the same echo only if the focal law has one.
            if (focal_law.ChannelAT != null)
                focal_law.CalibrateATOneEcho(soundVelocity * m_velocity_to_base, soundPath, sample, true);
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        /// <summary>
        /// Two-echo calibration of the acquisition chain. The value is the velocity found, in m/s.
        /// </summary>
        public override ivCommandValueResult<ivF1CommandError, double> CalibrateACQTwoEchoes(ivF1RequestObjectChannel channel, int sample1, int sample2, double soundPath1, double soundPath2, bool programWedgeDelay)
        {
            ivF1FocalLaw focal_law;
            // No velocity is given for a two-echo calibration, so 1.0 only passes the positive
            // check.
            ivF1CommandError error = GetActiveFocalLaw(channel, 1.0, false, out focal_law);
            // Equal samples or equal sound paths are refused after the focal law has been found,
            // so a bad channel still reports InvalidChannel.
            if (error == ivF1CommandError.Ok && (sample1 == sample2 || soundPath1 == soundPath2))
                error = ivF1CommandError.InvalidValue;
            if (error != ivF1CommandError.Ok)
                return new ivCommandValueResult<ivF1CommandError, double>(error, 0.0);
            // Starts from the current FW velocity, which the calibration calls receive by ref.
            double material_speed = focal_law.ChannelFW.MaterialSoundSpeed;
            if (focal_law.ChannelAT != null)
                focal_law.CalibrateTwoEchoesAT(ref material_speed, soundPath1, soundPath2, sample1, sample2);
            focal_law.CalibrateTwoEchoesFW(ref material_speed, soundPath1, soundPath2, sample1, sample2);
            // The velocity after FW calibration is the one returned, in m/s.
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, material_speed / m_velocity_to_base);
        }

        public override ivCommandResult<ivF1CommandError> CalibrateRAWOneEcho(ivF1RequestObjectChannel channel, double soundVelocity, int sample, double soundPath)
        {
            ivF1FocalLaw focal_law;
            // RAW is required; the velocity is checked positive before the calibration.
            ivF1CommandError error = GetActiveFocalLaw(channel, soundVelocity, true, out focal_law);
            if (error != ivF1CommandError.Ok)
                return new ivCommandResult<ivF1CommandError>(error);
            // Calibrates only the RAW channel of the active shot's focal law.
            focal_law.CalibrateRAWOneEcho(soundVelocity * m_velocity_to_base, soundPath, sample, true);
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        public override ivCommandValueResult<ivF1CommandError, double> CalibrateRAWTwoEchoes(ivF1RequestObjectChannel channel, int sample1, int sample2, double soundPath1, double soundPath2)
        {
            ivF1FocalLaw focal_law;
            ivF1CommandError error = GetActiveFocalLaw(channel, 1.0, true, out focal_law);
            // Same refusal of equal samples or sound paths as the acquisition two-echo
            // calibration.
            if (error == ivF1CommandError.Ok && (sample1 == sample2 || soundPath1 == soundPath2))
                error = ivF1CommandError.InvalidValue;
            if (error != ivF1CommandError.Ok)
                return new ivCommandValueResult<ivF1CommandError, double>(error, 0.0);
            // Starts from the RAW channel's velocity, not the FW one.
            double material_speed = focal_law.ChannelRAW.MaterialSoundSpeed;
            focal_law.CalibrateTwoEchoesRAW(ref material_speed, soundPath1, soundPath2, sample1, sample2);
            // Returned in m/s after the RAW calibration has updated it.
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, material_speed / m_velocity_to_base);
        }

        public override ivCommandResult<ivF1CommandError> CalibrateIGOneEcho(ivF1RequestObjectChannel channel, double soundVelocity, int sample, double soundPath)
        {
            ivF1FocalLaw focal_law;
            // Only FW is required here, although the interface gate velocity is read from the RAW
            // channel elsewhere.
            ivF1CommandError error = GetActiveFocalLaw(channel, soundVelocity, false, out focal_law);
            if (error != ivF1CommandError.Ok)
                return new ivCommandResult<ivF1CommandError>(error);
            // Calibrates the interface gate from one echo with the given velocity converted to
            // mm/s.
            focal_law.CalibrateInterfaceGateOneEchoNoReference(soundVelocity * m_velocity_to_base, soundPath, sample);
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        public override ivCommandValueResult<ivF1CommandError, double> CalibrateIGTwoEchoes(ivF1RequestObjectChannel channel, int sample1, int sample2, double soundPath1, double soundPath2)
        {
            ivF1FocalLaw focal_law;
            ivF1CommandError error = GetActiveFocalLaw(channel, 1.0, true, out focal_law);
            // RAW is required because the starting velocity comes from its interface gate.
            if (error == ivF1CommandError.Ok && (sample1 == sample2 || soundPath1 == soundPath2))
                error = ivF1CommandError.InvalidValue;
            if (error != ivF1CommandError.Ok)
                return new ivCommandValueResult<ivF1CommandError, double>(error, 0.0);
            // The interface gate velocity, not a channel velocity, is the starting value for this
            // calibration.
            double material_speed = focal_law.ChannelRAW.InterfaceGate.MaterialVelocity;
            focal_law.CalibrateInterfaceGateTwoEchoesNoReference(ref material_speed, soundPath1, soundPath2, sample1, sample2);
            // Returned in m/s as found by the interface gate calibration.
            return new ivCommandValueResult<ivF1CommandError, double>(ivF1CommandError.Ok, material_speed / m_velocity_to_base);
        }

        #endregion

        #region Units and tool

        public override ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectCurrentSPUnit> GetCurrentSoundPathUnit(ivF1RequestObjectChannel channel)
        {
            if (!IsPhysicalChannel(channel))
                return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectCurrentSPUnit>(ivF1CommandError.InvalidChannel, new ivF1ResponseObjectCurrentSPUnit());
            // Physical channels each hold their own sound path unit.
            mutUnit unit = m_electronic_system.PhysicalChannels[channel.Value].SoundPathUnit;
            // The sub-type is sent as its enum integer together with the unit's label.
            return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectCurrentSPUnit>(ivF1CommandError.Ok,
                new ivF1ResponseObjectCurrentSPUnit { Label = unit.Label, SubType = (int)unit.SubType });
        }

        public override ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectCurrentAmplitudeUnit> GetCurrentAmplitudeUnit(ivF1RequestObjectChannel channel)
        {
            if (!IsPhysicalChannel(channel))
                return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectCurrentAmplitudeUnit>(ivF1CommandError.InvalidChannel, new ivF1ResponseObjectCurrentAmplitudeUnit());
            // Read from the same physical channel as the sound path unit, but its amplitude unit.
            mutUnit unit = m_electronic_system.PhysicalChannels[channel.Value].AmplitudeUnit;
            return new ivCommandValueResult<ivF1CommandError, ivF1ResponseObjectCurrentAmplitudeUnit>(ivF1CommandError.Ok,
                new ivF1ResponseObjectCurrentAmplitudeUnit { Label = unit.Label, SubType = (int)unit.SubType });
        }

        /// <summary>
        /// Sets the tools mounted on the machine and reassigns the channels whose active
        /// conditions name a tool.
        /// </summary>
        public override ivCommandResult<ivF1CommandError> SetActiveTool(int masterTool, int slaveTool)
        {
            // Both tools are checked before either is set, so one bad value leaves both as they
            // were.
            if (!Enum.IsDefined(typeof(F1Enums.F1_MACHINE_TOOL_ENUM), masterTool) || !Enum.IsDefined(typeof(F1Enums.F1_MACHINE_TOOL_ENUM), slaveTool))
                return new ivCommandResult<ivF1CommandError>(ivF1CommandError.InvalidValue);
            m_electronic_system.CurrentToolManager.MasterTool = (F1Enums.F1_MACHINE_TOOL_ENUM)masterTool;
            m_electronic_system.CurrentToolManager.SlaveTool = (F1Enums.F1_MACHINE_TOOL_ENUM)slaveTool;
            // Runs after both tools are set so the reassignment sees the new pair together.
            m_electronic_system.ReprogramUTConfigurationAccordingActiveChannelConditions();
            return new ivCommandResult<ivF1CommandError>(ivF1CommandError.Ok);
        }

        #endregion

        #region Last frame

        /// <summary>
        /// Called after each acquired frame: keeps the encoder values of the first non-monitor
        /// logical channel of the active focal law, as the encoders panel reads them.
        /// </summary>
        public void UpdateLastFrame()
        {
            // The active physical channel decides whose encoders are kept.
            ivF1RequestObjectChannel channel = m_electronic_system.ActivePhysicalChannel;
            // With no valid active channel the stored encoders are left as they are.
            if (!IsPhysicalChannel(channel))
                return;
            ivF1FocalLaw focal_law = ((ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value]).ActiveFocalLaw;
            // A channel without an active focal law also leaves the stored values untouched.
            if (focal_law == null)
                return;
            foreach (ivFocalLaw.ivLogicalChannel logical_channel in focal_law.LogicalChannels)
            {
                // Channels with no project or reconstructer manager are skipped, as are monitor
                // channels.
                if ((logical_channel == null) || (logical_channel.Project == null) || (logical_channel.Project.ReconstructerManager == null) || logical_channel.Channel.Monitor)
                    continue;
                int[] encoders;
                uint valid_encoders;
                // uint.MaxValue is the same frame selector GetLastSignalFrame passes for the last
                // frame.
                if (logical_channel.Project.ReconstructerManager.GetEncodersFrame(uint.MaxValue, logical_channel.Channel.Id, out encoders, out valid_encoders))
                {
                    // Same lock as GetEncoderValue, so the array and its count change together.
                    lock (this)
                    {
                        m_last_frame_encoders = encoders;
                        m_last_frame_valid_encoders = valid_encoders;
                    }
                }
                // Only the first eligible channel is asked; if its read fails the previous values
                // stay and no other channel is tried.
                break;
            }
        }

        #endregion

        #region Aux

        private bool IsLogicChannel(ivF1RequestObjectChannel channel)
        {
            // Logical indices run over the channel table, 0 to Channels.Count minus one.
            return (channel.Value >= 0) && (channel.Value < m_electronic_system.Channels.Count);
        }

        private bool IsPhysicalChannel(ivF1RequestObjectChannel channel)
        {
            // Physical indices run over PhysicalChannels, which may differ in count from the
            // channel table.
            return (channel.Value >= 0) && (channel.Value < m_electronic_system.PhysicalChannels.Count);
        }

        /// <summary>
        /// RX focal law of a shot of a physical channel; it must have an FW channel and, with
        /// needs_raw set, a RAW channel.
        /// </summary>
        private ivF1CommandError GetFocalLaw(ivF1RequestObjectChannel channel, ivF1RequestObjectShot shot, bool needs_raw, out ivF1FocalLaw focal_law)
        {
            // Set to null first so every early return leaves the out value defined.
            focal_law = null;
            // Checked in this order: channel, then shot, then focal-law members; the first failure
            // is reported.
            if (!IsPhysicalChannel(channel))
                return ivF1CommandError.InvalidChannel;
            ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[channel.Value];
            // Example: with 8 shots, shot 8 answers InvalidShot before any focal law is read.
            if ((shot.Value < 0) || (shot.Value >= physical_channel.Scan.Shots.Count))
                return ivF1CommandError.InvalidShot;
            // The cast with as gives null for an RX focal law of another type, which is then
            // reported like a missing FW channel.
            focal_law = physical_channel.Scan.Shots[shot.Value].FocalLawRX as ivF1FocalLaw;
            // On this error focal_law may be non-null, so callers must check the returned error,
            // not the out value.
            if (focal_law == null || focal_law.ChannelFW == null || (needs_raw && focal_law.ChannelRAW == null))
                return ivF1CommandError.FrontWallMemberMissing;
            return ivF1CommandError.Ok;
        }

        /// <summary>
        /// The active focal law of a physical channel, for commands that also take a velocity,
        /// which must be positive. needs_raw is as for GetFocalLaw.
        /// </summary>
        private ivF1CommandError GetActiveFocalLaw(ivF1RequestObjectChannel channel, double soundVelocity, bool needs_raw, out ivF1FocalLaw focal_law)
        {
            focal_law = null;
            // The channel is checked before the velocity, so a bad channel wins over a bad
            // velocity.
            if (!IsPhysicalChannel(channel))
                return ivF1CommandError.InvalidChannel;
            // Zero and negative velocities answer InvalidValue before any focal law is looked up.
            if (soundVelocity <= 0.0)
                return ivF1CommandError.InvalidValue;
            // The channel's active shot is passed on, so the shot check of GetFocalLaw still
            // applies to it.
            return GetFocalLaw(channel, m_electronic_system.PhysicalChannels[channel.Value].ActiveShot, needs_raw, out focal_law);
        }

        /// <summary>
        /// The last frame of the shot, as the reconstructer of the focal law's FW project holds
        /// it: amplitudes and sound paths, one array a signal (A-scan, then gates).
        /// </summary>
        private void GetLastSignalFrame(ivF1FocalLaw focal_law, ivF1RequestObjectShot shot, out float[][] amplitudes, out float[][] distances)
        {
            // Frames, channel numbers and alarms are filled by the call but not used.
            int[][] frames;
            uint[] channels;
            bool[] hasAlarms;
            // uint.MaxValue asks for the last frame and the shot index is passed as the
            // reconstructer channel; IdImage -1 and no stretched samples complete the request.
            mutReconstructerManager.GetSignalParameters parameters = new mutReconstructerManager.GetSignalParameters() { Frame = uint.MaxValue, Channel = (uint)shot.Value, IdImage = -1, StretchedSamples = 0 };
            ((mutProject)focal_law.ProjectFW).ReconstructerManager.GetSignalFrame(ref parameters, out amplitudes, out distances, out frames, out channels, out hasAlarms);
        }

        private ivCommandValueResult<ivF1CommandError, int> GetSampleCursor(ivF1Channel channel, int cursor)
        {
            // Only cursors 1 and 2 exist; any other number answers InvalidValue with -1.
            switch (cursor)
            {
                case 1:
                    // The cursor sample is cast to int, dropping any fractional part.
                    return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.Ok, (int)channel.SoundPathCursor1Sample);
                case 2:
                    return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.Ok, (int)channel.SoundPathCursor2Sample);
                default:
                    return new ivCommandValueResult<ivF1CommandError, int>(ivF1CommandError.InvalidValue, -1);
            }
        }

        /// <summary>
        /// Keeps a copy of the programmed channel table before its first change.
        /// </summary>
        private void KeepProgrammedChannels()
        {
            // A snapshot already pending means the baseline was copied earlier, so later edits do
            // not overwrite it.
            if (m_programmed_channels != null)
                return;
            m_programmed_channels = new List<ivF1ChannelTable>();
            // Only public instance fields are copied; values of reference type are shared between
            // a table entry and its copy, not duplicated.
            FieldInfo[] fields = typeof(ivF1ChannelTable).GetFields(BindingFlags.Public | BindingFlags.Instance);
            // Each entry is copied, in order, so DiscardChannelChanges restores the same indices.
            foreach (ivF1ChannelTable channel in m_electronic_system.Channels)
            {
                ivF1ChannelTable copy = new ivF1ChannelTable();
                // Every public field of the entry is copied to a fresh ivF1ChannelTable, so later
                // edits to the table entry do not reach the snapshot.
                foreach (FieldInfo field in fields)
                    field.SetValue(copy, field.GetValue(channel));
                m_programmed_channels.Add(copy);
            }
        }

        #endregion
    }
}
