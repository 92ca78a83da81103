/*
 * Keeps one phased-array acquisition setting in step with a native wrapper object held in
 * m_wrapper. Scalar properties read and write straight through that wrapper, while
 * CreateConfiguration builds managed objects around the wrapper's scan, focusing, filter, gate,
 * DAC, mute and frame objects, along with two focal-law lists. Those RX and TX lists sit beside
 * matching lists inside the wrapper, so adding, removing and clearing goes through methods that
 * change both sides. The Program family asks the wrapper to program one part of the setting.
 * Serialize and DeSerialize move the whole setting to and from XML, and AdapToAcquisition sets
 * enable and trigger flags for a chosen acquisition technique.
 */
namespace ivF1
{
using System;
using System.Collections.Generic;
using System.Xml;
using WivF1;
using mutKernel ;
using ivKernel ;


using System.ComponentModel;


/// <summary>
/// The TypeConverter attribute decides how a property grid shows this setting. Most members below
/// are hidden from the grid by Browsable(false), and the sub-objects marked Browsable(true) open as
/// expandable nodes.
/// </summary>
[TypeConverter(typeof(ivSettingFPA128MConverter))]
public class ivSettingFPA128M : ivSetting
{
    
    /// <summary>
    /// AdapToAcquisition reads this flag together with MonitorEnable for the FW technique. It is
    /// also written to XML and copied by the copy constructor.
    /// </summary>
    [ReadOnly (true)]
    [Browsable (false)]
    public bool ACQEnable { get; set; }

    /// <summary>
    /// For the AT technique, a false value turns off every enabled gate on the RX focal laws. It
    /// also becomes UTFrame.EnableUT when both ACQEnable and MonitorEnable are false.
    /// </summary>
    [ReadOnly (true)]
    [Browsable (false)]
    public bool ATEnable { get; set; }

    /// <summary>
    /// A false value makes AdapToAcquisition disable the raw A-scan and clear its trigger flags.
    /// </summary>
    [Browsable (false)]
    [ReadOnly (true)]
    public bool RAWEnable { get; set; }

    /// <summary>
    /// MonitorEnable only selects which FW trigger flags AdapToAcquisition writes; ACQEnable alone
    /// still sets source_trigger plus the PRF2 flag.
    /// </summary>
    [ReadOnly (true)]
    [Browsable (false)]
    public bool MonitorEnable { get; set; }

    /// <summary>
    /// Each sub-object field is replaced with a fresh wrapper-backed instance every time
    /// CreateConfiguration runs.
    /// </summary>
    private ivRawAscan m_raw_ascan;
    private ivInterfaceGate m_interface_gate;
    private ivMuteFPR8 m_mute;
    private ivUTFrame m_ut_frame;
    private ivIIRFilterFPR8 m_iir_filter;
    private ivIterativeFilterFPR8 m_iterative_filter;
    private ivF1DAC m_dac;
    private ivScanFPA128M m_scan;
    private ivFocusingFPA128M m_focusing;
    /// <summary>
    /// These lists must line up index for index with the wrapper's focal-law lists, because
    /// RemoveFocalLawRX and RemoveFocalLawTX pass the same index to both sides.
    /// </summary>
    private ivElectronicList<ivFPA128MFocalLaw> m_focal_laws_rx;
    private ivElectronicList<ivFPA128MFocalLaw> m_focal_laws_tx;
    /// <summary>
    /// The metachannel objects are set only through the properties below, and each setter also
    /// pushes the object's wrapper into the native setting.
    /// </summary>
    private mutMetaChannel m_metachannel_fw;
    /// <summary>
    /// Only AssignMembers fills this id, from the MetaChannelRFId attribute. It is stored as a
    /// number and is not tied to m_metachannel_fw here.
    /// </summary>
    private uint m_metachannel_fw_id;
    private mutMetaChannel m_metachannel_at;
    private uint m_metachannel_at_id;
    private mutMetaChannel m_metachannel_raw;
    private uint m_metachannel_raw_id;
    
    /// <summary>
    /// This returns the id read from XML, not the Project.Id of the current MetachannelFW object.
    /// </summary>
    [Browsable (false)]
    [ReadOnly (true)]
    public uint MetaChannelFWId
    {
        get { return m_metachannel_fw_id; }
    }
    
    [Browsable (false)]
    [ReadOnly (true)]
    public uint MetaChannelATId
    {
        get { return m_metachannel_at_id; }
    }
    
    [Browsable (false)]
    [ReadOnly (true)]
    public uint MetaChannelRAWId
    {
        get { return m_metachannel_raw_id; }
    }

    
    [ReadOnly (true)]
    [Browsable (false)]
    public mutMetaChannel MetachannelFW
    {
        get { return m_metachannel_fw; }
        // The FW metachannel goes to the wrapper's MetachannelRF slot. A null value clears that
        // slot rather than leaving the old wrapper in place.
        set
        {
            m_metachannel_fw = value;
            if (m_metachannel_fw != null)
            {
                (m_wrapper as WivSettingFPA128M).MetachannelRF = m_metachannel_fw.Wrapper;
            }
            else
            {
                (m_wrapper as WivSettingFPA128M).MetachannelRF = null;
            }
        }
    }
    
    [Browsable (false)]
    [ReadOnly (true)]
    public mutMetaChannel MetachannelAT
    {
        get { return m_metachannel_at; }
        // Like the FW setter, a null value clears the wrapper's AT metachannel so the two sides
        // stay in step.
        set
        {
            m_metachannel_at = value;
            if (m_metachannel_at != null)
            {
                (m_wrapper as WivSettingFPA128M).MetachannelAT = m_metachannel_at.Wrapper;
            }
            else
            {
                (m_wrapper as WivSettingFPA128M).MetachannelAT = null;                
            }
        }
    }

