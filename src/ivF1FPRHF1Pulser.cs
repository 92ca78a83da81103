/*
 * Shows the TX on/off state of an FPRHF1 transmit setting on a rocker switch. RefreshPulser copies
 * TXOn from the channel's transmit setting, and EnableUI sets whether the switch is enabled. In
 * InitializeComponent the switch and its group box start hidden and disabled, and no switch event
 * is wired.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace ivF1
{
	/// <summary>
	/// Summary description for ivF1FPRHF1Pulser.
	/// </summary>	
	[ToolboxItem(false)]
	public class ivF1FPRHF1Pulser : MutGUIKernel.ivCustomizableFormatUserControl
	{
		//---------------------------------------------------------------------
		// Attributes
		//---------------------------------------------------------------------
		private ivF1 m_electronic_system;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox8;
		private NationalInstruments.UI.WindowsForms.Switch TXOnSwitch;

		//---------------------------------------------------------------------
		// Properties
		//---------------------------------------------------------------------
		public ivF1 ElectronicSystem
		{
			get
			{
				return m_electronic_system;
			}
			set
			{
				m_electronic_system = value;
			}
		}

		//---------------------------------------------------------------------
		// Constructors
		//---------------------------------------------------------------------
		public ivF1FPRHF1Pulser()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		//---------------------------------------------------------------------
		// Methodes
		//---------------------------------------------------------------------
		public void RefreshPulser(ivF1PhysicalChannel channel)
		{
			// For any other module type the switch keeps its previous value.
			if (channel.SettingTX.ModuleType != WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1)
			{
				return;
			}
			ivSettingFPRHF1 psetting = (ivSettingFPRHF1)channel.SettingTX;
			TXOnSwitch.Value = psetting.TXOn;
		}

		/// <summary>
		/// Only Enabled changes here; the switch stays hidden as set in InitializeComponent.
		/// </summary>
		public void EnableUI(bool enable)
		{
			TXOnSwitch.Enabled = enable;
		}

	
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			this.TXOnSwitch = new NationalInstruments.UI.WindowsForms.Switch();
			this.groupBox8.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.TXOnSwitch)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox8
			// 
			this.groupBox8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.groupBox8.Controls.Add(this.TXOnSwitch);
			this.groupBox8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBox8.ForeColor = System.Drawing.Color.White;
			this.groupBox8.Location = new System.Drawing.Point(3, 6);
			this.groupBox8.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupBox8.Size = new System.Drawing.Size(117, 104);
			this.groupBox8.TabIndex = 29;
			this.groupBox8.TabStop = false;
			this.groupBox8.Text = "TX";
			this.groupBox8.Visible = false;
			// 
			// TXOnSwitch
			// 
			this.TXOnSwitch.Caption = "TX";
			this.TXOnSwitch.CaptionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.TXOnSwitch.CaptionForeColor = System.Drawing.Color.White;
			this.TXOnSwitch.CaptionPosition = NationalInstruments.UI.CaptionPosition.Left;
			this.TXOnSwitch.CaptionVerticalOrientation = NationalInstruments.UI.VerticalCaptionOrientation.Center;
			this.TXOnSwitch.Enabled = false;
			this.TXOnSwitch.Location = new System.Drawing.Point(12, 13);
			this.TXOnSwitch.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.TXOnSwitch.Name = "TXOnSwitch";
			this.TXOnSwitch.OffColor = System.Drawing.Color.Black;
			this.TXOnSwitch.OnColor = System.Drawing.Color.YellowGreen;
			this.TXOnSwitch.Size = new System.Drawing.Size(97, 85);
			this.TXOnSwitch.SwitchStyle = NationalInstruments.UI.SwitchStyle.HorizontalRocker3D;
			this.TXOnSwitch.TabIndex = 11;
			this.TXOnSwitch.Visible = false;
			// 
			// ivF1FPRHF1Pulser
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.Controls.Add(this.groupBox8);
			this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.Name = "ivF1FPRHF1Pulser";
			this.Size = new System.Drawing.Size(129, 118);
			this.groupBox8.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.TXOnSwitch)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
