/*
 * A WinForms user control that shows one echo's position, amplitude and sample index inside a
 * titled group box laid out by InitializeComponent. Callers fill the fields through the setter
 * properties. When the sample editor's value changes, its AfterChangeValue handler raises
 * SampleEchoChanged with that value as an int. Writes through SampleEcho detach that handler
 * around the assignment, so they do not raise the event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NationalInstruments.Analysis;
using NationalInstruments;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using mutKernel;
using MutGUIKernel;
using WutKernel;
using WivF1;
using ivCommands;
using ivF1Commands;
using ivGUIKernel;
using ivKernel;

namespace ivF1
{
    public class ivF1EchoDataCalibration : ivCustomizableFormatUserControl
    {
        public delegate void SampleEchoChangedDelegate(int newValue);

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox GroupBoxEcho;
        private NationalInstruments.UI.WindowsForms.NumericEdit PositionEchoTextBox;
        private System.Windows.Forms.Label LabelUnit;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox AmplitudeEchoTextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private NationalInstruments.UI.WindowsForms.NumericEdit SampleEchoNumericUpDown;

        /// <summary>
        /// Backing delegate list for SampleEchoChanged; it is null while nobody is subscribed.
        /// </summary>
        private SampleEchoChangedDelegate eh;
        public event SampleEchoChangedDelegate SampleEchoChanged
        {
            add
            {
                SampleEchoChangedDelegate exhTemp, exhOld;
                exhOld = this.eh;
                // Compare-and-swap loop: it builds the combined list from a snapshot and retries
                // if another thread replaced eh in the meantime, so concurrent subscriptions are
                // not lost and no lock is needed.
                do
                {
                    exhTemp = exhOld;
                    SampleEchoChangedDelegate exhNew = (SampleEchoChangedDelegate)Delegate.Combine(exhTemp, value);
                    exhOld = System.Threading.Interlocked.CompareExchange(ref this.eh, exhNew, exhTemp);
                } while (exhOld != exhTemp);
            }
            remove
            {
                SampleEchoChangedDelegate exhTemp, exhOld;
                exhOld = this.eh;
                // Same retry pattern as add. Delegate.Remove returns the list unchanged when the
                // handler was never subscribed.
                do
                {
                    exhTemp = exhOld;
                    SampleEchoChangedDelegate exhNew = (SampleEchoChangedDelegate)Delegate.Remove(exhTemp, value);
                    exhOld = System.Threading.Interlocked.CompareExchange(ref this.eh, exhNew, exhTemp);
                } while (exhOld != exhTemp);
            }
        }
        
        public bool EnableGroup
        {
            // Write-only, and it toggles only the position editor; the sample and amplitude fields
            // keep their own Enabled state.
            set
            {
                if (PositionEchoTextBox.Enabled != value)
                    PositionEchoTextBox.Enabled = value;
            }
        }
        public string NameGroup
        {
            set { this.GroupBoxEcho.Text = value; }
        }
        public Color GroupColor
        {
            set { this.GroupBoxEcho.ForeColor = value; }
        }
        public string AmplitudeEcho
        { 
            get { return this.AmplitudeEchoTextBox.Text; }
            set { this.AmplitudeEchoTextBox.Text = value; }
        }
        public int SampleEcho
        {
            // Value is a double and the cast truncates, so 12.9 reads as 12.
            get { return (int)this.SampleEchoNumericUpDown.Value;  }
            set
            {
                // While the editor holds focus, the incoming value is dropped entirely and the
                // user's entry stays in place.
                if (!this.SampleEchoNumericUpDown.ContainsFocus)
                {
                    // Detaching first keeps this assignment from raising SampleEchoChanged; the
                    // handler is reattached right after.
                    this.SampleEchoNumericUpDown.AfterChangeValue -= new AfterChangeNumericValueEventHandler(SampleEchoNumericUpDown_AfterChangeValue);
                    this.SampleEchoNumericUpDown.Value = value;
                    this.SampleEchoNumericUpDown.AfterChangeValue += new AfterChangeNumericValueEventHandler(SampleEchoNumericUpDown_AfterChangeValue);
                }
            }
        }
        public string LabelUnitEcho
        {
            get { return this.LabelUnit.Text; }
            set { this.LabelUnit.Text = value; }
        }
        public string PositionEcho
        {
            get { return this.PositionEchoTextBox.Text; }
            set { this.PositionEchoTextBox.Text = value; }
        }

        #region Constructor
        public ivF1EchoDataCalibration()
        {
            InitializeComponent();
        }
        #endregion

        #region Echo Event
        private void SampleEchoNumericUpDown_AfterChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
        {
            // Passes the editor's current value, truncated to int, rather than reading the event
            // args.
            if (eh != null)
                eh((int)SampleEchoNumericUpDown.Value);
        }
        #endregion

        /// <summary>
        /// Disposes the designer's component container before the base control.
        /// </summary>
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
        /// The sample editor coerces entries into the range 0 to positive infinity. Every editor
        /// starts disabled, and the amplitude box is also read-only.
        /// </summary>
        private void InitializeComponent()
        {
            this.GroupBoxEcho = new System.Windows.Forms.GroupBox();
            this.SampleEchoNumericUpDown = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.PositionEchoTextBox = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.LabelUnit = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.AmplitudeEchoTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.GroupBoxEcho.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SampleEchoNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PositionEchoTextBox)).BeginInit();
            this.SuspendLayout();
            // 
            // GroupBoxEcho
            // 
            this.GroupBoxEcho.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.GroupBoxEcho.Controls.Add(this.SampleEchoNumericUpDown);
            this.GroupBoxEcho.Controls.Add(this.PositionEchoTextBox);
            this.GroupBoxEcho.Controls.Add(this.LabelUnit);
            this.GroupBoxEcho.Controls.Add(this.label7);
            this.GroupBoxEcho.Controls.Add(this.AmplitudeEchoTextBox);
            this.GroupBoxEcho.Controls.Add(this.label3);
            this.GroupBoxEcho.Controls.Add(this.label2);
            this.GroupBoxEcho.ForeColor = System.Drawing.Color.White;
            this.GroupBoxEcho.Location = new System.Drawing.Point(0, 0);
            this.GroupBoxEcho.Margin = new System.Windows.Forms.Padding(0);
            this.GroupBoxEcho.Name = "GroupBoxEcho";
            this.GroupBoxEcho.Padding = new System.Windows.Forms.Padding(5);
            this.GroupBoxEcho.Size = new System.Drawing.Size(220, 117);
            this.GroupBoxEcho.TabIndex = 28;
            this.GroupBoxEcho.TabStop = false;
            this.GroupBoxEcho.Text = "Echo 1";
            // 
            // SampleEchoNumericUpDown
            // 
            this.SampleEchoNumericUpDown.BackColor = System.Drawing.Color.Black;
            this.SampleEchoNumericUpDown.Enabled = false;
            this.SampleEchoNumericUpDown.ForeColor = System.Drawing.Color.White;
            this.SampleEchoNumericUpDown.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0");
            this.SampleEchoNumericUpDown.Location = new System.Drawing.Point(77, 83);
            this.SampleEchoNumericUpDown.Name = "SampleEchoNumericUpDown";
            this.SampleEchoNumericUpDown.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
            this.SampleEchoNumericUpDown.Range = new NationalInstruments.UI.Range(0D, double.PositiveInfinity);
            this.SampleEchoNumericUpDown.Size = new System.Drawing.Size(83, 26);
            this.SampleEchoNumericUpDown.TabIndex = 17;
            this.SampleEchoNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.SampleEchoNumericUpDown.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.SampleEchoNumericUpDown_AfterChangeValue);
            // 
            // PositionEchoTextBox
            // 
            this.PositionEchoTextBox.BackColor = System.Drawing.Color.Black;
            this.PositionEchoTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PositionEchoTextBox.Enabled = false;
            this.PositionEchoTextBox.ForeColor = System.Drawing.Color.Lime;
            this.PositionEchoTextBox.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateSimpleDoubleMode(3);
            this.PositionEchoTextBox.InteractionMode = NationalInstruments.UI.NumericEditInteractionModes.ArrowKeys;
            this.PositionEchoTextBox.Location = new System.Drawing.Point(77, 18);
            this.PositionEchoTextBox.Margin = new System.Windows.Forms.Padding(5);
            this.PositionEchoTextBox.Name = "PositionEchoTextBox";
            this.PositionEchoTextBox.OutOfRangeMode = NationalInstruments.UI.NumericOutOfRangeMode.CoerceToRange;
            this.PositionEchoTextBox.Size = new System.Drawing.Size(58, 26);
            this.PositionEchoTextBox.TabIndex = 16;
            this.PositionEchoTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.PositionEchoTextBox.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            // 
            // LabelUnit
            // 
            this.LabelUnit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.LabelUnit.ForeColor = System.Drawing.Color.White;
            this.LabelUnit.Location = new System.Drawing.Point(143, 17);
            this.LabelUnit.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.LabelUnit.Name = "LabelUnit";
            this.LabelUnit.Size = new System.Drawing.Size(69, 31);
            this.LabelUnit.TabIndex = 10;
            this.LabelUnit.Text = "samples";
            this.LabelUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(7, 85);
            this.label7.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(50, 16);
            this.label7.TabIndex = 4;
            this.label7.Text = "Sample";
            // 
            // AmplitudeEchoTextBox
            // 
            this.AmplitudeEchoTextBox.BackColor = System.Drawing.Color.Black;
            this.AmplitudeEchoTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.AmplitudeEchoTextBox.Enabled = false;
            this.AmplitudeEchoTextBox.ForeColor = System.Drawing.Color.Red;
            this.AmplitudeEchoTextBox.Location = new System.Drawing.Point(76, 50);
            this.AmplitudeEchoTextBox.Margin = new System.Windows.Forms.Padding(5);
            this.AmplitudeEchoTextBox.Name = "AmplitudeEchoTextBox";
            this.AmplitudeEchoTextBox.ReadOnly = true;
            this.AmplitudeEchoTextBox.Size = new System.Drawing.Size(59, 26);
            this.AmplitudeEchoTextBox.TabIndex = 3;
            this.AmplitudeEchoTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(5, 53);
            this.label3.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(67, 16);
            this.label3.TabIndex = 2;
            this.label3.Text = "Amplitude";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 20);
            this.label2.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(52, 16);
            this.label2.TabIndex = 0;
            this.label2.Text = "Position";
            // 
            // ivF1EchoDataCalibration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.GroupBoxEcho);
            this.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ivF1EchoDataCalibration";
            this.Size = new System.Drawing.Size(222, 119);
            this.GroupBoxEcho.ResumeLayout(false);
            this.GroupBoxEcho.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SampleEchoNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PositionEchoTextBox)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
      }
}