    [ReadOnly (true)]
    [Browsable (false)]
    public mutMetaChannel MetachannelRAW
    {
        get { return m_metachannel_raw; }
        // Like the FW setter, a null value clears the wrapper's RAW metachannel.
        set
        {
            m_metachannel_raw = value;
            if (m_metachannel_raw != null)
            {
                (m_wrapper as WivSettingFPA128M).MetachannelRAW = m_metachannel_raw.Wrapper;
            }
            else
            {
                (m_wrapper as WivSettingFPA128M).MetachannelRAW = null;                
            }
        }
    }

    /// <summary>
    /// Assigning a new list replaces only the managed list and leaves the wrapper's focal laws as
    /// they were. AddFocalLawRX and its partners are the calls that change both sides.
    /// </summary>
    public ivElectronicList<ivFPA128MFocalLaw> FocalLawsRX
    {
        get { return m_focal_laws_rx; }
        set { m_focal_laws_rx = value; }
    }
    public ivElectronicList<ivFPA128MFocalLaw> FocalLawsTX
    {
        get { return m_focal_laws_tx; }
        set { m_focal_laws_tx = value; }
    }
    
    /// <summary>
    /// This value lives only in the wrapper, and setting it does not program anything;
    /// ProgramFrequencyPreescaler does that step.
    /// </summary>
    [Description ("Frequency preescaler")]
    [Browsable (true)]
        [DisplayName ("Frequency preescaler")]
    public UInt32 FrequencyPreescaler
    {
        get { return (m_wrapper as WivSettingFPA128M).FrequencyPreescaler; }
        set { (m_wrapper as WivSettingFPA128M).FrequencyPreescaler = value; }
    }

    /// <summary>
    /// The unit is hundredths of a decibel, so a value of 1250 means 12.5 dB. The value is kept in
    /// the wrapper and sent out by ProgramGain.
    /// </summary>
    [Browsable (true)]
    [DisplayName ("Gain")]
    [Description ("Gain in dB/100")]
    public UInt32 Gain
    {
        get { return (m_wrapper as WivSettingFPA128M).Gain; }
        set { (m_wrapper as WivSettingFPA128M).Gain = value; }
    }
    
    /// <summary>
    /// Same unit as Gain, so 600 means 6 dB; ProgramDigitalGain sends it.
    /// </summary>
    [Description ("Digital Gain in dB/100")]
    [Browsable (true)]
    [DisplayName ("Digital Gain")]
    public UInt32 DigitalGain
    {
        get { return (m_wrapper as WivSettingFPA128M).DigitalGain; }
        set { (m_wrapper as WivSettingFPA128M).DigitalGain = value; }
    }

    [Browsable (true)]
    [DisplayName ("Post rectified smoothing")]
    [Description ("Post rectified smoothing")]
    public UInt32 PostRectifiedSmoothing
    {
        get { return (m_wrapper as WivSettingFPA128M).PostRectifiedSmoothing; }
        set { (m_wrapper as WivSettingFPA128M).PostRectifiedSmoothing = value; }
    }


    [Browsable (true)]
    [DisplayName ("Pulse width")]
    [Description ("Pulse width")]
    public UInt32 PulseWidth
    {
        get { return (m_wrapper as WivSettingFPA128M).PulseWidth; }
        set { (m_wrapper as WivSettingFPA128M).PulseWidth = value; }
    }

    /// <summary>
    /// No range check is made here, so any value within the 0 to 7 range named in the description
    /// goes straight to the wrapper.
    /// </summary>
    [DisplayName ("Reciever")]
    [Browsable (true)]
    [Description ("Receiver from 0 to 7")]
    public UInt32 RX
    {
        get { return (m_wrapper as WivSettingFPA128M).RX; }
        set { (m_wrapper as WivSettingFPA128M).RX = value; }
    }
    
    [Description ("Transmitter from 0 to 7")]
    [DisplayName ("Transmitter")]
    [Browsable (true)]
    public UInt32 TX
    {
        get { return (m_wrapper as WivSettingFPA128M).TX; }
        set { (m_wrapper as WivSettingFPA128M).TX = value; }
    }

    /// <summary>
    /// CheckInterfacePolarityAccordingSignalMode reads this mode to choose the interface gate
    /// polarity.
    /// </summary>
    [DisplayName ("Signal Mode")]
    [Description ("Signal Mode")]
    [Browsable (true)]
    public WF1_FPA128M_SIGNAL_MODE SignalMode
    {
        get { return (m_wrapper as WivSettingFPA128M).SignalMode; }
        set
        {
            (m_wrapper as WivSettingFPA128M).SignalMode = value;
        }

    }
    [DisplayName ("Signal Inversion")]
    [Description ("Signal Inversion")]
    [Browsable (true)]
    public Boolean SignalInversion
    {
        get { return (m_wrapper as WivSettingFPA128M).SignalInversion; }
        set { (m_wrapper as WivSettingFPA128M).SignalInversion = value; }
    }

    /// <summary>
    /// ExpandableObjectConverter lets the property grid open the scan object and edit its own
    /// properties.
    /// </summary>
    [Browsable (true)]
    [DisplayName ("Scan")]
    [TypeConverter (typeof (ExpandableObjectConverter))]
    public ivScanFPA128M Scan
    {
        get { return m_scan; }
        set { m_scan = value; }
    }
    
