using System.ComponentModel;

using WivF1;

namespace ivF1
{
	/// <summary>
	/// T.C.G. (DAC) curve of the active FPR8 receiver channel (see ivF1ReceiverDAC).
	/// </summary>
	[ToolboxItem(false)]
	public class ivF1FPR8DAC : ivF1ReceiverDAC
	{
		public ivF1FPR8DAC() : base(WF1_MODULE_TYPE.WF1_MODULE_FPR8)
		{
		}

		protected override ivF1DAC DACOf(ivSetting setting)
		{
			return ((ivSettingFPR8)setting).DAC;
		}

		protected override ivF1ACQAscan AcqASCANOf(ivF1PhysicalChannel channel)
		{
			return ((ivSettingFPR8)channel.SettingRX).AcqASCAN;
		}
	}
}
