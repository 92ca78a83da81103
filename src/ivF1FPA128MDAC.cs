using System.ComponentModel;

using WivF1;

namespace ivF1
{
	/// <summary>
	/// T.C.G. (DAC) curve of the active FPA128M receiver channel (see ivF1ReceiverDAC). Depths
	/// come from the active focal law: its FW channel, else its AT channel, and its A-scan start.
	/// </summary>
	[ToolboxItem(false)]
	public class ivF1FPA128MDAC : ivF1ReceiverDAC
	{
		public ivF1FPA128MDAC() : base(WF1_MODULE_TYPE.WF1_MODULE_FPA128M)
		{
		}

		protected override ivF1DAC DACOf(ivSetting setting)
		{
			return ((ivSettingFPA128M)setting).DAC;
		}

		// The focal law's A-scan start is taken away so the depth counts from the first displayed
		// sample, as the TCG point commands do.
		protected override ivF1ACQAscan AcqASCANOf(ivF1PhysicalChannel channel)
		{
			return channel.ActiveFocalLaw.FocalLaw.AcqASCAN;
		}

		// No law, or a law with neither channel, leaves the controls untouched.
		protected override ivF1Channel DepthChannelOf(ivF1FocalLaw law)
		{
			if (law == null)
				return null;
			if (law.ChannelFW != null)
				return law.ChannelFW;
			return law.ChannelAT;
		}
	}
}