    [TypeConverter (typeof (ExpandableObjectConverter))]
    [DisplayName ("Focusing")]
    [Browsable (true)]
    public ivFocusingFPA128M Focusing
    {
        get { return m_focusing; }
        set { m_focusing = value; }
    }
    
    [TypeConverter (typeof (ExpandableObjectConverter))]
    [DisplayName ("UT Frame")]
    [Browsable (true)]
    public ivUTFrame UTFrame
    {
        get { return m_ut_frame; }
        set { m_ut_frame = value; }
    }

    [DisplayName ("Iterative Filter")]
    [TypeConverter (typeof (ExpandableObjectConverter))]
    [Browsable (true)]
    public ivIterativeFilterFPR8 IterativeFilter
    {
        get { return m_iterative_filter; }
        set { m_iterative_filter = value; }
    }
    
    [DisplayName ("IIR Filter")]
    [TypeConverter (typeof (ExpandableObjectConverter))]
    [Browsable (true)]
    public ivIIRFilterFPR8 IIRFilter
    {
        get { return m_iir_filter; }
        set { m_iir_filter = value; }
    }

    [DisplayName ("Mute")]
    [TypeConverter (typeof (ExpandableObjectConverter))]
    [Browsable (true)]
    public ivMuteFPR8 Mute
    {
        get { return m_mute; }
        set { m_mute = value; }
    }

    [TypeConverter (typeof (ExpandableObjectConverter))]
    [DisplayName ("RAW ASCAN")]
    [Browsable (true)]
    public ivRawAscan RawSCAN

   {
        get { return m_raw_ascan; }
        set { m_raw_ascan = value; }
    }
    
    [DisplayName ("T.C.G.")]
    [TypeConverter (typeof (ExpandableObjectConverter))]
    [Browsable (true)]
    public ivF1DAC DAC
    {
        get { return m_dac; }
        set { m_dac = value; }
    }
    
    [TypeConverter (typeof (ExpandableObjectConverter))]
    [DisplayName ("Interface gate")]
    [Browsable (true)]
    public ivInterfaceGate InterfaceGate
    {
        get { return m_interface_gate; }
        set { m_interface_gate = value; }
    }


    /// <summary>
    /// A new wrapper is built from the driver's wrapper first, because CreateConfiguration casts
    /// m_wrapper and reads its sub-objects.
    /// </summary>
    public ivSettingFPA128M(ivF1Driver driver)
        : base(driver)
    {
        m_wrapper = new WivSettingFPA128M (driver.Wrapper);
        CreateConfiguration ();
    }
    /// <summary>
    /// This body neither sets m_wrapper nor calls CreateConfiguration, so both are left to the base
    /// constructor.
    /// </summary>
    public ivSettingFPA128M(WivSettingFPA128M wrapper) : base (wrapper)
    {
    }
    /// <summary>
    /// The wrapper is copy-built from right's wrapper, and CreateConfiguration then wraps the
    /// copy's own sub-objects and focal laws. ACQEnable, RAWEnable and MonitorEnable are copied
    /// afterwards because they live only in this managed object.
    /// </summary>
    public ivSettingFPA128M(ivSettingFPA128M right) : base(right)
    {
        m_wrapper = new WivSettingFPA128M ((right.Wrapper as WivSettingFPA128M));
        CreateConfiguration();
        this.ACQEnable = right.ACQEnable;
        this.RAWEnable = right.RAWEnable;
        this.MonitorEnable = right.MonitorEnable;
    }

    public bool IsReceptionSetting ()
    {
        return (m_wrapper as WivSettingFPA128M).IsReceptionSetting ();
    }
    public bool IsEmissionSetting ()
    {
        return (m_wrapper as WivSettingFPA128M).IsEmissionSetting ();
    }
    
    /// <summary>
    /// The base part is built first, then each managed sub-object is built around the matching
    /// wrapper member. Both focal-law lists are rebuilt from the wrapper's counts, so if the
    /// wrapper reports 3 RX laws, the laws at indices 0, 1 and 2 are each wrapped in order. Calling
    /// this again throws away the earlier managed objects.
    /// </summary>
    public override void CreateConfiguration ()
    {
        base.CreateConfiguration();
        WivSettingFPA128M wrapper = (m_wrapper as WivSettingFPA128M);
        m_scan = new ivScanFPA128M (wrapper.Scan);
        m_focusing = new ivFocusingFPA128M (wrapper.Focusing);
        m_raw_ascan = new ivRawAscan (wrapper.RawASCAN);
        m_dac = new ivF1DAC (wrapper.DAC);
        m_interface_gate = new ivInterfaceGate(wrapper.InterfaceGate);
        m_ut_frame = new ivUTFrame(wrapper.UTFrame);
        m_iir_filter = new ivIIRFilterFPR8(wrapper.IIRFilter);
        m_iterative_filter = new ivIterativeFilterFPR8(wrapper.IterativeFilter);
        m_mute = new ivMuteFPR8(wrapper.Mute);
 
        m_focal_laws_rx = new ivElectronicList<ivFPA128MFocalLaw> ();
        m_focal_laws_tx = new ivElectronicList<ivFPA128MFocalLaw> ();
        for (int i = 0 ; i < wrapper.GetFocalLawsSizeRX () ; i++)
        {
            m_focal_laws_rx.Add (new ivFPA128MFocalLaw (wrapper.GetFocalLawIndexRX (i)));
        }
        for (int i = 0 ; i < wrapper.GetFocalLawsSizeTX () ; i++)
        {
            m_focal_laws_tx.Add (new ivFPA128MFocalLaw (wrapper.GetFocalLawIndexTX (i)));
        }
    }

