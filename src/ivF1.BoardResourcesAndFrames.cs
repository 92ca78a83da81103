/*
 * Builds flat lists of encoders, digital inputs, digital outputs and receive/transmit channel
 * slots by walking the nested module tree depth-first, pairing each hardware item with the module
 * that holds it. It also sets default values on several board types, sends frame update and
 * refresh calls to whichever panels and forms exist, and wraps frame writing in block/release
 * pairs that can also lock a reconstructer manager. The programming methods push encoder, gate and
 * A-scan settings to the board behind a channel and notify listeners. Encoder programming can also
 * recompute a grid scan plan, and gate programming can copy gate settings across shots.
 * SolveIdentifiers turns stored setting indices into setting objects and reloads each matching
 * channel's encoder and digital input lists from whatever m_encoders and m_digital_inputs hold
 * when it runs.
 */
using ivKernel;
using C1.Win.C1TrueDBGrid;
using mutKernel;
using mutApplication;
using System;
using uint32 = System.UInt32;
using uint64 = System.UInt64;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using WeifenLuo.WinFormsUI.Docking;
using WutKernel;
using NationalInstruments.UI;
using CustomControls;
using ivF1.CommandServer;
using System.Xml.XPath;
using System.Xml.Schema;
namespace ivF1
{
    public partial class ivF1 : ivAcquisitionSystem, LogicalSignals.Interfaces.IivF1PhysicalSignalHighLevelStatusProvider
    {
        /// <summary>
        /// m_encoders are owner of the encoders objects
        /// </summary>
        /// <param name="module"></param>
        /// <param name="encoders"></param>
        private void AddEncoders(ivF1Module module, ivElectronicList<ivF1EncoderInBoard> encoders, bool verify_active)
        {
            // Both handled cases end with goto default, so a module's own encoders are collected
            // first and then its child modules are walked. Unhandled module types only recurse.
            // The list therefore comes out in pre-order: parent items first, then children in
            // index order.
            switch (module.ModuleType)
            {
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FSC:
                    {
                        ivFSC scan = (ivFSC)module;
                        // With verification on, a board whose TriggerFlags is zero adds none of
                        // its own encoders, but goto default still visits its children.
                        if (verify_active && scan.MachineFrame.TriggerFlags == 0)
                            goto default;
                        // enc_mask_idx is a single-bit mask tracking the encoder's position: 1 for
                        // the first encoder, 2 for the second, 4 for the third. For example,
                        // EncoderMask 0b101 with three encoders keeps the first and third and
                        // skips the second.
                        uint enc_mask_idx = 1;
                        foreach (ivF1Encoder enc in scan.Encoders)
                        {
                            if (!verify_active || (scan.MachineFrame.EncoderMask & enc_mask_idx) != 0)
                            {
                                ivF1EncoderInBoard encoder = new ivF1EncoderInBoard();
                                encoder.Encoder = enc;
                                encoder.Board = module;
                                encoders.Add(encoder);
                            }
                            // The shift runs for every encoder, including skipped ones, so the
                            // mask bit always matches the encoder's position in the list.
                            enc_mask_idx <<= 1;
                        }
                        goto default;
                    }
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FMI12:
                    {
                        ivFMI12 mi = (ivFMI12)module;
                        // Same trigger and mask filtering as the case above. When verify_active is
                        // false, every encoder of the board is added regardless of flags or mask.
                        if (verify_active && mi.MachineFrame.TriggerFlags == 0)
                            goto default;
                        uint enc_mask_idx = 1;
                        foreach (ivF1Encoder enc in mi.Encoders)
                        {
                            if (!verify_active || (mi.MachineFrame.EncoderMask & enc_mask_idx) != 0)
                            {
                                ivF1EncoderInBoard encoder = new ivF1EncoderInBoard();
                                encoder.Encoder = enc;
                                encoder.Board = module;
                                encoders.Add(encoder);
                            }
                            enc_mask_idx <<= 1;
                        }
                        goto default;
                    }
                default:
                    // Children are reached through GetModule with indices 0 to ModulesNumber-1. A
                    // module with ModulesNumber zero ends the recursion.
                    for (uint n = 0; n < module.ModulesNumber; n++)
                    {
                        AddEncoders(module.GetModule(n), encoders, verify_active);
                    }
                    break;
            }
        }
        /// <summary>
        /// Unlike AddEncoders, there is no active check: every digital input of a listed board type
        /// is added. Each case then falls through to the child recursion, so list order follows the
        /// same pre-order walk.
        /// </summary>
        private void AddDigitalInputs(ivF1Module module, ivElectronicList<ivF1DigitalInputInBoard> digital_inputs)
        {
            switch (module.ModuleType)
            {
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FSC:
                    {
                        ivFSC scan = (ivFSC)module;
                        // The wrapper object records the board so that later code can find which
                        // module owns the input.
                        foreach (ivF1DigitalInput inp in scan.DigitalInputs)
                        {
                            ivF1DigitalInputInBoard input = new ivF1DigitalInputInBoard();
                            input.Input = inp;
                            input.Board = module;
                            digital_inputs.Add(input);
                        }
                        goto default;
                    }
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                    {
                        ivFPR8 scan = (ivFPR8)module;
                        foreach (ivF1DigitalInput inp in scan.DigitalInputs)
                        {
                            ivF1DigitalInputInBoard input = new ivF1DigitalInputInBoard();
                            input.Input = inp;
                            input.Board = module;
                            digital_inputs.Add(input);
                        }
                        goto default;
                    }
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                    {
                        ivFPR8A scan = (ivFPR8A)module;
                        foreach (ivF1DigitalInput inp in scan.DigitalInputs)
                        {
                            ivF1DigitalInputInBoard input = new ivF1DigitalInputInBoard();
                            input.Input = inp;
                            input.Board = module;
                            digital_inputs.Add(input);
                        }
                        goto default;
                    }
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    {
                        ivFTT2 scan = (ivFTT2)module;
                        foreach (ivF1DigitalInput inp in scan.DigitalInputs)
                        {
                            ivF1DigitalInputInBoard input = new ivF1DigitalInputInBoard();
                            input.Input = inp;
                            input.Board = module;
                            digital_inputs.Add(input);
                        }
                        goto default;
                    }
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                    {
                        ivFPRHF1 scan = (ivFPRHF1)module;
                        foreach (ivF1DigitalInput inp in scan.DigitalInputs)
                        {
                            ivF1DigitalInputInBoard input = new ivF1DigitalInputInBoard();
                            input.Input = inp;
                            input.Board = module;
                            digital_inputs.Add(input);
                        }
                        goto default;
                    }
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                    {
                        ivFPA128M scan = (ivFPA128M)module;
                        foreach (ivF1DigitalInput inp in scan.DigitalInputs)
                        {
                            ivF1DigitalInputInBoard input = new ivF1DigitalInputInBoard();
                            input.Input = inp;
                            input.Board = module;
                            digital_inputs.Add(input);
                        }
                        goto default;
                    }
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FMI12:
                    {
                        ivFMI12 mi = (ivFMI12)module;
                        foreach (ivF1DigitalInput inp in mi.DigitalInputs)
                        {
                            ivF1DigitalInputInBoard input = new ivF1DigitalInputInBoard();
                            input.Input = inp;
                            input.Board = module;
                            digital_inputs.Add(input);
                        }
                        goto default;
                    }
                default:
                    // Modules whose type has no case still get their children searched, so boards
                    // nested under other modules are found.
                    for (uint n = 0; n < module.ModulesNumber; n++)
                    {
                        AddDigitalInputs(module.GetModule(n), digital_inputs);
                    }
                    break;
            }
        }
        /// <summary>
        /// Mirrors AddDigitalInputs for outputs, with the same set of board types and the same
        /// pre-order walk over child modules.
        /// </summary>
        private void AddDigitalOutputs(ivF1Module module, ivElectronicList<ivF1DigitalOutputInBoard> digital_outputs)
        {
            switch (module.ModuleType)
            {
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FSC:
                    {
                        ivFSC scan = (ivFSC)module;
                        // Every output of the board is wrapped with the owning module and
                        // appended, with no filtering.
                        foreach (ivF1DigitalOutput outp in scan.DigitalOutputs)
                        {
                            ivF1DigitalOutputInBoard output = new ivF1DigitalOutputInBoard();
                            output.Output = outp;
                            output.Board = module;
                            digital_outputs.Add(output);
                        }
                        goto default;
                    }
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                    {
                        ivFPR8 scan = (ivFPR8)module;
                        foreach (ivF1DigitalOutput outp in scan.DigitalOutputs)
                        {
                            ivF1DigitalOutputInBoard output = new ivF1DigitalOutputInBoard();
                            output.Output = outp;
                            output.Board = module;
                            digital_outputs.Add(output);
                        }
                        goto default;
                    }
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                    {
                        ivFPR8A scan = (ivFPR8A)module;
                        foreach (ivF1DigitalOutput outp in scan.DigitalOutputs)
                        {
                            ivF1DigitalOutputInBoard output = new ivF1DigitalOutputInBoard();
                            output.Output = outp;
                            output.Board = module;
                            digital_outputs.Add(output);
                        }
                        goto default;
                    }
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    {
                        ivFTT2 scan = (ivFTT2)module;
                        foreach (ivF1DigitalOutput outp in scan.DigitalOutputs)
                        {
                            ivF1DigitalOutputInBoard output = new ivF1DigitalOutputInBoard();
                            output.Output = outp;
                            output.Board = module;
                            digital_outputs.Add(output);
                        }
                        goto default;
                    }
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                    {
                        ivFPRHF1 scan = (ivFPRHF1)module;
                        foreach (ivF1DigitalOutput outp in scan.DigitalOutputs)
                        {
                            ivF1DigitalOutputInBoard output = new ivF1DigitalOutputInBoard();
                            output.Output = outp;
                            output.Board = module;
                            digital_outputs.Add(output);
                        }
                        goto default;
                    }
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                    {
                        ivFPA128M scan = (ivFPA128M)module;
                        foreach (ivF1DigitalOutput outp in scan.DigitalOutputs)
                        {
                            ivF1DigitalOutputInBoard output = new ivF1DigitalOutputInBoard();
                            output.Output = outp;
                            output.Board = module;
                            digital_outputs.Add(output);
                        }
                        goto default;
                    }
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FMI12:
                    {
                        ivFMI12 mi = (ivFMI12)module;
                        foreach (ivF1DigitalOutput outp in mi.DigitalOutputs)
                        {
                            ivF1DigitalOutputInBoard output = new ivF1DigitalOutputInBoard();
                            output.Output = outp;
                            output.Board = module;
                            digital_outputs.Add(output);
                        }
                        goto default;
                    }
                default:
                    // Recursion passes the same list down, so all outputs of the tree end up in
                    // one collection.
                    for (uint n = 0; n < module.ModulesNumber; n++)
                    {
                        AddDigitalOutputs(module.GetModule(n), digital_outputs);
                    }
                    break;
            }
        }
        /// <summary>
        /// Entry point that starts the default-value walk at the root of the configuration's
        /// electronic tree.
        /// </summary>
        private void InitializePulserReceiverBoards(ivF1Configuration cfg)
        {
            InitializePulserReceiverBoards((ivF1Module)cfg.ElectronicConfiguration);
        }
        private void InitializePulserReceiverBoards(ivF1Module module)
        {
            // The listed board types get their default values set. There is no goto default here,
            // because the loop after the switch recurses into children for every module type.
            switch (module.ModuleType)
            {
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                    {
                        ivFPR8 fpr8 = (ivFPR8)module;
                        fpr8.InitializeDefaultsValues();
                    }
                    break;
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                    {
                        ivFPR8A fpr8a = (ivFPR8A)module;
                        fpr8a.InitializeDefaultsValues();
                    }
                    break;
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    {
                        ivFTT2 fpr8 = (ivFTT2)module;
                        fpr8.InitializeDefaultsValues();
                    }
                    break;
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                    {
                        ivFPRHF1 fprhf1 = (ivFPRHF1)module;
                        fprhf1.InitializeDefaultsValues();
                    }
                    break;
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                    {
                        ivFPA128M fpa128m = (ivFPA128M)module;
                        fpa128m.InitializeDefaultsValues();
                    }
                    break;
            }
            // Runs after the module's own defaults are set, so a parent is initialised before its
            // children.
            for (uint n = 0; n < module.ModulesNumber; n++)
            {
                InitializePulserReceiverBoards(module.GetModule(n));
            }
        }
        /// <summary>
        /// Keys are taken from rxtx.Count just before each Add, so entries are numbered 0, 1, 2 and
        /// so on in walk order, while Channel restarts at 0 for each board. For example, two boards
        /// with 8 inputs each give keys 0 to 7 for the first board and 8 to 15 for the second, with
        /// Channel 0 to 7 on both. This relies on the dictionary's keys being exactly 0 to Count-1,
        /// as when it starts empty; otherwise Add throws on a duplicate key.
        /// </summary>
        private void AddRXTX(ivF1Module module, SortedDictionary<int, BoardChannelRXTX> rxtx)
        {
            switch (module.ModuleType)
            {
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                    {
                        ivFPR8 fpr8 = (ivFPR8)module;
                        // The number of slots per board is the value GetMaxPhysicalInputs returns
                        // for that board.
                        for (int n = 0; n < fpr8.GetMaxPhysicalInputs(); n++)
                        {
                            ivF1.BoardChannelRXTX crxtx = new ivF1.BoardChannelRXTX();
                            crxtx.Board = module;
                            crxtx.Channel = n;
                            rxtx.Add(rxtx.Count, crxtx);
                        }
                        goto default;
                    }
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                    {
                        ivFPR8A fpr8 = (ivFPR8A)module;
                        for (int n = 0; n < fpr8.GetMaxPhysicalInputs(); n++)
                        {
                            ivF1.BoardChannelRXTX crxtx = new ivF1.BoardChannelRXTX();
                            crxtx.Board = module;
                            crxtx.Channel = n;
                            rxtx.Add(rxtx.Count, crxtx);
                        }
                        goto default;
                    }
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    {
                        ivFTT2 fpr8 = (ivFTT2)module;
                        for (int n = 0; n < fpr8.GetMaxPhysicalInputs(); n++)
                        {
                            ivF1.BoardChannelRXTX crxtx = new ivF1.BoardChannelRXTX();
                            crxtx.Board = module;
                            crxtx.Channel = n;
                            rxtx.Add(rxtx.Count, crxtx);
                        }
                        goto default;
                    }
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                    {
                        ivFPRHF1 fprhf1 = (ivFPRHF1)module;
                        for (int n = 0; n < fprhf1.GetMaxPhysicalInputs(); n++)
                        {
                            ivF1.BoardChannelRXTX crxtx = new ivF1.BoardChannelRXTX();
                            crxtx.Board = module;
                            crxtx.Channel = n;
                            rxtx.Add(rxtx.Count, crxtx);
                        }
                        goto default;
                    }
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                    {
                        ivFPA128M fpa128m = (ivFPA128M)module;
                        for (int n = 0; n < fpa128m.GetMaxPhysicalInputs(); n++)
                        {
                            ivF1.BoardChannelRXTX crxtx = new ivF1.BoardChannelRXTX();
                            crxtx.Board = module;
                            crxtx.Channel = n;
                            rxtx.Add(rxtx.Count, crxtx);
                        }
                        goto default;
                    }
                default:
                    // Child modules add their slots after the parent's, continuing the same key
                    // sequence.
                    for (uint n = 0; n < module.ModulesNumber; n++)
                    {
                        AddRXTX(module.GetModule(n), rxtx);
                    }
                    break;
            }
        }
        /// <summary>
        /// Exposes the stored list object itself, so changes made through the getter affect this
        /// system's channels.
        /// </summary>
        public override List<ivPhysicalChannel> PhysicalChannels
        {
            get
            {
                return m_physical_channels;
            }
            set
            {
                m_physical_channels = value;
            }
        }
        /// <summary>
        /// The base update runs first, then each panel or form that currently exists. Null fields
        /// stand for views that are not open and are skipped.
        /// </summary>
        public override void UpdateLastFrame()
        {
            base.UpdateLastFrame();
            if (m_panel_echoes_control != null)
                m_panel_echoes_control.UpdateLastFrame();
            if (m_panel_encoders_control != null)
                m_panel_encoders_control.UpdateLastFrame();
            if (m_panel_machine_position_control != null)
                m_panel_machine_position_control.UpdateLastFrame();
            if (m_panel_iir_filters_control != null)
                m_panel_iir_filters_control.UpdateLastFrame();
            if (m_panel_thickness_control != null)
                m_panel_thickness_control.UpdateLastFrame();
            if (m_form_echoes_control != null)
                m_form_echoes_control.UpdateLastFrame();
            if (m_form_encoders_control != null)
                m_form_encoders_control.UpdateLastFrame();
            if (m_form_machine_position_control != null)
                m_form_machine_position_control.UpdateLastFrame();
            if (m_form_iir_filters_control != null)
                m_form_iir_filters_control.UpdateLastFrame();
            if (m_form_thickness_control != null)
                m_form_thickness_control.UpdateLastFrame();
            if (m_calibration_control != null)
                m_calibration_control.UpdateLastFrame();
            // The command server path checks both the server and its processor for null before
            // forwarding the update.
            if (m_general_control != null)
                m_general_control.UpdateLastFrame();
            // Inserto esto para propagar la actualización de la pantalla de ejes a los comandos que actúan remotamente.
            if (CommandServer != null && CommandServer.CommandProcessor != null)
                CommandServer.CommandProcessor.GeneralCommandProcessor.UpdateLastFrame();
        }
        /// <summary>
        /// Covers the same panels and forms as UpdateLastFrame, but not the calibration control,
        /// the general control or the command server, which get only the update call.
        /// </summary>
        public override void RefreshLastFrame()
        {
            base.RefreshLastFrame();
            if (m_panel_echoes_control != null)
                m_panel_echoes_control.RefreshLastFrame();
            if (m_panel_encoders_control != null)
                m_panel_encoders_control.RefreshLastFrame();
            if (m_panel_machine_position_control != null)
                m_panel_machine_position_control.RefreshLastFrame();
            if (m_panel_iir_filters_control != null)
                m_panel_iir_filters_control.RefreshLastFrame();
            if (m_panel_thickness_control != null)
                m_panel_thickness_control.RefreshLastFrame();
            if (m_form_echoes_control != null)
                m_form_echoes_control.RefreshLastFrame();
            if (m_form_encoders_control != null)
                m_form_encoders_control.RefreshLastFrame();
            if (m_form_machine_position_control != null)
                m_form_machine_position_control.RefreshLastFrame();
            if (m_form_iir_filters_control != null)
                m_form_iir_filters_control.RefreshLastFrame();
            if (m_form_thickness_control != null)
                m_form_thickness_control.RefreshLastFrame();
        }
        /// <summary>
        /// Locks the reconstructer before blocking the wrapper, and ReleaseWriteFrames undoes these
        /// in reverse order. A null reconstructer skips locking but still blocks the wrapper, so
        /// callers may pass the result of a null-conditional access.
        /// </summary>
        public void BlockWriteFrames(mutReconstructerManager reconstructer)
        {
            if (reconstructer != null)
                reconstructer.Lock();
            m_wrapper.BlockWriteFrames();
        }
        /// <summary>
        /// Releases the wrapper first and unlocks the reconstructer last, the mirror of
        /// BlockWriteFrames, so pairs nest cleanly when several reconstructers are locked.
        /// </summary>
        public void ReleaseWriteFrames(mutReconstructerManager reconstructer)
        {
            m_wrapper.ReleaseWriteFrames();
            if (reconstructer != null)
                reconstructer.Unlock();
        }
        /// <summary>
        /// Overload that blocks only the wrapper, without touching any reconstructer lock.
        /// </summary>
        public void BlockWriteFrames()
        {
            m_wrapper.BlockWriteFrames();
        }
        public void ReleaseWriteFrames()
        {
            m_wrapper.ReleaseWriteFrames();
        }
        /// <summary>
        /// Programs the board first, then copies the encoder's trigger grid to the machine axes
        /// linked to it. If the grid plan's scan axis is one of them, the scan resolution and count
        /// are recomputed.
        /// </summary>
        public void ProgramEncoderTriggerGrid(ivF1EncoderInBoard encoder)
        {
            this.ProgramEncoder(encoder);
            // The value -1 means no matching axis was found, which leaves the planning untouched.
            int axes = -1;
            mutMachineAxis machine_axis = null;
            foreach (mutMachineAxis axis in m_acquisition_manager.Planning.Machine.Axes)
            {
                // Axes refer to encoders by position in m_encoders, so the index is looked up
                // there. An encoder not in the list gives -1.
                int index = m_encoders.IndexOf((ivF1EncoderInBoard)encoder);
                if (axis.Encoder == index)
                {
                    // Every matching axis gets the new trigger grid. If several match, the last
                    // one decides axes and machine_axis.
                    axis.TriggerGrid = encoder.Encoder.TriggerGrid;
                    axes = (int)axis.ReferenceAxis;
                    machine_axis = axis;
                }
            }
            if (m_acquisition_manager.Planning.InspectionPlanning.Grid == true && axes != -1)
            {
                mutInspectionPlanningGrid plan = m_acquisition_manager.Planning.InspectionPlanning as mutInspectionPlanningGrid;
                mutMachineAxisIdentifier idx_old = plan.IndexRefAxis;
                mutMachineAxisIdentifier scan_old = plan.ScanRefAxis;
                // Only the scan reference axis triggers a recomputation. The index axis values are
                // left as they are.
                if ((int)scan_old == axes)
                {
                    plan.ScanRes = machine_axis.TriggerGrid * machine_axis.PulsesToUnits;
                    // For example, TriggerGrid 4 with PulsesToUnits 0.25 gives ScanRes 1, and
                    // ScanMin 0 with ScanMax 100 gives 101 points. The uint cast truncates: a span
                    // of 10 with ScanRes 3 gives 3 + 1 = 4 points.
                    plan.ScanNumber = (uint)((plan.ScanMax - plan.ScanMin) / plan.ScanRes) + 1;
                    // Listeners are told about the planning change only when the scan values were
                    // actually rewritten.
                    m_acquisition_manager.Planning.OnInspectionPlanningChanged();
                }
            }
        }
        public void ProgramEncoder(ivF1EncoderInBoard encoder) 
        {
            // Only the two board types that hold encoders are handled. For any other board type
            // nothing is programmed and no change event is raised.
            switch (encoder.Board.ModuleType)
            {
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FMI12:
                    {
                        ivFMI12 mi = (ivFMI12)encoder.Board;
                        mi.Program((ivF1Encoder)encoder.Encoder);
                        // The event carries no channel, because an encoder change is not tied to
                        // one physical channel.
                        OnActivePhysicalChannelPropertiesChanged(null, ivPhysicalChannel.Changes.Encoders);
                    }
                    break;
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FSC:
                    {
                        ivFSC scan = (ivFSC)encoder.Board;
                        scan.Program((ivF1Encoder)encoder.Encoder);
                        OnActivePhysicalChannelPropertiesChanged(null, ivPhysicalChannel.Changes.Encoders);
                    }
                    break;
            }
        }


