namespace ivF1
{
	partial class ivF1MachinePositionControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.WCPCylindricalMachinePositionControl = new ivF1WCPCylindricalMachinePositionControl();
			this.MainPanel = new System.Windows.Forms.Panel();
			this.MainPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// WCPCylindricalMachinePositionControl
			// 
			this.WCPCylindricalMachinePositionControl.AngularUnit = null;
			this.WCPCylindricalMachinePositionControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.WCPCylindricalMachinePositionControl.ElectronicSystem = null;
			this.WCPCylindricalMachinePositionControl.LengthUnit = null;
			this.WCPCylindricalMachinePositionControl.Location = new System.Drawing.Point(3, 3);
			this.WCPCylindricalMachinePositionControl.Name = "WCPCylindricalMachinePositionControl";
			this.WCPCylindricalMachinePositionControl.RhoPosition = 0F;
			this.WCPCylindricalMachinePositionControl.Size = new System.Drawing.Size(278, 160);
			this.WCPCylindricalMachinePositionControl.TabIndex = 0;
			this.WCPCylindricalMachinePositionControl.ThetaPosition = 0F;
			this.WCPCylindricalMachinePositionControl.ZetaPosition = 0F;
			// 
			// MainPanel
			// 
			this.MainPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.MainPanel.Controls.Add(this.WCPCylindricalMachinePositionControl);
			this.MainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MainPanel.Location = new System.Drawing.Point(0, 0);
			this.MainPanel.Name = "MainPanel";
			this.MainPanel.Size = new System.Drawing.Size(744, 472);
			this.MainPanel.TabIndex = 1;
			// 
			// ivF1MachinePositionControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.MainPanel);
			this.Name = "ivF1MachinePositionControl";
			this.Size = new System.Drawing.Size(744, 472);
			this.VisibleChanged += new System.EventHandler(this.OnVisibleChanged);
			this.MainPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private ivF1WCPCylindricalMachinePositionControl WCPCylindricalMachinePositionControl;
		private System.Windows.Forms.Panel MainPanel;

	}
}