    /// <summary>
    /// The wrapper fills both values through the ref parameters, so the caller's variables hold the
    /// result.
    /// </summary>
    public void GetStartEndTime(ref System.UInt32 start, ref System.UInt32 end)
    {
        (m_wrapper as WivSettingFPA128M).GetStartEndTime(ref start, ref end);
    }

    public UInt32 GetMaximumDuration()
    {
        return (m_wrapper as WivSettingFPA128M).GetMaximumDuration();
    }
    
    /// <summary>
    /// Each Program overload is picked by its argument's type and runs the matching wrapper Program
    /// call. It returns the wrapper's Boolean result.
    /// </summary>
    public Boolean Program(ivScanFPA128M scan)
    {
        Boolean b = (m_wrapper as WivSettingFPA128M).ProgramScan();
        return b;
    }
    
    public Boolean Program(ivFocusingFPA128M focusing)
    {
        Boolean b = (m_wrapper as WivSettingFPA128M).ProgramFocusing();
        return b;
    }
    
    public Boolean Program(ivRawAscan ascan)
    {
        Boolean b = (m_wrapper as WivSettingFPA128M).ProgramRAWASCAN();
        return b;
    }

        
    public Boolean Program (ivUTFrame frame)
    {
        Boolean b = (m_wrapper as WivSettingFPA128M).ProgramUTFrame();
        return b;
    }
   
    public Boolean Program (ivF1DAC dac)
    {
        Boolean b = (m_wrapper as WivSettingFPA128M).ProgramDAC();
        return b;
    }
    
    public Boolean Program (ivMuteFPR8 mute)
    {
        return (m_wrapper as WivSettingFPA128M).ProgramMute();
    }
    
    public Boolean Program (ivInterfaceGate gate)
    {
        return (m_wrapper as WivSettingFPA128M).ProgramInterfaceGate();
    }
    public Boolean Program (ivIterativeFilterFPR8 filter)
    {
        return (m_wrapper as WivSettingFPA128M).ProgramIterativeFilter ();
    }
    
    public Boolean Program (ivIIRFilterFPR8 filter)
    {
        return (m_wrapper as WivSettingFPA128M).ProgramIIRFilter ();
    }
    
    /// <summary>
    /// The object is unboxed to UInt32, so it must hold a boxed UInt32. A boxed int throws
    /// InvalidCastException.
    /// </summary>
    public Boolean ProgramGain (Object p)
    {
        return (m_wrapper as WivSettingFPA128M).ProgramGain ((UInt32)p);
    }
    
    /// <summary>
    /// Same unboxing rule as ProgramGain: the argument must be a boxed UInt32.
    /// </summary>
    public Boolean ProgramDigitalGain (Object p)
    {
        return (m_wrapper as WivSettingFPA128M).ProgramDigitalGain ((UInt32)p);
    }
    
    /// <summary>
    /// The unbox works for a boxed WF1_FPA128M_SIGNAL_MODE, or for a boxed value of its underlying
    /// integer type.
    /// </summary>
    public Boolean ProgramSignalMode (Object p)
    {
        return (m_wrapper as WivSettingFPA128M).ProgramSignalMode ((WF1_FPA128M_SIGNAL_MODE)p);
    }

    /// <summary>
    /// This sends the given value, not the FrequencyPreescaler property. The argument must be a
    /// boxed UInt32.
    /// </summary>
    public Boolean ProgramFrequencyPreescaler (Object p)
    {
        Boolean b = (m_wrapper as WivSettingFPA128M).ProgramFrequencyPreescaler ((UInt32)p);
        return b;
    }
    
    public Boolean ProgramPostRectifiedSmoothing (Object p)
    {
        return (m_wrapper as WivSettingFPA128M).ProgramPostRectifiedSmoothing ((UInt32)p);
    }
    
    /// <summary>
    /// The argument must be a boxed bool.
    /// </summary>
    public Boolean ProgramSignalInversion (Object p)
    {
        return (m_wrapper as WivSettingFPA128M).ProgramSignalInversion ( (bool)p);
    }
    
    public Boolean ProgramPulseWidth (Object p)
    {
        return (m_wrapper as WivSettingFPA128M).ProgramPulseWidth ((UInt32)p);
    }
    
    /// <summary>
    /// This does the same wrapper call as Program(ivScanFPA128M) without needing a scan argument.
    /// </summary>
    public Boolean ProgramScan ()
    {
        return (m_wrapper as WivSettingFPA128M).ProgramScan ();
    }
    
    /// <summary>
    /// The wrapper writes through ref doubles, which must be assigned before the call, so local
    /// zeros are passed and then copied to the out parameters. The returned Boolean comes straight
    /// from the wrapper.
    /// </summary>
    public override Boolean GetAcquisitionWindow (out double start , out double end, TechniqueType clock , TechniqueType reference_clock , int focal_law_index)
    {
        double start_t = 0.0 , end_t = 0.0;
        Boolean b = (m_wrapper as WivSettingFPA128M).GetAcquisitionWindow (ref start_t , ref end_t, clock , reference_clock , focal_law_index);
        start = (double)start_t;
        end = (double)end_t;
        return b;
    }
    
