using System.ComponentModel;

using WivF1;

namespace ivF1
{
	/// <summary>
	/// T.C.G. (DAC) curve of the active FPR8A receiver channel (see ivF1ReceiverDAC).
	/// </summary>
	[ToolboxItem(false)]
	public class ivF1FPR8ADAC : ivF1ReceiverDAC
	{
		public ivF1FPR8ADAC() : base(WF1_MODULE_TYPE.WF1_MODULE_FPR8A)
		{
		}

		protected override ivF1DAC DACOf(ivSetting setting)
		{
			return ((ivSettingFPR8A)setting).DAC;
		}

		protected override ivF1ACQAscan AcqASCANOf(ivF1PhysicalChannel channel)
		{
			return ((ivSettingFPR8A)channel.SettingRX).AcqASCAN;
		}
	}
}
