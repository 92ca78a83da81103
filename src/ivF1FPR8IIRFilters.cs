using System.ComponentModel;

namespace ivF1
{
	/// <summary>
	/// Shows and edits the IIR filter of the active FPR8 receiver channel (see ivF1ReceiverIIRFilters).
	/// </summary>
	[ToolboxItem(false)]
	public class ivF1FPR8IIRFilters : ivF1ReceiverIIRFilters
	{
		public ivF1FPR8IIRFilters() : base(WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8)
		{
		}

		protected override object FilterOf(ivSetting setting)
		{
			return ((ivSettingFPR8)setting).IIRFilter;
		}

		/// <summary>
		/// Copies the channel's stored IIR settings into the controls.
		/// </summary>
		internal void RefreshFilters(ivF1PhysicalChannel channel)
		{
			// Other module types leave the panel exactly as it was.
			if (channel.SettingRX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8)
				return;

			ivIIRFilterFPR8 filter = ((ivSettingFPR8)channel.SettingRX).IIRFilter;
			ShowFilter(filter.Enable, filter.HighPass, filter.LowPass, filter.PassBand, filter.UpperFrequency, filter.LowerFrequency,
				filter.CentralFrequency, filter.Narrow, filter.Order, (int)filter.FilterType, filter.PassBandRipple);
		}
	}
}