    /// <summary>
    /// The law is added to the managed list and then to the wrapper, so both lists grow together.
    /// IndexId then becomes the law's list position; with two laws already present, the new one
    /// gets 2. If the same instance is already in the list, IndexOf returns its first position.
    /// </summary>
    public void AddFocalLawRX (ivFPA128MFocalLaw focal_law)
    {
        m_focal_laws_rx.Add (focal_law);
        (m_wrapper as WivSettingFPA128M).AddFocalLawRX (focal_law.Wrapper);
        focal_law.IndexId = m_focal_laws_rx.IndexOf(focal_law);
    }
    /// <summary>
    /// The same index is removed from both lists. The IndexId values of the laws that follow are
    /// not renumbered here.
    /// </summary>
    public void RemoveFocalLawRX (int index)
    {
        m_focal_laws_rx.RemoveAt (index);
        (m_wrapper as WivSettingFPA128M).RemoveFocalLawRX (index);
    }
    /// <summary>
    /// Works like AddFocalLawRX for the TX lists; IndexId is the position in the TX list.
    /// </summary>
    public void AddFocalLawTX (ivFPA128MFocalLaw focal_law)
    {
        m_focal_laws_tx.Add (focal_law);
        (m_wrapper as WivSettingFPA128M).AddFocalLawTX (focal_law.Wrapper);
        focal_law.IndexId = m_focal_laws_tx.IndexOf(focal_law);
    }
    /// <summary>
    /// The same index is removed from the managed and wrapper TX lists.
    /// </summary>
    public void RemoveFocalLawTX (int index)
    {
        m_focal_laws_tx.RemoveAt (index);
        (m_wrapper as WivSettingFPA128M).RemoveFocalLawTX (index);
    }
    
    /// <summary>
    /// Both TX lists are emptied together, so their counts stay equal.
    /// </summary>
    public void ClearTxFocalLaws()
    {
        m_focal_laws_tx.Clear();
        (m_wrapper as WivSettingFPA128M).ClearTxFocalLaws();
    }

    /// <summary>
    /// Both RX lists are emptied together.
    /// </summary>
    public void ClearRxFocalLaws()
    {
        m_focal_laws_rx.Clear();
        (m_wrapper as WivSettingFPA128M).ClearRxFocalLaws();
    }
    
    /// <summary>
    /// An out-of-range index returns null instead of throwing.
    /// </summary>
    private ivFPA128MFocalLaw GetFocalLawIndexRX (int index)
    {
        if (index < 0 || index >= this.m_focal_laws_rx.Count)
        {
            return null;
        }
        return m_focal_laws_rx[index];
    }
    /// <summary>
    /// An out-of-range index returns null instead of throwing.
    /// </summary>
    private ivFPA128MFocalLaw GetFocalLawIndexTX(int index)
    {
        if (index < 0 || index >= this.m_focal_laws_tx.Count)
        {
            return null;
        }
        return m_focal_laws_tx[index];
    }

	/// <summary>
	/// Every signal mode listed here except TRUE_ENVELOPE forces the interface gate polarity to
	/// BOTH. TRUE_ENVELOPE and any mode not listed leave the polarity as it is.
	/// </summary>
	public override void CheckInterfacePolarityAccordingSignalMode ()
	{
        switch (this.SignalMode)
        {
            case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_FULL_WAVE:
                // The property is written only when it differs from BOTH.
                if(this.InterfaceGate.Polarity != WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH)
                {
                    this.InterfaceGate.Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH;
                }
                break;

            case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_FULL_WAVE:
                if (this.InterfaceGate.Polarity != WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH)
                {
                    this.InterfaceGate.Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH;
                }
                break;

            case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_LOGARITHMIC_TRUE_ENVELOPE:
                if (this.InterfaceGate.Polarity != WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH)
                {
                    this.InterfaceGate.Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH;
                }
                break;

            case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_POSITIVE:
                if (this.InterfaceGate.Polarity != WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH)
                {
                    this.InterfaceGate.Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH;
                }
                break;

            case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RECTIFIED_NEGATIVE:
                if (this.InterfaceGate.Polarity != WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH)
                {
                    this.InterfaceGate.Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH;
                }
                break;

            case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_RF:
                if (this.InterfaceGate.Polarity != WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH)
                {
                    this.InterfaceGate.Polarity = WF1_FPR8_GATE_POLARITY_MODE.WF1_FPR8_GATE_POLARITY_BOTH;
                }
                break;

            case WF1_FPA128M_SIGNAL_MODE.WF1_FPA128M_SIGNAL_MODE_TRUE_ENVELOPE:
                break;
        }
        // The interface gate is programmed after the switch in every case, even when its polarity
        // did not change.
        this.Program (this.InterfaceGate);
	}

