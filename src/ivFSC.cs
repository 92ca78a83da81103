/*
 * Mirrors one FSC control unit's native WivFSC wrapper as managed objects: lists of settings, time
 * slots, digital inputs and outputs, and encoders, plus trigger, sync, machine-frame and
 * encoder-simulation objects, all built from the wrapper by CreateConfiguration. The add, remove
 * and clear methods change the managed list and the wrapper together, so both must go through this
 * class to stay in step. The Program overloads clamp parameters into range, call the matching
 * wrapper method and log failures; the bulk ones switch the trigger off first with DisablePrf and
 * back on with EnablePrf. XML serialization writes the whole unit, and deserialization rebuilds
 * time slots and settings, finds each setting's module by a recursive search of the module tree,
 * links settings to slots and drops slots left empty.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ivKernel;

namespace ivF1
{
    /// <summary>
    /// An FSC module whose state lives mostly in the WivFSC wrapper held in m_wrapper; nearly every
    /// member casts m_wrapper to WivFSC, so assigning any other wrapper type makes those members
    /// throw InvalidCastException.
    /// </summary>
    public class ivFSC : ivF1Module, IDisposable
    {
        #region Members
      /// <summary>
      /// One managed setting per wrapper setting that has an F1 module; CreateConfiguration skips
      /// settings without one, and AssignMembers rebuilds this list from XML.
      /// </summary>
      protected ivElectronicList<ivSetting> m_settings;
      /// <summary>
      /// Time slots in list order; AddTimeSlot makes each slot's ID its position here, and
      /// AssignMembers later relies on that to map a setting's TimeSlotId back to a slot.
      /// </summary>
      protected ivElectronicList<ivTimeSlotF1> m_time_slots;
      /// <summary>
      /// Digital inputs in wrapper order; a list position is the id passed to the wrapper by
      /// Program(ivF1DigitalInput).
      /// </summary>
      protected ivElectronicList<ivF1DigitalInput> m_digital_inputs;
      /// <summary>
      /// Digital outputs in wrapper order; the list position is the id used by
      /// Program(ivF1DigitalOutput).
      /// </summary>
      protected ivElectronicList<ivF1DigitalOutput> m_digital_outputs;
      /// <summary>
      /// Encoders in wrapper order; the list position is the id used by Program(ivF1Encoder).
      /// </summary>
      protected ivElectronicList<ivF1Encoder> m_encoders;
      /// <summary>
      /// These single objects are each built by CreateConfiguration over the matching part of the
      /// wrapper.
      /// </summary>
      protected ivF1EncoderSimulation m_encoder_simulation;
      protected ivFSCTrigger m_trigger;
      protected ivFSCSyncOut m_sync_out;
      protected ivFSCSyncIn m_sync_in;
      protected ivMachineFrameFSC m_machine_frame;
      #endregion

      /// <summary>
      /// Element name written by Serialize and SerializeSettingsUp and looked up by VerifyNode on
      /// the way back in.
      /// </summary>
      protected override String NodeName
      {
          get { return "FSC"; }
      }

      /// <summary>
      /// Builds a new, empty list on every read, so no module types are offered here.
      /// </summary>
      protected override System.Collections.Generic.List<WivF1.WF1_MODULE_TYPE> AllowedTxModules
      {
          get
          {
              System.Collections.Generic.List<WivF1.WF1_MODULE_TYPE> mts = new System.Collections.Generic.List<WivF1.WF1_MODULE_TYPE>();
              return mts;
          }
      }

        #region Constructors and destructors

        /// <summary>
        /// Builds a fresh WivFSC on the driver's wrapper, then mirrors it into the managed lists.
        /// </summary>
        public ivFSC(ivF1Driver driver)
            : base(driver)
        {
            mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_INFO, "Creating an ivFSC from a ivDriver", mutKernel.mutLog.CategoryTypes.I_HARDWARE);

            // m_wrapper has to be set before CreateConfiguration, which casts it to WivFSC and
            // reads every list from it.
            m_wrapper = new WivF1.WivFSC(driver.Wrapper);
            CreateConfiguration();
        }

        /// <summary>
        /// This body only logs; the wrapper goes to the base constructor and nothing here assigns
        /// m_wrapper or calls CreateConfiguration.
        /// </summary>
        public ivFSC(WivF1.WivFSC wrapper) : base(wrapper)
        {
            mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_INFO, "Creating an ivFSC from a WiFSC Wrapper", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
        }

        /// <summary>
        /// Builds a new WivFSC from the other FSC's wrapper and rebuilds its own lists from it, so
        /// the two FSCs never share list objects.
        /// </summary>
        public ivFSC(ivFSC right) : base(right)
        {
            mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_INFO, "Creating an ivFSC from another ivFSC", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
            m_wrapper = new WivF1.WivFSC(((WivF1.WivFSC)right.Wrapper));
            CreateConfiguration();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The setter only replaces the managed object and leaves the wrapper untouched; the same
        /// holds for the list and sub-object setters below.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ivF1EncoderSimulation EncoderSimulation
        {
            get { return m_encoder_simulation; }
            set { m_encoder_simulation = value; }
        }

        /// <summary>
        /// List of all the settings associated to this fsc. Each of this settings is a method to control one or several f1 pa modules
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Editor(typeof(ivSettingsTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ivElectronicList<ivSetting> Settings
        {
            get { return m_settings; }
            set { m_settings = value; }
        }

        /// <summary>
        /// List of all timeslots that belongs to this fsc. Each time slot is in charge of excute and close certain settings
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Editor(typeof(ivTimeSlotsTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ivElectronicList<ivTimeSlotF1> TimeSlots
        {
            get { return m_time_slots; }
            set { m_time_slots = value; }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ivElectronicList<ivF1Encoder> Encoders
        {
            get { return m_encoders; }
            set { m_encoders = value; }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ivElectronicList<ivF1DigitalInput> DigitalInputs
        {
            get { return m_digital_inputs; }
            set { m_digital_inputs = value; }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ivElectronicList<ivF1DigitalOutput> DigitalOutputs
        {
            get { return m_digital_outputs; }
            set { m_digital_outputs = value; }
        }

        /// <summary>
        /// Switching to a different wrapper first clears settings and time slots; the clearing runs
        /// while m_wrapper still holds the old wrapper, so the old one is emptied and the new one
        /// is left as it is. The managed lists are not rebuilt for the new wrapper here.
        /// </summary>
        [Browsable(false)]
        public override WivF1.WivF1Module Wrapper
        {
            set
            {
                if (m_wrapper != value)
                {
                    ClearSettings();
                    ClearTimeSlots();
                }
                // Assigned last, so that the two Clear calls above act on the previous wrapper.
                base.Wrapper = value;
            }
        }

        /// <summary>
        /// Maximum number of time slots for the FSC module
        /// </summary>
        public short MaxTimeSlots
        {
            // Straight pass-through to the wrapper; nothing is cached here.
            get { return ((WivF1.WivFSC)m_wrapper).MaxTimeSlots; }
            set { ((WivF1.WivFSC)m_wrapper).MaxTimeSlots = value; }
        }

        /// <summary>
        /// Reads by list position, the same position the Program overloads turn into wrapper ids.
        /// </summary>
        public ivF1DigitalInput GetDigitalInput(int index) { return (m_digital_inputs[index]); }
        public ivF1Encoder GetEncoder(int index) { return (m_encoders[index]); }

        [Category("FSC")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Browsable(true)]
        [DisplayName("Trigger")]
        public ivFSCTrigger Trigger
        {
            get { return m_trigger; }
            set { m_trigger = value; }
        }

        [Browsable(true)]
        [DisplayName("Output syncronism")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Category("FSC")]
        public ivFSCSyncOut SyncOut
        {
            get { return m_sync_out; }
            set { m_sync_out = value; }
        }

        [Category("FSC")]
        [Browsable(true)]
        [DisplayName("Input syncronism")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ivFSCSyncIn SyncIn
        {
            get { return m_sync_in; }
            set { m_sync_in = value; }
        }

        [DisplayName("Machine frame definition")]
        [Category("FSC")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Browsable(true)]
        public ivMachineFrameFSC MachineFrame
        {
            get { return m_machine_frame; }
            set { m_machine_frame = value; }
        }

        [Category("FSC")]
        [DisplayName("Auto Adjust Time Slots Free Time")]
        [Browsable(true)]
        public bool AutoAdjustTimeSlotsFreeTime
        {
            // Pass-through; whether the wrapper honours this is up to the wrapper.
            get { return ((WivF1.WivFSC)m_wrapper).AutoAdjustTimeSlotsFreeTime; }
            set { ((WivF1.WivFSC)m_wrapper).AutoAdjustTimeSlotsFreeTime = value; }
        }
        #endregion

        #region Methods
        #region Reconfigurables

        public ivTimeSlotF1 GetTimeSlot(int index) { return (m_time_slots[index]); }

        /// <summary>
        /// Attaches a new slot. The back-reference is set first, then the slot is appended, then
        /// its ID becomes Count − 1, which is its position. For example, with three slots already
        /// present, the new one gets ID 3. Only then is its wrapper handed to the native FSC.
        /// AssociateSetting sends ts.ID to the wrapper, so a slot must be added here before it is
        /// associated.
        /// </summary>
        public void AddTimeSlot(ivTimeSlotF1 ts)
        {
            ts.FSC = this;
            m_time_slots.Add(ts);

            ts.ID = (uint)((m_time_slots.Count) - 1);

            ((WivF1.WivFSC)m_wrapper).AddTimeSlot(ts.Wrapper);
        }
        /// <summary>
        /// Removes the same position from the managed list and the wrapper. The remaining slots
        /// keep their old IDs: after removing position 1 of four slots, the slot now at position 1
        /// still carries ID 2.
        /// </summary>
        public void RemoveTimeSlot(int index)
        {
            m_time_slots.RemoveAt(index);
            ((WivF1.WivFSC)m_wrapper).RemoveTimeSlot((uint)index);
        }
        /// <summary>
        /// Empties both the managed list and the wrapper's time slots.
        /// </summary>
        public void ClearTimeSlots()
        {
            m_time_slots.Clear();
            ((WivF1.WivFSC)m_wrapper).ClearTimeSlots();
        }

        public ivSetting GetSetting(int index) { return (m_settings[index]); }
        /// <summary>
        /// Appends to both sides. Unlike AddTimeSlot, no id is assigned here.
        /// </summary>
        public void AddSetting(ivSetting set)
        {
            m_settings.Add(set);
            ((WivF1.WivFSC)m_wrapper).AddSetting(set.Wrapper);
        }
        /// <summary>
        /// Removes the same position from both sides, so it assumes the managed list and the
        /// wrapper list hold settings in the same order.
        /// </summary>
        public void RemoveSetting(int index)
        {
            m_settings.RemoveAt(index);
            ((WivF1.WivFSC)m_wrapper).RemoveSetting((uint)index);
        }
        /// <summary>
        /// Removes by reference on the managed side and by the setting's own wrapper on the native
        /// side, so it does not depend on positions.
        /// </summary>
        public void RemoveSetting(ivSetting setting)
        {   
            m_settings.Remove(setting);
            ((WivF1.WivFSC)m_wrapper).RemoveSetting(setting.Wrapper);
        }
        /// <summary>
        /// ClearSettings and ClearTimeSlots each clear both sides already; the wrapper's combined
        /// clear then runs as well, and only its result is returned.
        /// </summary>
        public bool ClearSettingsAndTimeSlots()
        {
            ClearSettings();
            ClearTimeSlots();
            return ((WivF1.WivFSC)m_wrapper).ClearSettingsAndTimeSlots();
        }
        /// <summary>
        /// Clears only the wrapper; the managed settings and time slot lists are kept as they are.
        /// </summary>
        public bool ResetSettingsAndTimeSlots()
        {
            return ((WivF1.WivFSC)m_wrapper).ClearSettingsAndTimeSlots();
        }
        public void ClearSettings()
        {
            m_settings.Clear();
            ((WivF1.WivFSC)m_wrapper).ClearSettings();
        }
        /// <summary>
        /// Pass-through to the wrapper; the managed lists are not touched.
        /// </summary>
        public void ClearFocalLaws()
        {
            ((WivF1.WivFSC)m_wrapper).ClearFocalLaws();
        }

        /// <summary>
        /// Number of FPR8 modules attached to this FSC
        /// </summary>
        public UInt32 FPR8ModulesNumber
        {
            // Module counts are read from the wrapper. GetNumPhysicalInputs uses them, and
            // AssignMembers uses the FPA128M count to pick which modules to clear.
            get { return ((WivF1.WivFSC)m_wrapper).FPR8ModulesNumber; }
            set { ((WivF1.WivFSC)m_wrapper).FPR8ModulesNumber = value; }
        }
        /// <summary>
        /// Number of FTT2 modules attached to this FSC
        /// </summary>
        public UInt32 FTT2ModulesNumber
        {
            get { return ((WivF1.WivFSC)m_wrapper).FTT2ModulesNumber; }
            set { ((WivF1.WivFSC)m_wrapper).FTT2ModulesNumber = value; }
        }
        /// <summary>
        /// Number of FPR8A modules attached to this FSC
        /// </summary>
        public UInt32 FPR8AModulesNumber
        {
            get { return ((WivF1.WivFSC)m_wrapper).FPR8AModulesNumber; }
            set { ((WivF1.WivFSC)m_wrapper).FPR8AModulesNumber = value; }
        }
        public UInt32 FPRHF1ModulesNumber
        {
            get { return ((WivF1.WivFSC)m_wrapper).FPRHF1ModulesNumber; }
            set { ((WivF1.WivFSC)m_wrapper).FPRHF1ModulesNumber = value; }
        }
        public UInt32 FPA128MModulesNumber
        {
            get { return ((WivF1.WivFSC)m_wrapper).FPA128MModulesNumber; }
            set { ((WivF1.WivFSC)m_wrapper).FPA128MModulesNumber = value; }
        }
        public UInt32 FMI12ModulesNumber
        {
            get { return ((WivF1.WivFSC)m_wrapper).FMI12ModulesNumber; }
            set { ((WivF1.WivFSC)m_wrapper).FMI12ModulesNumber = value; }
        }
        public UInt32 FDH4ModulesNumber
        {
            get { return ((WivF1.WivFSC)m_wrapper).FDH4ModulesNumber; }
            set { ((WivF1.WivFSC)m_wrapper).FDH4ModulesNumber = value; }
        }

        /// <summary>
        /// Get the number of digital inputs associated to this fsc
        /// </summary>
        /// <returns></returns>
        public int GetNumDigitalInputs() { return (m_digital_inputs.Count); }
        /// <summary>
        /// Get the number of digital outputs associated to this fsc
        /// </summary>
        /// <returns></returns>
        public int GetNumDigitalOuputs() { return (m_digital_outputs.Count); }
        /// <summary>
        /// Gets the number of encoders associated to this fsc
        /// </summary>
        /// <returns></returns>
        public int GetNumEncoders() { return (m_encoders.Count); }
        #endregion
        #region CreateConfiguration
        /// <summary>
        /// Rebuilds the whole managed mirror from the wrapper. Each call creates new lists, so
        /// managed objects from an earlier call are dropped. The fixed sub-objects are built first,
        /// then one loop per wrapper list, each walking wrapper indexes from 0 and appending in
        /// that order so that list positions match wrapper indexes.
        /// </summary>
        protected override void CreateConfiguration()
        {
            base.CreateConfiguration();
            m_settings = new ivElectronicList<ivSetting>();
            m_time_slots = new ivElectronicList<ivTimeSlotF1>();
            m_digital_inputs = new ivElectronicList<ivF1DigitalInput>();
            m_digital_outputs = new ivElectronicList<ivF1DigitalOutput>();
            m_encoders = new ivElectronicList<ivF1Encoder>();
            
            // Cast once and reused for every wrapper read below.
            WivF1.WivFSC wrapper = ((WivF1.WivFSC)m_wrapper);

            m_encoder_simulation = new ivF1EncoderSimulation(wrapper.EncoderSimulation);
            m_trigger = new ivFSCTrigger(wrapper.Trigger);
            m_sync_out = new ivFSCSyncOut(wrapper.SyncOut);
            m_sync_in = new ivFSCSyncIn(wrapper.SyncIn);
            //////////////////////////////////////MACHINE FRAME///////////////////////////////
            m_machine_frame = new ivMachineFrameFSC(wrapper.MachineFrame);
                       


            // GetNumSettings is read again on each pass; the loop only reads from the wrapper.
            for (UInt32 i = 0; i < wrapper.GetNumSettings(); i++)
            {
              
                // This first fetch is used only for the null check and the type switch; each case
                // fetches the same index again and downcasts it.
                WivF1.WivSetting wrap_sett = wrapper.GetSettingIndex(i);

                //If the setting has no f1module associated, we don't need backup
                if (wrap_sett.F1Module == null)
                    continue;

                // Five module types are handled, and each case builds the matching managed
                // setting. A setting of any other type, such as FMI12 or FDH4, is not added to
                // m_settings. A downcast throws InvalidCastException if the wrapper object does
                // not match its ModuleType.
                switch (wrap_sett.ModuleType)
                {
                    case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                        {
                            WivF1.WivSettingFPR8 wrap_sett_pr8 = (WivF1.WivSettingFPR8)wrapper.GetSettingIndex(i);
                            ivSettingFPR8 sett_pr8 = new ivSettingFPR8(wrap_sett_pr8);

                            m_settings.Add(sett_pr8);
                            break;
                        }
                    case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                        {
                            WivF1.WivSettingFPR8A wrap_sett_pr8A = (WivF1.WivSettingFPR8A)wrapper.GetSettingIndex(i);
                            ivSettingFPR8A sett_pr8 = new ivSettingFPR8A(wrap_sett_pr8A);

                            m_settings.Add(sett_pr8);
                            break;
                        }
                    case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                        {
                            WivF1.WivSettingFTT2 wrap_sett_ft2 = (WivF1.WivSettingFTT2)wrapper.GetSettingIndex(i);
                            ivSettingFTT2 sett_ft2 = new ivSettingFTT2(wrap_sett_ft2);

                            m_settings.Add(sett_ft2);
                            break;
                        }
                    case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                        {
                            WivF1.WivSettingFPRHF1 wrap_sett_pr8 = (WivF1.WivSettingFPRHF1)wrapper.GetSettingIndex(i);
                            ivSettingFPRHF1 sett_pr8 = new ivSettingFPRHF1(wrap_sett_pr8);

                            m_settings.Add(sett_pr8);
                            break;
                        }
                    case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                        {
                            WivF1.WivSettingFPA128M wrap_sett_fpa = (WivF1.WivSettingFPA128M)wrapper.GetSettingIndex(i);
                            ivSettingFPA128M sett_fpa = new ivSettingFPA128M(wrap_sett_fpa);

                            m_settings.Add(sett_fpa);
                            break;                            
                        }
                }

            }

            // Each slot gets its back-reference to this FSC; unlike AddTimeSlot, no ID is assigned
            // here.
            for (UInt32 i = 0; i < wrapper.GetNumTimeSlots(); i++)
            {
                ivTimeSlotF1 ts = new ivTimeSlotF1(wrapper.GetTimeSlot(i));
                ts.FSC = this;
                m_time_slots.Add(ts);
            }

            // Channels are appended in wrapper order, so list position equals the wrapper index
            // later passed to ProgramDigitalInput and the other id-based calls.
            for (UInt32 i = 0; i < wrapper.GetNumDigitalInputs(); i++)
            {
                ivF1DigitalInput ch = new ivF1DigitalInput(wrapper.GetDigitalInput(i));
                m_digital_inputs.Add(ch);
            }

            for (UInt32 i = 0; i < wrapper.GetNumDigitalOuputs(); i++)
            {
                ivF1DigitalOutput ch = new ivF1DigitalOutput(wrapper.GetDigitalOutput(i));
                m_digital_outputs.Add(ch);
            }

            for (UInt32 i = 0; i < wrapper.GetNumEncoders(); i++)
            {
                ivF1Encoder ch = new ivF1Encoder(wrapper.GetEncoder(i));
                m_encoders.Add(ch);
            }
        }
        #endregion

        /// <summary>
        /// Number of settings associated to this FSC
        /// </summary>
        public int GetNumSettings() { return (m_settings.Count); }
        #region Program
        /// <summary>
        /// Switches the trigger off, programs all settings, then switches it on again, which also
        /// resets the trigger counter in EnablePrf. The trigger is re-enabled however the
        /// programming went.
        /// </summary>
        public void ProgramSettings()
        {
            DisablePrf();
            mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_INFO, "ivFSC: Program settings", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
            ((WivF1.WivFSC)m_wrapper).ProgramSettings();
            EnablePrf();
        }

        /// <summary>
        /// Same trigger bracket as ProgramSettings, around the release of all settings.
        /// </summary>
        public void ReleaseSettings()
        {
            DisablePrf();
            mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_INFO, "ivFSC: Release settings", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
            ((WivF1.WivFSC)m_wrapper).ReleaseSettings();
            EnablePrf();
        }

        /// <summary>
        /// Releases a single setting inside the trigger bracket, without logging.
        /// </summary>
        public void ReleaseSetting(uint id)
        {
            DisablePrf();
            ((WivF1.WivFSC)m_wrapper).ReleaseSetting(id);
            EnablePrf();
        }

        /// <summary>
        /// A failed time slot programming is only logged; the trigger is still re-enabled and
        /// nothing is returned to the caller.
        /// </summary>
        public void ProgramTimeSlots()
        {
            DisablePrf();
            mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_INFO, "ivFSC: Program Time Slots", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
            if (!((WivF1.WivFSC)m_wrapper).ProgramTimeSlots())
            {
                mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_ERROR, "ivFSC: Error Programming Time Slots", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
            }
            EnablePrf();
        }

        /// <summary>
        /// Uses the slot's ID, which AddTimeSlot sets to the slot's position, and the setting's Id;
        /// the wrapper's result is returned unchanged.
        /// </summary>
        public bool AssociateSetting(ivTimeSlotF1 timeslot, ivSetting setting)
        {
            return ((WivF1.WivFSC)m_wrapper).AssociateSetting(timeslot.ID, setting.Id);
        }


        /// <summary>
        /// Mirror of AssociateSetting with the same ids.
        /// </summary>
        public bool DisassociateSetting(ivTimeSlotF1 timeslot, ivSetting setting)
        {
            return ((WivF1.WivFSC)m_wrapper).DisassociateSetting(timeslot.ID, setting.Id);
        }

        

        /// <summary>
        /// Same trigger bracket as the other release methods.
        /// </summary>
        public void ReleaseTimeSlots()
        {
            DisablePrf();

            mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_INFO, "ivFSC: Release Time Slots", mutKernel.mutLog.CategoryTypes.I_HARDWARE);

            ((WivF1.WivFSC)m_wrapper).ReleaseTimeSlots();
            EnablePrf();
        }
        /// <summary>
        /// The wrapper call takes no argument; the result is logged on failure and returned. Unlike
        /// the bulk calls, there is no trigger bracket here.
        /// </summary>
        public bool Program(ivTimer timer)
        {
            mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_INFO, "ivFSC: Program Timer", mutKernel.mutLog.CategoryTypes.I_HARDWARE);

            bool result = ((WivF1.WivFSC)m_wrapper).ProgramTimer();
            if (!result)
            {
                mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_ERROR, "ivFSC: Error Programming Timer", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
            }
            return result;
        }
        /// <summary>
        /// The overload is chosen by the argument's type; the wrapper call takes no argument, and
        /// the trigger state is not changed around it.
        /// </summary>
        public bool Program(ivFSCTrigger trigger)
        {
            mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_INFO, "ivFSC: Programm Trigger", mutKernel.mutLog.CategoryTypes.I_HARDWARE);

            bool res = ((WivF1.WivFSC)m_wrapper).ProgramTrigger();
            if (!res)
            {
                mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_ERROR, "ivFSC: Error Programming Trigger", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
            }
            return res;
        }
        /// <summary>
        /// Clamps TriggerGrid into 1..65536 and writes the value back into the encoder: 0 becomes 1
        /// and 70000 becomes 65536. The encoder's list position is then sent as the wrapper id.
        /// </summary>
        public bool Program(ivF1Encoder encoder)
        {
            mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_INFO, "ivFSC: Program Encoder", mutKernel.mutLog.CategoryTypes.I_HARDWARE);

            #region Verify Range of parameters
            if (encoder.TriggerGrid < 1)
            {
                encoder.TriggerGrid = 1;
            }
            if (encoder.TriggerGrid > 65536)
            {
                encoder.TriggerGrid = 65536;
            }
            #endregion

            // The position in m_encoders is the wrapper index, since CreateConfiguration filled
            // the list in wrapper order.
            uint id = (uint)m_encoders.IndexOf(encoder);

            
            bool res = ((WivF1.WivFSC)m_wrapper).ProgramEncoder(id);
            if (!res)
            {
                mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_ERROR, "ivFSC: Error Programming Encoder", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
            }
            return res;
        }

        /// <summary>
        /// Clamps the simulation parameters in place before the wrapper call. ScanPeriod is held to
        /// 1..256, so 300 becomes 256. The four limits are only capped at 65535 from above.
        /// </summary>
        public bool Program(ivF1EncoderSimulation encoder)
        {
            mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_INFO, "ivFSC: Program Encoder Simulation", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
            #region Verify Range of parameters
            if (encoder.ScanPeriod < 1)
            {
                encoder.ScanPeriod = 1;
            }
            if (encoder.ScanPeriod > 256)
            {
                encoder.ScanPeriod = 256;
            }

            if (encoder.ScanLowerLimit > 65535)
            {
                encoder.ScanLowerLimit = 65535;
            }

            if (encoder.ScanUpperLimit > 65535)
            {
                encoder.ScanUpperLimit = 65535;
            }
            
            if (encoder.IndexLowerLimit > 65535)
            {
                encoder.IndexLowerLimit = 65535;
            }

            if (encoder.IndexUpperLimit > 65535)
            {
                encoder.IndexUpperLimit = 65535;
            }
            #endregion

            bool res = ((WivF1.WivFSC)m_wrapper).ProgramEncoderSimulation();
            if (!res)
            {
                mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_ERROR, "ivFSC: Error Programming Encoder Simulation", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
            }
            return res;
        }
        

        /// <summary>
        /// No range checks here; the result is logged on failure and returned.
        /// </summary>
        public bool Program(ivMachineFrameFSC machine_frame)
        {            
            mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_INFO, "ivFSC: Program Machine Frame", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
            bool res = ((WivF1.WivFSC)m_wrapper).ProgramMachineFrame();

            if (!res)
            {
                mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_ERROR, "ivFSC: Error Programming Machine Frame", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
            }
            return res;
        }

        /// <summary>
        /// Same pattern as the machine frame: the wrapper call takes no id.
        /// </summary>
        public bool Program(ivFSCSyncIn sync)
        {
            mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_INFO, "ivFSC: Program Sync In", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
            bool res = ((WivF1.WivFSC)m_wrapper).ProgramSyncIn();
            if (!res)
            {
                mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_ERROR, "ivFSC: Error Programming Sync Inc", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
            }
            return res;
        }
        public bool Program(ivFSCSyncOut sync)
        {
            mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_INFO, "ivFSC: Program Sync Out", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
            bool res = ((WivF1.WivFSC)m_wrapper).ProgramSyncOut();
            if (!res)
            {
                mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_ERROR, "ivFSC: Error Programming Sync Out", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
            }
            return res;
        }
        /// <summary>
        /// The list position becomes the wrapper id, then the parameters are clamped in place.
        /// MinimumSignallingPeriod is held to 62..62500000, so 10 becomes 62. LogicalSignalId is
        /// capped at 4095 and Filter at 15.
        /// </summary>
        public bool Program(ivF1DigitalInput input)
        {
            mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_INFO, "ivFSC: Program Digital Input", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
            uint id = (uint)m_digital_inputs.IndexOf(input);
            
            #region Verify Range of parameters
            if (input.MinimumSignallingPeriod < 62)
            {
                input.MinimumSignallingPeriod = 62;
            }
            if (input.MinimumSignallingPeriod > 62500000)
            {
                input.MinimumSignallingPeriod = 62500000;
            }
            if (input.LogicalSignalId > 4095)
            {
                input.LogicalSignalId = 4095;
            }
            if (input.Filter > 15)
            {
                input.Filter = 15;
            }
            #endregion

            
            
            bool res = ((WivF1.WivFSC)m_wrapper).ProgramDigitalInput(id);
            if (!res)
            {
                mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_ERROR, "ivFSC: Error Programming Digital Input", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
            }
            return res;
        }
        /// <summary>
        /// Clamps the output in place. LogicalSignalId is capped at 4095, PulseDelay at 62500000,
        /// both encoder and reset source indexes at 3, and PulseWidth and MinimumTogglePeriod held
        /// to 62..62500000. For example, a PulseWidth of 0 becomes 62. Then the output's list
        /// position goes to the wrapper.
        /// </summary>
        public bool Program(ivF1DigitalOutput output)
        {
            mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_INFO, "ivFSC: Program Digital Output", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
            
            #region Verify Range of parameters
            if (output.LogicalSignalId > 4095)
            {
                output.LogicalSignalId = 4095;
            }
            if (output.PulseDelay > 62500000)
            {
                output.PulseDelay = 62500000;
            }
            if (output.PulseWidth < 62)
            {
                output.PulseWidth = 62;
            }
            if (output.PulseWidth > 62500000)
            {
                output.PulseWidth = 62500000;
            }
            if (output.PulseDelayEncoderIndex > 3)
            {
                output.PulseDelayEncoderIndex = 3;
            }

            if (output.PulseResetSourceIndex > 3)
            {
                output.PulseResetSourceIndex = 3;
            }
            if(output.MinimumTogglePeriod < 62)
            {
                output.MinimumTogglePeriod = 62;
            }
            if (output.MinimumTogglePeriod > 62500000)
            {
                output.MinimumTogglePeriod = 62500000;
            }
            #endregion

            uint id = (uint)m_digital_outputs.IndexOf(output);
            
            bool res = ((WivF1.WivFSC)m_wrapper).ProgramDigitalOutput(id);
            if (!res)
            {
                mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_ERROR, "ivFSC: Error Programming Digital Output", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
            }
            return res;
        }

        /// <summary>
        /// Uses m_leds, a list held by the base class, to turn the LED into its wrapper index.
        /// </summary>
        public bool Program(ivLed led)
        {
            mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_INFO, "ivFSC: Program Led", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
            uint id = (uint)m_leds.IndexOf(led);

            bool res = ((WivF1.WivFSC)m_wrapper).ProgramLed(id);
            if (!res)
            {
                mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_ERROR, "ivFSC: Error Programming Led", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
            }
            return res;
        }

        /// <summary>
        /// Sends the slot's current position in m_time_slots, not its ID; the two match until an
        /// earlier slot is removed.
        /// </summary>
        public bool Program(ivTimeSlotF1 time_slot)
        {
            mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_INFO, "ivFSC: Program Time Slot", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
            uint id = (uint)m_time_slots.IndexOf(time_slot);

            bool res = ((WivF1.WivFSC)m_wrapper).ProgramTimeSlot(id);
            if (!res)
            {
                mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_ERROR, "ivFSC: Error Programming Time Slot", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
            }
            return res;
        }

        #endregion
        
        #region Auxiliars

        /// <summary>
        /// Depth-first search of the module tree from module for an FPR8 with the given Id. A node
        /// is checked before its children, and the first match in that order is returned; null
        /// means none was found. The cast assumes any module reporting this type is an ivFPR8. The
        /// six searches that follow use the same shape for other module types.
        /// </summary>
        public ivFPR8 GetFPR8Module(ivF1Module module, uint id)
        {
            if ((module.ModuleType == WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8) && (module.Id == id))
                return (ivFPR8)module;
            else
                if (module.ModulesNumber > 0)
                    for (uint i = 0; i < module.ModulesNumber; i++)
                    {
                        ivFPR8 ret_module;
                        ret_module = GetFPR8Module(module.GetModule(i), id);
                        if (ret_module != null)
                            return ret_module;
                    }
            return null;
        }

        /// <summary>
        /// Same search as GetFPR8Module for FPR8A modules.
        /// </summary>
        public ivFPR8A GetFPR8AModule(ivF1Module module, uint id)
        {
            if ((module.ModuleType == WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A) && (module.Id == id))
                return (ivFPR8A)module;
            else
                if (module.ModulesNumber > 0)
                    for (uint i = 0; i < module.ModulesNumber; i++)
                    {
                        ivFPR8A ret_module;
                        ret_module = GetFPR8AModule(module.GetModule(i), id);
                        if (ret_module != null)
                            return ret_module;
                    }
            return null;
        }

        /// <summary>
        /// Same search for FTT2 modules.
        /// </summary>
        public ivFTT2 GetFTT2Module(ivF1Module module, uint id)
        {
            if ((module.ModuleType == WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2) && (module.Id == id))
                return (ivFTT2)module;
            else
                if (module.ModulesNumber > 0)
                    for (uint i = 0; i < module.ModulesNumber; i++)
                    {
                        ivFTT2 ret_module;
                        ret_module = GetFTT2Module(module.GetModule(i), id);
                        if (ret_module != null)
                            return ret_module;
                    }
            return null;
        }

        /// <summary>
        /// Same search for FPRHF1 modules.
        /// </summary>
        public ivFPRHF1 GetFPRHF1Module(ivF1Module module, uint id)
        {
            if ((module.ModuleType == WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1) && (module.Id == id))
                return (ivFPRHF1)module;
            else
                if (module.ModulesNumber > 0)
                    for (uint i = 0; i < module.ModulesNumber; i++)
                    {
                        ivFPRHF1 ret_module;
                        ret_module = GetFPRHF1Module(module.GetModule(i), id);
                        if (ret_module != null)
                            return ret_module;
                    }
            return null;
        }

        /// <summary>
        /// Same search for FPA128M modules; AssignMembers calls it both to clear focal laws and to
        /// attach FPA128M settings.
        /// </summary>
        public ivFPA128M GetFPA128MModule(ivF1Module module, uint id)
        {
            if ((module.ModuleType == WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M) && (module.Id == id))
                return (ivFPA128M)module;
            else
                if (module.ModulesNumber > 0)
                    for (uint i = 0; i < module.ModulesNumber; i++)
                    {
                        ivFPA128M ret_module;
                        ret_module = GetFPA128MModule(module.GetModule(i), id);
                        if (ret_module != null)
                            return ret_module;
                    }
            return null;
        }

        /// <summary>
        /// Same search for FMI12 modules; AssignMembers does not use it.
        /// </summary>
        public ivFMI12 GetFMI12Module(ivF1Module module, uint id)
        {
            if ((module.ModuleType == WivF1.WF1_MODULE_TYPE.WF1_MODULE_FMI12) && (module.Id == id))
                return (ivFMI12)module;
            else
                if (module.ModulesNumber > 0)
                    for (uint i = 0; i < module.ModulesNumber; i++)
                    {
                        ivFMI12 ret_module;
                        ret_module = GetFMI12Module(module.GetModule(i), id);
                        if (ret_module != null)
                            return ret_module;
                    }
            return null;
        }

        /// <summary>
        /// Same search for FDH4 modules.
        /// </summary>
        public ivFDH4 GetFDH4Module(ivF1Module module, uint id)
        {
          if ((module.ModuleType == WivF1.WF1_MODULE_TYPE.WF1_MODULE_FDH4) && (module.Id == id))
            return (ivFDH4)module;
          else
            if (module.ModulesNumber > 0)
              for (uint i = 0; i < module.ModulesNumber; i++)
              {
                ivFDH4 ret_module;
                ret_module = GetFDH4Module(module.GetModule(i), id);
                if (ret_module != null)
                  return ret_module;
              }
          return null;
        }

        /// <summary>
        /// Starts the search at this FSC, so the FSC itself can be the match.
        /// </summary>
        public ivF1Module GetModuleByMAC(uint mac)
        {
            return GetModuleByMAC((ivF1Module)this, mac);
        }

        /// <summary>
        /// Compares InfoModule.MAC on the node first, then searches its children depth-first; null
        /// when no module in the tree has that MAC.
        /// </summary>
        private ivF1Module GetModuleByMAC(ivF1Module module, uint mac)
        {            
            if ((module.InfoModule.MAC == mac))
                return (ivF1Module)module;
            else
                if (module.ModulesNumber > 0)
                    for (uint i = 0; i < module.ModulesNumber; i++)
                    {
                        ivF1Module ret_module;
                        ret_module = GetModuleByMAC(module.GetModule(i), mac);
                        if (ret_module != null)
                            return ret_module;
                    }
            return null;
        }

        /// <summary>
        /// Collects every module in the tree in depth-first order, this FSC first, leaving out
        /// ivNoBoard placeholders.
        /// </summary>
        public System.Collections.Generic.List<ivF1Module> GetAllModules()
        {
            List<ivF1Module> list = new List<ivF1Module>();
            GetModulesByPredicate(this, list, mod => (!(mod is ivNoBoard)));
            return list;
        }

        /// <summary>
        /// Walks the whole tree and reports whether any module is a phased-array module.
        /// </summary>
        public bool ContainsArrayModules()
        {
            List<ivF1Module> list = new List<ivF1Module>();
            GetModulesByPredicate(this, list, mod => (mod is ivF1PhasedArrayModule));
            return (list.Count > 0);
        }

        /// <summary>
        /// A null predicate accepts every module. Children are visited whether or not their parent
        /// matched, so a rejected parent does not hide matching children.
        /// </summary>
        private void GetModulesByPredicate(ivF1Module module, List<ivF1Module> list, Func<ivF1Module, bool> predicate)
        {
            if ((predicate == null) || (predicate(module)))
                list.Add(module);
            for (uint i = 0; i < module.ModulesNumber; i++)
                GetModulesByPredicate(module.GetModule(i), list, predicate);
        }
        #endregion

        #region API encapsulation

        /// <summary>
        /// Pass-through; the index is the wrapper's time slot index.
        /// </summary>
        public bool IsTimeSlotCorrect(int index)
        {
            return ((WivF1.WivFSC)m_wrapper).IsTimeSlotCorrect(index);
        }

        /// <summary>
        /// The wrapper fills total_duration through the ref parameter as well as returning whether
        /// the durations fit.
        /// </summary>
        public bool IsTimeSlotsDurationCorrect(ref UInt32 total_duration)
        {
            return ((WivF1.WivFSC)m_wrapper).IsTimeSlotsDurationCorrect(ref total_duration);
        }

        /// <summary>
        /// Asks the wrapper for a duration based on the number of slots, then gives each slot that
        /// duration divided by its repetitions plus one. Integer division truncates: a duration of
        /// 1000 with Repetitions 2 gives 1000 / 3 = 333. Only the managed slots are updated here.
        /// </summary>
        public void AutoAdjustTimeSlotDurationToPRF()
        {
            uint duration = ((WivF1.WivFSC)m_wrapper).AutoAdjustTimeSlotDurationToPRF((uint)m_time_slots.Count);

            foreach (ivTimeSlotF1 ts in m_time_slots)
            {
                ts.Duration = (uint)(duration / (ts.Repetitions + 1));
            }
        }

        /// <summary>
        /// Returns the wrapper's raw duration for count slots without touching any slot.
        /// </summary>
        public UInt32 AutoAdjustTimeSlotDurationToPRF(UInt32 count)
        {
           return ((WivF1.WivFSC)m_wrapper).AutoAdjustTimeSlotDurationToPRF(count);
        }
        /// <summary>
        /// Resets the trigger counter first, then sets Enable and programs the trigger. Only the
        /// ProgramTrigger result is returned; a failed counter reset is only logged.
        /// </summary>
        public bool EnablePrf()
        {
            ResetPRF1ValidationCounter();
            Trigger.Enable = true;
            mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_INFO, "ivFSC: Enable Trigger", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
            bool result = ((WivF1.WivFSC)m_wrapper).ProgramTrigger();
            if (!result)
            {
                mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_ERROR, "ivFSC: Error Enabling Trigger", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
            }
            return (result);

        }

        /// <summary>
        /// Clears Enable on the managed trigger and programs it. There is no counter reset here;
        /// EnablePrf does that when the trigger comes back on.
        /// </summary>
        public bool DisablePrf()
        {
            Trigger.Enable = false;
            mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_INFO, "ivFSC: Disable Trigger", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
            bool result = ((WivF1.WivFSC)m_wrapper).ProgramTrigger();
            if (!result)
            {
                mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_ERROR, "ivFSC: Error Disabling Trigger", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
            }                        
            return (result);
        }
        #endregion
        #endregion

        #region Serialization
        /// <summary>
        /// Writes one FSC element under parent in a fixed order: trigger, sync in, sync out,
        /// machine frame, inputs, outputs, encoders, encoder simulation, time slots, then settings.
        /// The base class then writes its own part inside the same element, and its return value is
        /// passed on. AssignMembers finds list items by element name, so keeping the order is not
        /// needed for them, but the counts of inputs, outputs and encoders must match the hardware.
        /// </summary>
        public override XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            XmlNode nodeFsc = mutKernel.mutXMLTools.AddObjectNode(NodeName, "1", GetType(), doc);
            parent.AppendChild(nodeFsc);

            m_trigger.Serialize(nodeFsc, doc);
            m_sync_in.Serialize(nodeFsc, doc);
            m_sync_out.Serialize(nodeFsc, doc);
            m_machine_frame.Serialize(nodeFsc, doc);
            foreach (ivF1DigitalInput input in m_digital_inputs)
            {
                input.Serialize(nodeFsc, doc);
            }
            foreach (ivF1DigitalOutput output in m_digital_outputs)
            {
                output.Serialize(nodeFsc, doc);
            }
            foreach (ivF1Encoder encoder in m_encoders)
            {
                encoder.Serialize(nodeFsc, doc);
            }
            m_encoder_simulation.Serialize(nodeFsc, doc);

            foreach (ivTimeSlotF1 ts in m_time_slots)
            {
                ts.Serialize(nodeFsc, doc);
            }
            foreach (ivSetting setting in m_settings)
            {
                setting.Serialize(nodeFsc, doc);
            }
            return (base.Serialize(nodeFsc, doc));
        }

        /// <summary>
        /// Members are only loaded when VerifyNode returns 1. base.DeSerialize is called in every
        /// case, with whatever VerifyNode left in node_fsc, which may still be null.
        /// </summary>
        public override XmlNode DeSerialize(XmlNode parent)
        {           
            XmlNode node_fsc=null;

            int res = mutKernel.mutXMLTools.VerifyNode(parent, NodeName, ref node_fsc);
            if (res == 1)
            {
                AssignMembers(node_fsc);
            }
            return (base.DeSerialize(node_fsc));
        }

        /// <summary>
        /// Assignment of the members of the FSC module 
        /// </summary>
        /// <param name="node_fsc">XmlNode Pointer</param>
        protected void AssignMembers(XmlNode node_fsc)
        {
            // Restores the fixed sub-objects before any count checks, so a file rejected below has
            // already changed the trigger, sync and machine frame.
            m_trigger.DeSerialize(node_fsc);
            m_sync_in.DeSerialize(node_fsc);
            m_sync_out.DeSerialize(node_fsc);

            m_machine_frame.DeSerialize(node_fsc);
            
       
#region Inputs
            // Inputs are matched to the existing channels by position, and a count that differs
            // from the hardware's is rejected with ivCalibrationFileException instead of being
            // partly applied.
            XmlNodeList inputs = node_fsc.SelectNodes("DigitalInput");
            if (inputs.Count != m_digital_inputs.Count)
            {
                throw new ivCalibrationFileException("Digital Input number invalid");
            }
            int cnt2 = 0;
            foreach (XmlNode inode in inputs)
            {
                m_digital_inputs[cnt2].DeSerialize(inode);
                cnt2++;
            }
#endregion
#region Outputs
            // Same position-by-position rule for outputs.
            XmlNodeList outputs = node_fsc.SelectNodes("DigitalOutput");
            if (outputs.Count != m_digital_outputs.Count)
            {
                throw new ivCalibrationFileException("Digital Output number invalid");
            }
            cnt2 = 0;
            foreach (XmlNode inode in outputs)
            {
                m_digital_outputs[cnt2].DeSerialize(inode);
                cnt2++;
            }
#endregion
#region Encoder
            // Same position-by-position rule for encoders.
            XmlNodeList encoders = node_fsc.SelectNodes("Encoder");
            if (encoders.Count != m_encoders.Count)
            {
                throw new ivCalibrationFileException("Encoder number invalid");
            }
            cnt2 = 0;
            foreach (XmlNode inode in encoders)
            {
                m_encoders[cnt2].DeSerialize(inode);
                cnt2++;
            }
#endregion
            m_encoder_simulation.DeSerialize(node_fsc);

            #region get time slot

            // Clears the focal laws on FPA128M modules with ids 0 up to the module count minus
            // one, because the FPA128M settings loaded below add their focal laws again. Ids that
            // are not found are skipped.
            for (UInt32 i = 0; i < FPA128MModulesNumber; i++)
            {
                ivFPA128M fpa = GetFPA128MModule(this, i);
                if (fpa != null) fpa.ClearFocalLaws();
            }

            // Both sides are cleared, so the slots read below go back in through AddTimeSlot and
            // get IDs 0, 1, 2 and so on in file order.
            m_time_slots.Clear();
            ((WivF1.WivFSC)m_wrapper).ClearTimeSlots();

            XmlNodeList time_list = node_fsc.SelectNodes("TimeSlot");
            foreach (XmlNode rep_node in time_list)
            {
              ivTimeSlotF1 ts_aux = new ivTimeSlotF1();
              ts_aux.DeSerialize(rep_node);
              AddTimeSlot(ts_aux);              
            }
#endregion


#region get settings
            m_settings.Clear();
            ((WivF1.WivFSC)m_wrapper).ClearSettings();
            // The XPath selects every child element of the FSC node that has a Setting child of
            // its own, so settings are found by their shape and not by their element name.
            XmlNodeList setting_list = node_fsc.SelectNodes("./*[./Setting]");

            foreach (XmlNode rep_node in setting_list)
            {
                // Each setting element must name its class; a missing ClassName, or a name
                // Type.GetType cannot resolve, rejects the whole file.
                XmlAttribute name = rep_node.Attributes["ClassName"];
                if (name == null)
                {
                    throw new ivCalibrationFileException("Setting invalid");
                }
                Type t = Type.GetType(name.Value);
                if (t == null)
                {
                    throw new ivCalibrationFileException("Setting invalid");
                }

                // The class needs a constructor that takes the driver; a type that is not an
                // ivSetting throws InvalidCastException here.
                ivSetting setting = (ivSetting)Activator.CreateInstance(t, m_driver);
                if (setting != null)
                {
                    setting.DeSerialize(rep_node);

                    // Links the setting to its module by type and ModuleId. For FPA128M the
                    // setting's RX focal laws and then its TX focal laws are added back to that
                    // module, which is why the focal laws were cleared earlier.
                    switch (setting.ModuleType)
                    {
                        case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8:                            
                            setting.F1Module = GetFPR8Module(this, (setting.ModuleId));
                            break;
                        case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                            setting.F1Module = GetFPR8AModule(this, (setting.ModuleId));
                            break;
                        case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                            setting.F1Module = GetFTT2Module(this, setting.ModuleId);
                            break;
                        case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                            setting.F1Module = GetFPRHF1Module(this, setting.ModuleId);
                            break;
                        case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                            setting.F1Module = GetFPA128MModule(this, setting.ModuleId);  
                            var setfpa128 = setting as ivSettingFPA128M;
                            foreach (var flrx in setfpa128.FocalLawsRX)
                            { 
                                (setting.F1Module as ivFPA128M).AddFocalLaw(flrx);   
                            }
                            foreach (var fltx in setfpa128.FocalLawsTX)
                            {
                                (setting.F1Module as ivFPA128M).AddFocalLaw(fltx);
                            }
                            break;
                    }
                    
                        // A setting whose module was not found is logged and dropped. Found ones
                        // go through AddSetting, so they reach both the managed list and the
                        // wrapper.
                        if (setting.F1Module != null)
                            AddSetting(setting);                        
                        else
                            mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_ERROR, "Resource not found. Module associated with the setting not found", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
                } 
            }

            //get the list of settings associated in this Time Slot
            foreach (ivSetting setting in m_settings)
            {
                // TimeSlotId is used as a position in m_time_slots; this works because the slots
                // were just re-added in file order with IDs equal to positions. Settings whose id
                // is out of range stay unlinked.
                if (setting.TimeSlotId >= 0 && setting.TimeSlotId < m_time_slots.Count)
                {
                    setting.TimeSlot = m_time_slots[(int)setting.TimeSlotId];
                    setting.TimeSlot.AddSetting(setting);
                }
            }

            //remove the time slot without settings
            List<ivTimeSlotF1> to_remove = new List<ivTimeSlotF1>();
            // Slots with no linked settings are gathered first and removed afterwards, so
            // m_time_slots is not changed while it is being enumerated. They are removed only from
            // the managed list, not from the wrapper, and the remaining slots keep their IDs.
            foreach (ivTimeSlotF1 time_slot in m_time_slots)
                if (time_slot.Settings.Count <= 0)
                    to_remove.Add(time_slot);
            foreach (ivTimeSlotF1 time_slot in to_remove)
                m_time_slots.Remove(time_slot);
            to_remove.Clear();
                        
#endregion
        }
#endregion

      #region Additional calculation to panel AcqDefinition, Inspection
    /// <summary>
    /// Pass-through; the value comes entirely from the wrapper.
    /// </summary>
    public double GetMaximumPRF()
    {
      return ((WivF1.WivFSC)m_wrapper).GetMaximumPRF();
    }
    /// <summary>
    /// The programm flag is passed to the wrapper as given.
    /// </summary>
    public void AutoAdjustTimeSlotDurationToSettings(bool programm)
    {
      ((WivF1.WivFSC)m_wrapper).AutoAdjustTimeSlotDurationToSettings(programm);
    }

    /// <summary>
    /// Returns the wrapper's result for the given prf unchanged.
    /// </summary>
    public double AdjustTimeSlotsFreeTime(double prf)
    {
      return ((WivF1.WivFSC)m_wrapper).AdjustTimeSlotsFreeTime(prf);
    }

    #endregion

      #region Program Ready Global
    /// <summary>
    /// Trigger off, then time slot durations, then a scan reprogram for each FPA128M setting, then
    /// trigger on. A failed duration programming is logged, but the scans and the re-enable still
    /// run.
    /// </summary>
    public void ProgramTimeSlotsDuration()
    {
      DisablePrf();
    mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_INFO, "ivFSC: Program Time Slots Duration", mutKernel.mutLog.CategoryTypes.I_HARDWARE);

        if (!((WivF1.WivFSC)m_wrapper).ProgramTimeSlotsDuration())
        {
            mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_ERROR, "ivFSC: Error Programming Time Slots Duration", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
        }
      foreach (ivSetting set in Settings)
      {
        if (set is ivSettingFPA128M)
        {
          (set as ivSettingFPA128M).ProgramScan();
        }
      }
      EnablePrf();
    }

    #endregion

    /// <summary>
    /// Pass-through to the wrapper.
    /// </summary>
    public void VerifyPulserStatus()
    {
      ((WivF1.WivFSC)m_wrapper).VerifyPulserStatus();
    }
    /// <summary>
    /// Called only by EnablePrf, before the trigger is turned back on.
    /// </summary>
    private bool ResetPRF1ValidationCounter()
    {
      bool result = ((WivF1.WivFSC)m_wrapper).ResetTriggerCounter();
      if (!result)
      {
          mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_ERROR, "ivFSC: Error Programming Trigger reset counter", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
      }
      return result;
    }
    #region  Idisposable
    /// <summary>
    /// Disposes only the wrapper; the managed lists and sub-objects are left as they are.
    /// </summary>
    public void Dispose()
    {
      m_wrapper.Dispose();
    }
      #endregion

      /// <summary>
      /// The slots' EnableSyncOut flags are cleared only after the wrapper reports success, so on
      /// failure they still show the previous state.
      /// </summary>
      public void DisableTimeSlotsSyncOut()
      {
          bool sts = ((WivF1.WivFSC)m_wrapper).DisableTimeSlotsSyncOut();
          if (!sts)
          {
              mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_ERROR, "ivFSC: Error Disabling Time Slots Sync Out", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
          }
          else
          {
              foreach (ivTimeSlotF1 ts in m_time_slots)
              {
                  if (ts.EnableSyncOut)
                  {
                      ts.EnableSyncOut = false;                    
                  }
              }
          }
      }

      /// <summary>
      /// Channels other than ivF1PhysicalChannel are ignored without logging. The channel's RX
      /// setting gives the time slot id sent to the wrapper. On success that same slot's flag is
      /// set, which assumes SettingRX and its TimeSlot are both assigned.
      /// </summary>
      public void EnableTimeSlotSyncOut(ivPhysicalChannel physical_channel)
      {
          if (!(physical_channel is ivF1PhysicalChannel))
              return;
        ivF1PhysicalChannel chan = (ivF1PhysicalChannel)physical_channel;
          bool sts = ((WivF1.WivFSC)m_wrapper).EnableTimeSlotSyncOut((int)chan.SettingRX.TimeSlotId);
          if (!sts)
          {
              mutKernel.mutLog.Add(mutKernel.mutLog.MessageTypes.MSG_ERROR, "ivFSC: Error Enabling Time Slots Sync Out", mutKernel.mutLog.CategoryTypes.I_HARDWARE);
          }
          else
          {
              chan.SettingRX.TimeSlot.EnableSyncOut = true;
          }
      }

      /// <summary>
      /// Returns the wrapper's array as is.
      /// </summary>
      public bool[] ReadDigitalInputs()
      {
          return ((WivF1.WivFSC)m_wrapper).ReadDigitalInputs();
      }

      #region Settings up
      /// <summary>
      /// Writes a smaller FSC element than Serialize: no trigger, machine frame, time slots or
      /// settings. AssignMembersSettingsUp reads back exactly this set.
      /// </summary>
      public override XmlNode SerializeSettingsUp(XmlNode parent, XmlDocument doc)
      {
          XmlNode nodeFsc = mutKernel.mutXMLTools.AddObjectNode(NodeName, "1", GetType(), doc);
          parent.AppendChild(nodeFsc);

          m_sync_in.Serialize(nodeFsc, doc);
          m_sync_out.Serialize(nodeFsc, doc);
          foreach (ivF1DigitalInput input in m_digital_inputs)
          {
              input.Serialize(nodeFsc, doc);
          }
          foreach (ivF1DigitalOutput output in m_digital_outputs)
          {
              output.Serialize(nodeFsc, doc);
          }
          foreach (ivF1Encoder encoder in m_encoders)
          {
              encoder.Serialize(nodeFsc, doc);
          }
          m_encoder_simulation.Serialize(nodeFsc, doc);

          

          return (base.SerializeSettingsUp(nodeFsc, doc));
      }

      /// <summary>
      /// Takes the whole XmlDocument and uses VerifyNode to find the FSC element. As in
      /// DeSerialize, the base call runs even when the element was not found.
      /// </summary>
      public XmlNode DeSerializeSettingsUp(XmlDocument parent)
      {
          XmlNode node_fsc = null;

          int res = mutKernel.mutXMLTools.VerifyNode(parent, NodeName, ref node_fsc);
          if (res == 1)
          {
              AssignMembersSettingsUp(node_fsc);
          }
          return (base.DeSerializeSettingsUp(node_fsc));
      }

      /// <summary>
      /// Same count-checked, position-by-position restore as AssignMembers, for the subset
      /// SerializeSettingsUp writes.
      /// </summary>
      protected void AssignMembersSettingsUp(XmlNode node_fsc)
      {
          m_sync_in.DeSerialize(node_fsc);
          m_sync_out.DeSerialize(node_fsc);


 

          #region Inputs
          XmlNodeList inputs = node_fsc.SelectNodes("DigitalInput");
          if (inputs.Count != m_digital_inputs.Count)
          {
              throw new ivCalibrationFileException("Digital Input number invalid");
          }
          int cnt2 = 0;
          foreach (XmlNode inode in inputs)
          {
              m_digital_inputs[cnt2].DeSerialize(inode);
              cnt2++;
          }
          #endregion
          #region Outputs
          XmlNodeList outputs = node_fsc.SelectNodes("DigitalOutput");
          if (outputs.Count != m_digital_outputs.Count)
          {
              throw new ivCalibrationFileException("Digital Output number invalid");
          }
          cnt2 = 0;
          foreach (XmlNode inode in outputs)
          {
              m_digital_outputs[cnt2].DeSerialize(inode);
              cnt2++;
          }
          #endregion
          #region Encoder
          XmlNodeList encoders = node_fsc.SelectNodes("Encoder");
          if (encoders.Count != m_encoders.Count)
          {
              throw new ivCalibrationFileException("Encoder number invalid");
          }

          cnt2 = 0;
          foreach (XmlNode inode in encoders)
          {
              m_encoders[cnt2].DeSerialize(inode);
              cnt2++;
          }
          #endregion
          m_encoder_simulation.DeSerialize(node_fsc);
      }
      #endregion
      #region AuxiliarMethods
      /// <summary>
      /// Counts 8 inputs per FPR8 and per FPR8A, 1 per FPRHF1 and per FPA128M, and 2 per FTT2;
      /// FMI12 and FDH4 add nothing. For example, 2 FPR8, 1 FTT2 and 1 FPA128M give 16 + 2 + 1 =
      /// 19.
      /// </summary>
      public uint GetNumPhysicalInputs()
      {
          return ((FPR8ModulesNumber*8) + (FPR8AModulesNumber*8) + (FPRHF1ModulesNumber) + (FPA128MModulesNumber) + (FTT2ModulesNumber*2));
      }
      #endregion

      /// <summary>
      /// A fixed 4, whatever m_digital_inputs holds.
      /// </summary>
      public override int GetNumberOfDigitalInputs()
      {
        return 4;
      }

      /// <summary>
      /// Programs every setting first and then every other module in the tree, and returns false if
      /// any of them failed.
      /// </summary>
      public override bool ProgramHighLevel()
      {
          bool result = true;

          // The non-short-circuit &= still calls every remaining ProgramHighLevel after a failure,
          // so one failing setting does not stop the others.
          m_settings.ForEach(set => result &= set.ProgramHighLevel());

          // GetAllModules already leaves out ivNoBoard; NOBOARD module types are also filtered out
          // here, and so is this FSC, which GetAllModules includes.
          foreach (ivF1Module module in GetAllModules().Where(module => (module != this) && (module.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_NOBOARD)))
              result &= module.ProgramHighLevel();

          return result;
      }
    }
}
