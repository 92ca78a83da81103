using System.ComponentModel;
using System.Windows;
using ivKernel;
namespace ivF1
  {
  partial class ivF1WCPCylindricalMachinePositionControl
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
      if (disposing && (components != null))
        {
        components.Dispose();
        }
      base.Dispose(disposing);
      }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
      {
      this.CylindricalCoordinatesGroupBox = new System.Windows.Forms.GroupBox();
      this.EncoderGroupBox = new System.Windows.Forms.GroupBox();
      this.ZetaValueTextBox = new System.Windows.Forms.TextBox();
      this.ZetaLabel = new System.Windows.Forms.Label();
      this.ThetaValueTextBox = new System.Windows.Forms.TextBox();
      this.ThetaLabel = new System.Windows.Forms.Label();
      this.RhoValueTextBox = new System.Windows.Forms.TextBox();
      this.RhoLabel = new System.Windows.Forms.Label();
      this.CylindricalCoordinatesGroupBox.SuspendLayout();
      this.EncoderGroupBox.SuspendLayout();
      this.SuspendLayout();
      // 
      // CylindricalCoordinatesGroupBox
      // 
      this.CylindricalCoordinatesGroupBox.Controls.Add(this.EncoderGroupBox);
      this.CylindricalCoordinatesGroupBox.ForeColor = System.Drawing.Color.White;
      this.CylindricalCoordinatesGroupBox.Location = new System.Drawing.Point(3, 3);
      this.CylindricalCoordinatesGroupBox.Name = "CylindricalCoordinatesGroupBox";
      this.CylindricalCoordinatesGroupBox.Size = new System.Drawing.Size(267, 154);
      this.CylindricalCoordinatesGroupBox.TabIndex = 0;
      this.CylindricalCoordinatesGroupBox.TabStop = false;
      this.CylindricalCoordinatesGroupBox.Text = "TCP (Cylindrical)";
      // 
      // EncoderGroupBox
      // 
      this.EncoderGroupBox.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.EncoderGroupBox.Controls.Add(this.ZetaValueTextBox);
      this.EncoderGroupBox.Controls.Add(this.ZetaLabel);
      this.EncoderGroupBox.Controls.Add(this.ThetaValueTextBox);
      this.EncoderGroupBox.Controls.Add(this.ThetaLabel);
      this.EncoderGroupBox.Controls.Add(this.RhoValueTextBox);
      this.EncoderGroupBox.Controls.Add(this.RhoLabel);
      this.EncoderGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.EncoderGroupBox.ForeColor = System.Drawing.Color.White;
      this.EncoderGroupBox.Location = new System.Drawing.Point(6, 19);
      this.EncoderGroupBox.Name = "EncoderGroupBox";
      this.EncoderGroupBox.Size = new System.Drawing.Size(255, 129);
      this.EncoderGroupBox.TabIndex = 3;
      this.EncoderGroupBox.TabStop = false;
      this.EncoderGroupBox.Text = "Position";
      // 
      // ZetaValueTextBox
      // 
      this.ZetaValueTextBox.BackColor = System.Drawing.Color.Black;
      this.ZetaValueTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.ZetaValueTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.ZetaValueTextBox.ForeColor = System.Drawing.Color.Lime;
      this.ZetaValueTextBox.Location = new System.Drawing.Point(100, 91);
      this.ZetaValueTextBox.Name = "ZetaValueTextBox";
      this.ZetaValueTextBox.ReadOnly = true;
      this.ZetaValueTextBox.Size = new System.Drawing.Size(129, 26);
      this.ZetaValueTextBox.TabIndex = 9;
      this.ZetaValueTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // ZetaLabel
      // 
      this.ZetaLabel.AutoSize = true;
      this.ZetaLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.ZetaLabel.Location = new System.Drawing.Point(11, 95);
      this.ZetaLabel.Name = "ZetaLabel";
      this.ZetaLabel.Size = new System.Drawing.Size(42, 20);
      this.ZetaLabel.TabIndex = 8;
      this.ZetaLabel.Text = "Zeta";
      // 
      // ThetaValueTextBox
      // 
      this.ThetaValueTextBox.BackColor = System.Drawing.Color.Black;
      this.ThetaValueTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.ThetaValueTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.ThetaValueTextBox.ForeColor = System.Drawing.Color.Lime;
      this.ThetaValueTextBox.Location = new System.Drawing.Point(99, 57);
      this.ThetaValueTextBox.Name = "ThetaValueTextBox";
      this.ThetaValueTextBox.ReadOnly = true;
      this.ThetaValueTextBox.Size = new System.Drawing.Size(129, 26);
      this.ThetaValueTextBox.TabIndex = 7;
      this.ThetaValueTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // ThetaLabel
      // 
      this.ThetaLabel.AutoSize = true;
      this.ThetaLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.ThetaLabel.Location = new System.Drawing.Point(10, 61);
      this.ThetaLabel.Name = "ThetaLabel";
      this.ThetaLabel.Size = new System.Drawing.Size(21, 20);
      this.ThetaLabel.TabIndex = 6;
      this.ThetaLabel.Text = "Θ";
      // 
      // RhoValueTextBox
      // 
      this.RhoValueTextBox.BackColor = System.Drawing.Color.Black;
      this.RhoValueTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.RhoValueTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.RhoValueTextBox.ForeColor = System.Drawing.Color.Lime;
      this.RhoValueTextBox.Location = new System.Drawing.Point(99, 25);
      this.RhoValueTextBox.Name = "RhoValueTextBox";
      this.RhoValueTextBox.ReadOnly = true;
      this.RhoValueTextBox.Size = new System.Drawing.Size(129, 26);
      this.RhoValueTextBox.TabIndex = 5;
      this.RhoValueTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // RhoLabel
      // 
      this.RhoLabel.AutoSize = true;
      this.RhoLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.RhoLabel.Location = new System.Drawing.Point(10, 29);
      this.RhoLabel.Name = "RhoLabel";
      this.RhoLabel.Size = new System.Drawing.Size(39, 20);
      this.RhoLabel.TabIndex = 4;
      this.RhoLabel.Text = "Rho";
      // 
      // ivF1WCPCylindricalMachinePositionControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.Controls.Add(this.CylindricalCoordinatesGroupBox);
      this.Name = "ivF1WCPCylindricalMachinePositionControl";
      this.Size = new System.Drawing.Size(278, 160);
      this.CylindricalCoordinatesGroupBox.ResumeLayout(false);
      this.EncoderGroupBox.ResumeLayout(false);
      this.EncoderGroupBox.PerformLayout();
      this.ResumeLayout(false);

      }

    #endregion

    private System.Windows.Forms.GroupBox CylindricalCoordinatesGroupBox;
    private System.Windows.Forms.GroupBox EncoderGroupBox;
    private System.Windows.Forms.TextBox ZetaValueTextBox;
    private System.Windows.Forms.Label ZetaLabel;
    private System.Windows.Forms.TextBox ThetaValueTextBox;
    private System.Windows.Forms.Label ThetaLabel;
    private System.Windows.Forms.TextBox RhoValueTextBox;
    private System.Windows.Forms.Label RhoLabel;
    }
  }