    /// <summary>
    /// The setting node is added under parent before anything is written into it. The metachannel
    /// ids come from Project.Id, so all three metachannels must be set, or a NullReferenceException
    /// is thrown. base.Serialize receives this node, so the base fields end up inside it, and its
    /// return value is passed back to the caller.
    /// </summary>
    public override XmlNode Serialize (XmlNode parent , XmlDocument doc)
    {
        XmlNode node_fpa128m = mutXMLTools.AddObjectNode ("SettingFPA128M" , "1" , this.GetType () , doc);
        parent.AppendChild (node_fpa128m);

        // The FW metachannel is stored under the name MetaChannelRFId, which is the name
        // AssignMembers reads back into m_metachannel_fw_id.
        mutXMLTools.CreateAttribute ("MetaChannelRFId", node_fpa128m, doc).Value = m_metachannel_fw.Project.Id.ToString();
        mutXMLTools.CreateAttribute("MetaChannelATId", node_fpa128m, doc).Value = m_metachannel_at.Project.Id.ToString();
        mutXMLTools.CreateAttribute("MetaChannelRAWId", node_fpa128m, doc).Value = m_metachannel_raw.Project.Id.ToString();
        mutXMLTools.CreateAttribute ("FrequencyPreescaler", node_fpa128m, doc).Value = FrequencyPreescaler.ToString ();
        mutXMLTools.CreateAttribute ("Gain", node_fpa128m, doc).Value = Gain.ToString ();
        mutXMLTools.CreateAttribute ("DigitalGain", node_fpa128m, doc).Value = DigitalGain.ToString ();
        mutXMLTools.CreateAttribute ("PostRectifiedSmoothing", node_fpa128m, doc).Value = PostRectifiedSmoothing.ToString ();
        mutXMLTools.CreateAttribute ("PulseWidth", node_fpa128m, doc).Value = PulseWidth.ToString ();
        mutXMLTools.CreateAttribute ("RX", node_fpa128m, doc).Value = RX.ToString ();
        mutXMLTools.CreateAttribute ("TX", node_fpa128m, doc).Value = TX.ToString ();
        // The enum is written by its name, which Enum.Parse in AssignMembers reads back.
        mutXMLTools.CreateAttribute ("SignalMode", node_fpa128m, doc).Value = SignalMode.ToString ();
        // The flags are written as "True" or "False", the format Boolean.TryParse reads back.
        mutXMLTools.CreateAttribute ("ACQEnable", node_fpa128m, doc).Value = ACQEnable.ToString ();
        mutXMLTools.CreateAttribute ("ATEnable", node_fpa128m, doc).Value = ATEnable.ToString ();
        mutXMLTools.CreateAttribute ("RAWEnable", node_fpa128m, doc).Value = RAWEnable.ToString ();
        mutXMLTools.CreateAttribute ("MonitorEnable", node_fpa128m, doc).Value = MonitorEnable.ToString ();

        // Each law writes its own child node into this container, in list order, so loading
        // rebuilds the list in the same order.
        XmlNode node_focal_laws_rx = mutXMLTools.AddObjectNode("FocalLawsRX", "1", this.GetType(), doc);

        node_fpa128m.AppendChild(node_focal_laws_rx);
        foreach (ivFPA128MFocalLaw fl in this.FocalLawsRX)
        {
            fl.Serialize(node_focal_laws_rx, doc);
        }

        XmlNode node_focal_laws_tx = mutXMLTools.AddObjectNode("FocalLawsTX", "1", this.GetType(), doc);

        node_fpa128m.AppendChild(node_focal_laws_tx);
        foreach (ivFPA128MFocalLaw fl in this.FocalLawsTX)
        {
            fl.Serialize(node_focal_laws_tx, doc);
        }

        // The sub-objects write after the focal-law containers, each under the same setting node.
        m_focusing.Serialize (node_fpa128m, doc);
        m_scan.Serialize (node_fpa128m , doc);
        m_raw_ascan.Serialize (node_fpa128m , doc);
        m_dac.Serialize (node_fpa128m , doc);
        m_interface_gate.Serialize (node_fpa128m , doc);
        m_ut_frame.Serialize (node_fpa128m , doc);
        m_iir_filter.Serialize (node_fpa128m , doc);
        m_iterative_filter.Serialize (node_fpa128m , doc);
        m_mute.Serialize (node_fpa128m , doc);
        return base.Serialize (node_fpa128m, doc);
    }

    /// <summary>
    /// Members are assigned only when VerifyNode returns 1. base.DeSerialize runs either way, using
    /// whatever node VerifyNode left in setting_node.
    /// </summary>
    public override XmlNode DeSerialize (XmlNode parent)
    {
        XmlNode setting_node = parent;
        int rval = mutXMLTools.VerifyNode (null ,  "SettingFPA128M", ref setting_node);
        if (rval == 1)
            this.AssignMembers (setting_node);
        return base.DeSerialize(setting_node);
    }