        /// <summary>
        /// sw_gate_programming chooses between the software gates of the FW channel and the
        /// hardware gates programmed through the AT channel. Each path first returns silently if
        /// its channel is missing, and otherwise brackets its changes with a block/release pair on
        /// frame writing.
        /// </summary>
        public override void ProgramGate(ivPhysicalChannel channel, int gate_programming, bool sw_gate_programming, int shot_id)
        {
            ivF1PhysicalChannel pChannel = (ivF1PhysicalChannel)channel;
            ivF1FocalLaw fl = channel.Scan.Shots[shot_id].FocalLawRX as ivF1FocalLaw;
            if (sw_gate_programming)
            {
                if (fl.ChannelFW == null)
                {
                    return;
                }
                // Frame writing is blocked while gates change, so reconstruction does not see a
                // half-updated gate.
                BlockWriteFrames(((mutProject)fl.ProjectFW).ReconstructerManager);
                if (m_acquisition_manager.ApplyToAllShots)
                {
                    // The gate of the shot being edited is the source that is copied to the same
                    // gate index of the other shots.
                    mutSWGate mutsw_gate = ((mutChannel)((ivF1FocalLaw)fl).ChannelFW).GatesSW(gate_programming);

                    foreach (mutShot shot in channel.Scan.Shots)
                    {
                        ivF1FocalLaw fl_shot = shot.FocalLawRX as ivF1FocalLaw;
                        // The edited shot is skipped, and shots without an FW channel are left as
                        // they are.
                        if (fl != fl_shot)
                        {
                            ivF1Channel ivf1_ch = fl_shot.ChannelFW;
                            if (ivf1_ch != null)
                            {
                                mutSWGate s_gate = ((mutChannel)((ivF1FocalLaw)fl_shot).ChannelFW).GatesSW(gate_programming);
                                s_gate.Start = mutsw_gate.Start;
                                s_gate.End = mutsw_gate.End;
                                // The echo count is set to 1 on each copied gate rather than taken
                                // from the source gate.
                                s_gate.EchoesNumber = 1;
                                s_gate.UpperThreshold = mutsw_gate.UpperThreshold;
                                s_gate.LowerThreshold = mutsw_gate.LowerThreshold;
                                s_gate.MSE = mutsw_gate.MSE;
                                s_gate.DetectionType = mutsw_gate.DetectionType;
                                s_gate.SynchronizationType = mutsw_gate.SynchronizationType;
                                s_gate.EchoLossOfSyncStartOfGate = mutsw_gate.EchoLossOfSyncStartOfGate;
                                s_gate.EchoLossOfSyncEndOfGate = mutsw_gate.EchoLossOfSyncEndOfGate;
                                s_gate.IndexGateStartSynchronization = mutsw_gate.IndexGateStartSynchronization;
                                s_gate.IndexGateEndSynchronization = mutsw_gate.IndexGateEndSynchronization;
                            }
                        }
                    }
                }
                ((mutProject)fl.ProjectFW).ReconstructerManager.SetMetaChannel(((mutProject)fl.ProjectFW).MetaChannel);
                // Listeners are notified while writing is still blocked, before the release.
                OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.Gates, shot_id);
                ReleaseWriteFrames(((mutProject)fl.ProjectFW).ReconstructerManager);
            }
            else
            {
                // Hardware gate programming needs the AT channel. Without it the method returns
                // before any block call, so nothing is left locked.
                if (fl.ChannelAT == null)
                {
                    return;
                }
                // AT is locked before FW, and the release at the end runs FW first, then AT. When
                // ProjectFW is null, the second call only blocks the wrapper, matched by the
                // second release.
                BlockWriteFrames(((mutProject)fl.ProjectAT).ReconstructerManager);
                BlockWriteFrames(((mutProject)fl.ProjectFW)?.ReconstructerManager);
                //We are modifying the gates in the active shot
                switch (pChannel.SettingRX.ModuleType)
                {
                    // Dispatch follows the module type of the receive setting. A type with no case
                    // changes no board gates, but the shared gate-field update below still runs.
                    case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                        {
                            ProgramSettingFPR8Gate(gate_programming, pChannel);
                        }
                        break;
                    case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                        {
                            ProgramSettingFPR8AGate(gate_programming, pChannel);
                        }
                        break;
                    case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                        {
                            ProgramSettingFTT2Gate(gate_programming, pChannel);
                        }
                        break;
                    case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                        {
                            ProgramSettingFPRHF1Gate(gate_programming, pChannel);
                        }
                        break;
                    case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                        {
                            //We are modifying the gates in the step
                            ProgramFocalLawFPA128MGate(gate_programming, pChannel, shot_id);
                            // For this board type the gates are programmed per shot, so with
                            // ApplyToAllShots the other shots that have an AT channel refresh
                            // their gate fields as well.
                            if (m_acquisition_manager.ApplyToAllShots)
                            {
                                foreach (mutShot shot in channel.Scan.Shots)
                                {
                                    ivF1FocalLaw fl_shot = shot.FocalLawRX as ivF1FocalLaw;
                                    if (fl != fl_shot && fl_shot.ChannelAT != null)
                                        fl_shot.ChannelAT.UpdateGatesField(true);
                                }
                            }
                        }
                        break;
                }
                // The active shot's gate fields are refreshed for every module type once board
                // programming is done.
                fl.ChannelAT.UpdateGatesField(true);

                ((mutProject)fl.ProjectAT).ReconstructerManager.SetMetaChannel(((mutProject)fl.ProjectAT).MetaChannel);
                ((mutProject)fl.ProjectFW)?.ReconstructerManager.SetMetaChannel(((mutProject)fl.ProjectFW).MetaChannel);

                // Runs after the gates and meta channels are updated and before listeners are
                // notified. On the next line, when ProjectFW is null the null-conditional call
                // skips SetMetaChannel along with its argument.
                AutoAdjustTimeSlotsDuration(true);
                OnActivePhysicalChannelPropertiesChanged(channel, ivPhysicalChannel.Changes.Gates, shot_id);

                // Released in the reverse order of the blocking calls above.
                ReleaseWriteFrames(((mutProject)fl.ProjectFW)?.ReconstructerManager);
                ReleaseWriteFrames(((mutProject)fl.ProjectAT).ReconstructerManager);
            }
        }
        /// <summary>
        /// Returns early when the shot's FW channel is missing, even though the settings go to the
        /// receive board. Only the per-shot board type receives shot_id.
        /// </summary>
        public override void ProgramASCAN(ivPhysicalChannel channel, int shot_id)
        {
            ivF1PhysicalChannel pChannel = (ivF1PhysicalChannel)channel;
            ivF1FocalLaw fl = channel.Scan.Shots[shot_id].FocalLawRX as ivF1FocalLaw;
            if (fl.ChannelFW == null)
            {
                return;
            }
            // A module type with no case skips board programming but can still reach the
            // apply-to-all step below.
            switch (pChannel.SettingRX.ModuleType)
            {
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                    {
                        ProgramASCANSettingFPR8(pChannel);
                    }
                    break;
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                    {
                        ProgramASCANSettingFPR8A(pChannel);
                    }
                    break;
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                    {
                        ProgramASCANSettingFTT2(pChannel);
                    }
                    break;
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                    {
                        ProgramASCANSettingFPRHF1(pChannel);
                    }
                    break;
                case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                    {
                        ProgramASCANSettingFPA128M(pChannel, shot_id);
                    }
                    break;
            }

            // Spreads the channel's A-scan settings to the other channels only when the manager's
            // apply-to-all-channels flag is set.
            if (m_acquisition_manager.ApplyToAllChannels)
            {
                ProgramASCANApplyToAll(pChannel);
            }
        }
        /// <summary>
        /// SolveDependencies of each of the owner channel
        /// </summary>
        public override void SolveIdentifiers()
        {
            // Only channels and projects belonging to this acquisition system, matched by ID, are
            // touched. OnPhysicalChannelsCreated fires at the end even if nothing matched.
            ivF1Configuration config = (ivF1Configuration)m_configuration;
            foreach (ivF1PhysicalChannel pch in m_physical_channels)
            {
                // Channels owned by other acquisition systems in the shared list are left
                // unchanged.
                if (pch.ACQSysId == ID)
                {
                    pch.SolveProjectsIdentifiers(m_acquisition_manager.AcquisitionProjects);
                    //Searching for the owner of the identifiers
                    if (pch.RXId < config.ElectronicConfiguration.Settings.Count)
                        pch.SettingRX = config.ElectronicConfiguration.Settings[(int)pch.RXId];
                    // An index outside the Settings list leaves the previous setting in place. For
                    // example, RXId 5 with four settings keeps SettingRX as it was.
                    // SolveSettingIdentifier is then called either way.
                    if (pch.TXId < config.ElectronicConfiguration.Settings.Count)
                        pch.SettingTX = config.ElectronicConfiguration.Settings[(int)pch.TXId];
                    SolveSettingIdentifier(pch.RXId,pch.SettingRX,config.ElectronicConfiguration.Settings);
                    SolveSettingIdentifier(pch.TXId,pch.SettingTX,config.ElectronicConfiguration.Settings);
                    pch.SolveFocalLawsIdentifiers();
                }
            }
            foreach (mutAppProject project in m_acquisition_manager.AcquisitionProjects)
            {
                if (project.MetaChannel is ivACQMetaChannel)
                {
                    // Only meta channels created for this acquisition system are processed; other
                    // projects are skipped.
                    if (((ivACQMetaChannel)(project.MetaChannel)).AcqID == this.ID)
                    {
                        for (int ncm = 0; ncm < project.MetaChannel.ChannelsCount(); ncm++)
                        {
                            if (project.MetaChannel.Channels(ncm) is ivF1Channel)
                            {
                                ivF1Channel f1ch = (ivF1Channel)project.MetaChannel.Channels(ncm);
                                if (f1ch.SettingRXId < config.ElectronicConfiguration.Settings.Count)
                                    f1ch.SettingRX = config.ElectronicConfiguration.Settings[(int)f1ch.SettingRXId];
                                if (f1ch.SettingTXId < config.ElectronicConfiguration.Settings.Count)
                                    f1ch.SettingTX = config.ElectronicConfiguration.Settings[(int)f1ch.SettingTXId];
                                // The lists are cleared before refilling, so calling this again
                                // does not duplicate entries. Each channel gets every encoder in
                                // m_encoders, with no per-channel filtering.
                                f1ch.ClearEncoders();
                                foreach (ivF1EncoderInBoard enc in m_encoders)
                                    f1ch.AddEncoder(enc);
                                // The virtual encoder count is 6 when m_wpc_provider is set and 0
                                // otherwise.
                                if (m_wpc_provider != null)
                                    f1ch.VirtualEncoders = 6;
                                else
                                    f1ch.VirtualEncoders = 0;
                                // Digital inputs are rebuilt the same way from m_digital_inputs,
                                // after the encoders.
                                f1ch.ClearDigitalInputs();
                                foreach (ivF1DigitalInputInBoard input in m_digital_inputs)
                                    f1ch.AddDigitalInput(input);
                                // Runs last, so the channel's properties are computed from the
                                // settings, encoders and inputs assigned just above.
                                f1ch.UpatePropertiesFromSettings(m_factory_object, m_acquisition_manager.CalibrationMode, false);
                            }
                        }
                    }
                }
            }
            // Raised once per call, after both loops, so handlers see every resolved channel.
            OnPhysicalChannelsCreated();
        }
    }
}