    /// <summary>
    /// Every attribute is optional. A missing or unparsable value leaves the current value in place
    /// instead of failing the load. Scalar values go through the pass-through setters, so they land
    /// in the wrapper without being programmed.
    /// </summary>
    protected void AssignMembers (XmlNode node_fpa128m)
    {
        Boolean isParsed = false;
        UInt32 parsedUint = 0;


        // Only the numeric metachannel ids are restored; no metachannel object is looked up here.
        XmlAttribute attr = node_fpa128m.Attributes["MetaChannelRFId"];
        if (attr != null)
        {
            if (UInt32.TryParse(attr.Value, out parsedUint))
            {
                m_metachannel_fw_id = parsedUint;
            }
        }
        attr = node_fpa128m.Attributes["MetaChannelATId"];
        if (attr != null)
        {
            if (UInt32.TryParse(attr.Value, out parsedUint))
            {
                m_metachannel_at_id = parsedUint;
            }
        }
        attr = node_fpa128m.Attributes["MetaChannelRAWId"];
        if (attr != null)
        {
            if (UInt32.TryParse(attr.Value, out parsedUint))
            {
                this.m_metachannel_raw_id = parsedUint;
            }
        }
        attr = node_fpa128m.Attributes ["FrequencyPreescaler"];
        if (attr != null)
        {
            if (UInt32.TryParse (attr.Value , out parsedUint))
            {
                this.FrequencyPreescaler = parsedUint;
            }
        }
        attr = node_fpa128m.Attributes ["Gain"];
        if (attr != null)
        {
            if (UInt32.TryParse (attr.Value , out parsedUint))
            {
                this.Gain = parsedUint;
            }
        }
        attr = node_fpa128m.Attributes ["DigitalGain"];
        if (attr != null)
        {
            if (UInt32.TryParse (attr.Value , out parsedUint))
            {
                this.DigitalGain = parsedUint;
            }
        }
        attr = node_fpa128m.Attributes ["PostRectifiedSmoothing"];
        if (attr != null)
        {
            if (UInt32.TryParse (attr.Value , out parsedUint))
            {
                this.PostRectifiedSmoothing = parsedUint;
            }
        }
        attr = node_fpa128m.Attributes ["PulseWidth"];
        if (attr != null)
        {
           if (UInt32.TryParse (attr.Value , out parsedUint))
           {
               this.PulseWidth = parsedUint;
           }
        }
        attr = node_fpa128m.Attributes ["RX"];
        if (attr != null)
        {
           if (UInt32.TryParse (attr.Value , out parsedUint))
           {
               this.RX = parsedUint;
           }
        }
        attr = node_fpa128m.Attributes ["TX"];
        if (attr != null)
        {
           if (UInt32.TryParse (attr.Value , out parsedUint))
           {
               this.TX = parsedUint;
           }
        }
        attr = node_fpa128m.Attributes ["SignalMode"];
        if (attr != null)
        {
            // Enum.Parse throws on a name it does not know. The exception is swallowed so the
            // current mode stays. Numeric text such as "2" is also accepted by Enum.Parse.
            try
            {
                SignalMode = (WF1_FPA128M_SIGNAL_MODE)Enum.Parse (typeof (WF1_FPA128M_SIGNAL_MODE) , attr.Value);
            }
            catch (Exception)
            {
            }
        }
        attr = node_fpa128m.Attributes ["ACQEnable"];
        if (attr != null)
        {
            if (Boolean.TryParse (attr.Value , out isParsed))
            {
                this.ACQEnable = isParsed;
            }
        }
        attr = node_fpa128m.Attributes ["ATEnable"];
        if (attr != null)
        {
            if (Boolean.TryParse (attr.Value , out isParsed))
            {
                this.ATEnable = isParsed;
            }
        }
        attr = node_fpa128m.Attributes ["RAWEnable"];
        if (attr != null)
        {
            if (Boolean.TryParse (attr.Value , out isParsed))
            {
                RAWEnable = isParsed;
            }
        }
        attr = node_fpa128m.Attributes ["MonitorEnable"];
        if (attr != null)
        {
            if (Boolean.TryParse (attr.Value , out isParsed))
            {
                this.MonitorEnable = isParsed;
            }
        }
        // Both sides of both lists are emptied first, so the loaded laws replace the current ones
        // instead of being added to them. If a container node is missing, its list ends up empty.
        this.ClearTxFocalLaws ();
        this.ClearRxFocalLaws ();

        XmlNode node_focal_laws_rx = node_fpa128m.SelectSingleNode ("FocalLawsRX");
        if (node_focal_laws_rx != null)
        {
            XmlNodeList list = node_focal_laws_rx.SelectNodes ("FPA128MFocalLaw");
            foreach (XmlNode root in list)
            {
                // Each law is deserialized before AddFocalLawRX, so the wrapper gets the filled-in
                // law. Its IndexId is then set from its position in the list.
                ivFPA128MFocalLaw fl = new ivFPA128MFocalLaw(this.m_driver);
                fl.DeSerialize (root);
                this.AddFocalLawRX (fl);
            }
        }

        XmlNode node_focal_laws_tx = node_fpa128m.SelectSingleNode("FocalLawsTX");
        if (node_focal_laws_tx != null)
        {
            XmlNodeList list = node_focal_laws_tx.SelectNodes("FPA128MFocalLaw");
            foreach (XmlNode root in list)
            {
                // TX laws load in the same way and are added through AddFocalLawTX so both TX
                // lists grow together.
                ivFPA128MFocalLaw fl = new ivFPA128MFocalLaw(this.m_driver);
                fl.DeSerialize(root);
                this.AddFocalLawTX(fl);
            }
        }
        // Each sub-object is handed the same setting node that Serialize wrote it under.
        m_focusing.DeSerialize (node_fpa128m);
        m_scan.DeSerialize (node_fpa128m);
        m_raw_ascan.DeSerialize (node_fpa128m);
        m_dac.DeSerialize (node_fpa128m);
        m_interface_gate.DeSerialize (node_fpa128m);
        m_ut_frame.DeSerialize (node_fpa128m);
        m_iir_filter.DeSerialize (node_fpa128m);
        m_iterative_filter.DeSerialize (node_fpa128m);
        m_mute.DeSerialize (node_fpa128m);
    }

    /// <summary>
    /// Only properties are changed here; nothing is programmed. A false return means the
    /// technique's enable flag (or both ACQ and Monitor for FW) was off, and its trigger flags were
    /// cleared. Techniques other than FW, AT and RAW fall through the switch and return true with
    /// nothing changed.
    /// </summary>
    public Boolean AdapToAcquisition(ivACQChannel channel, ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS source_trigger)
    {
        switch (channel.Technique)
        {
            case TechniqueType.FW:
                // With both flags off, every RX law's A-scan acquisition is turned off and the
                // A-scan trigger flags are set to zero. EnableUT follows ATEnable, so the frame
                // stays on while AT is in use.
                if (this.ACQEnable == false && this.MonitorEnable == false)
                {
                    foreach (ivFPA128MFocalLaw focal_law in m_focal_laws_rx)
                    {
                        focal_law.AcqASCAN.Enable = false;
                    }
                    this.UTFrame.EnableUT = ATEnable ;
                    UTFrame.AcqAscanTriggerFlags = 0 ;
                    return false;
                }
                // With ACQEnable on, the flags are source_trigger plus PRF2 whether or not
                // monitoring is on. With monitoring only, PRF2 is used alone.
                if (this.ACQEnable == true && this.MonitorEnable == false)
                {
                    this.UTFrame.AcqAscanTriggerFlags = source_trigger | ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
                }
                else if (this.ACQEnable == true && this.MonitorEnable == true)
                {
                    this.UTFrame.AcqAscanTriggerFlags = source_trigger | ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
                }
                else if (this.ACQEnable == false && this.MonitorEnable == true)
                {
                    this.UTFrame.AcqAscanTriggerFlags = ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
                }
                break;
            case TechniqueType.AT:
                    if (ATEnable == false)
                    {
                        foreach (ivFPA128MFocalLaw focal_law in m_focal_laws_rx)
                        {
                            for (int j = 0; j < focal_law.Gates.Count; j++)
                            {
                                // Only gates that are currently enabled are written, so gates
                                // already off are left untouched.
                                if (focal_law.Gates[j].Enable == true) focal_law.Gates[j].Enable = false;
                            }
                        }
                        UTFrame.ATTriggerFlags = 0;
                        return false;
                    }
                    // Enabled AT uses the caller's source flags combined with the PRF2 flag.
                    this.UTFrame.ATTriggerFlags = source_trigger | ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
                break;
            case TechniqueType.RAW:
                if (RAWEnable == false)
                {
                    this.RawSCAN.Enable = false;
                    UTFrame.EnableRAW = false ;
                    UTFrame.RawAscanTriggerFlags = 0;
                    return false;
                }
                // Enabled RAW uses the PRF2 flag alone; source_trigger is not added.
                UTFrame.RawAscanTriggerFlags = ivUTFrame.ivF1_PRF_VALIDATION_SOURCE_FLAGS.FSC_PRF2_FLAG;
                break;
        }
        return true;
    }
    
    /// <summary>
    /// Each DAC point time is multiplied by factor and rounded up. With factor 1.5, a time of 7
    /// becomes 10.5 and then 11. A factor of 0 sets every time to 0.
    /// </summary>
    public void UpdateFrequencyProperties(double factor)
    {
        for (UInt32 i = 0; i < this.DAC.PointsNumber; i++)
        {
            this.DAC.GetPoint(i).Time = (uint)Math.Ceiling(factor * this.DAC.GetPoint(i).Time);
        }
    }

    /// <summary>
    /// For each shot, the shot's RX laws give their relative pin range, moved by shot_index times
    /// RXChannelStep and merged with the range built so far. With RXChannelStep 4, shot 2 is moved
    /// by 8. The finished range is moved by 1 more. With zero shots, Empty is returned after that
    /// shift.
    /// </summary>
    public ivKernel.ivDataScan.ivDataPhasedArrayChannelRange GetRangeOfPinsUsedInRx()
    {
        ivF1Module m = this.F1Module;
        ivKernel.ivDataScan.ivDataPhasedArrayChannelRange chr = ivKernel.ivDataScan.ivDataPhasedArrayChannelRange.Empty;
        ivKernel.ivDataScan.ivDataPhasedArrayChannelRange chr2 = ivKernel.ivDataScan.ivDataPhasedArrayChannelRange.Empty;
        for (int shot_index = 0; shot_index < Scan.Shots; shot_index++)
        {
            foreach (ivFPA128MFocalLaw focal_law in GetRxFocaLawsOfShot(shot_index, true))
            {
                chr2 = focal_law.GetRelativeRangeOfPinsUsed();
                chr2.ApplyOffset(shot_index * Scan.RXChannelStep);
                chr2.AppendRange(chr);
                chr = chr2;
            }
        }
        chr.ApplyOffset(1);
        return chr;
    }
    
    /// <summary>
    /// This setting always reports physical channel 0 for TX.
    /// </summary>
    public override int GetTxModulePhysicalChannel ()
    {
        return 0;
    }

    /// <summary>
    /// This setting always reports physical channel 0 for RX.
    /// </summary>
    public override int GetRxModulePhysicalChannel ()
    {
        return 0;
    }

    /// <summary>
    /// num is the number of laws per shot: DynamicFocusingPoints when dynamic focusing is on,
    /// otherwise 1. num2 is the id stride per shot, and it is 0 unless the scan is linear. Example:
    /// 3 points, linear scan, FirstRXFocalLawId 10, shot 2 gives ids 16, 17 and 18. A non-linear
    /// scan gives 10, 11 and 12 for every shot. The laws come from the module by id, not from
    /// m_focal_laws_rx.
    /// </summary>
    private List<ivFPA128MFocalLaw> GetRxFocaLawsOfShot(int shotIndex, bool alsoDDF)
    {
        int num = (Focusing.DynamicFocusing ? ((int)Focusing.DynamicFocusingPoints) : 1);
        int num2 = ((Scan.Scan == WF1_FPA128M_SCAN_TYPE.WF1_FPA128M_LINEAR_SCAN) ? num : 0);
        int focalLawId = Scan.FirstRXFocalLawId + shotIndex * num2;
        ivFPA128M F1Module = (base.F1Module as ivFPA128M);
        List<ivFPA128MFocalLaw> list = new List<ivFPA128MFocalLaw>();
        for (int j = 0; j < num; j++)
        {
            list.Add(F1Module.GetFocalLawById(focalLawId + j));
        }
        return list;
    }

}

}
