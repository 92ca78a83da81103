using System.ComponentModel;
using System.Windows.Forms;
using ivF1;
using NationalInstruments.UI;

namespace ivF1
{
    partial class ivF1IIRFilterControl
    {
        /// <summary> 
        /// Variable del diseñador requerida.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben eliminar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de componentes

        /// <summary> 
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_tool_strip_container = new System.Windows.Forms.ToolStripContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.MaximumTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.TextBoxCursorDifference = new System.Windows.Forms.TextBox();
            this.LabelCursorDifference = new System.Windows.Forms.Label();
            this.TextBoxCursor2 = new System.Windows.Forms.TextBox();
            this.LabelCursor2 = new System.Windows.Forms.Label();
            this.TextBoxCursor1 = new System.Windows.Forms.TextBox();
            this.LabelCursor1 = new System.Windows.Forms.Label();
            this.FFT = new MutGUIKernel.FFTControl();
            this.scatterPlot1 = new NationalInstruments.UI.ScatterPlot();
            this.xAxis1 = new NationalInstruments.UI.XAxis();
            this.yAxis1 = new NationalInstruments.UI.YAxis();
            this.panel2 = new System.Windows.Forms.Panel();
            this.ChannelBandWidthNumericEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.ChannelBandWidthTextBox = new System.Windows.Forms.TextBox();
            this.BandWidthNumericEdit = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.BandWidthTextBox = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.UpperFrequencyTextBox = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.LowerFrequencyTextBox = new System.Windows.Forms.TextBox();
            this.UnitsEndLabel = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.EndSignalTextBox = new System.Windows.Forms.TextBox();
            this.UnitsStartLabel = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.StartSignalTextBox = new System.Windows.Forms.TextBox();
            this.m_toolbar = new System.Windows.Forms.ToolStrip();
            this.m_channel_combobox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.SpectrumTypeComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.SpectrumScalingComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.SpectrumDisplayComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            this.FrequencyAxisTypeComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel5 = new System.Windows.Forms.ToolStripLabel();
            this.AmplitudeAxisTypeComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel6 = new System.Windows.Forms.ToolStripLabel();
            this.ProcessStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.ShowFilterButton = new System.Windows.Forms.ToolStripButton();
            this.FreezeSignalButton = new System.Windows.Forms.ToolStripButton();
            this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_tool_strip_container.ContentPanel.SuspendLayout();
            this.m_tool_strip_container.LeftToolStripPanel.SuspendLayout();
            this.m_tool_strip_container.TopToolStripPanel.SuspendLayout();
            this.m_tool_strip_container.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FFT)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ChannelBandWidthNumericEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BandWidthNumericEdit)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.m_toolbar.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tool_strip_container
            // 
            this.m_tool_strip_container.BottomToolStripPanelVisible = false;
            // 
            // m_tool_strip_container.ContentPanel
            // 
            this.m_tool_strip_container.ContentPanel.Controls.Add(this.tableLayoutPanel1);
            this.m_tool_strip_container.ContentPanel.Size = new System.Drawing.Size(963, 421);
            this.m_tool_strip_container.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // m_tool_strip_container.LeftToolStripPanel
            // 
            this.m_tool_strip_container.LeftToolStripPanel.Controls.Add(this.m_toolbar);
            this.m_tool_strip_container.Location = new System.Drawing.Point(0, 0);
            this.m_tool_strip_container.Margin = new System.Windows.Forms.Padding(0);
            this.m_tool_strip_container.Name = "m_tool_strip_container";
            this.m_tool_strip_container.Size = new System.Drawing.Size(963, 449);
            this.m_tool_strip_container.TabIndex = 0;
            this.m_tool_strip_container.Text = "toolStripContainer1";
            // 
            // m_tool_strip_container.TopToolStripPanel
            // 
            this.m_tool_strip_container.TopToolStripPanel.BackColor = System.Drawing.Color.Black;
            this.m_tool_strip_container.TopToolStripPanel.Controls.Add(this.toolStrip1);
            this.m_tool_strip_container.TopToolStripPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Black;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.FFT, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.ForeColor = System.Drawing.Color.Lime;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 56F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(963, 421);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Controls.Add(this.MaximumTextBox);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.TextBoxCursorDifference);
            this.panel1.Controls.Add(this.LabelCursorDifference);
            this.panel1.Controls.Add(this.TextBoxCursor2);
            this.panel1.Controls.Add(this.LabelCursor2);
            this.panel1.Controls.Add(this.TextBoxCursor1);
            this.panel1.Controls.Add(this.LabelCursor1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 385);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(963, 36);
            this.panel1.TabIndex = 3;
            // 
            // MaximumTextBox
            // 
            this.MaximumTextBox.BackColor = System.Drawing.Color.Black;
            this.MaximumTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.MaximumTextBox.CausesValidation = false;
            this.MaximumTextBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.MaximumTextBox.Enabled = false;
            this.MaximumTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximumTextBox.ForeColor = System.Drawing.Color.Red;
            this.MaximumTextBox.Location = new System.Drawing.Point(430, 7);
            this.MaximumTextBox.Name = "MaximumTextBox";
            this.MaximumTextBox.ReadOnly = true;
            this.MaximumTextBox.Size = new System.Drawing.Size(98, 20);
            this.MaximumTextBox.TabIndex = 11;
            this.MaximumTextBox.TabStop = false;
            this.MaximumTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Black;
            this.label3.Cursor = System.Windows.Forms.Cursors.Default;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Red;
            this.label3.Location = new System.Drawing.Point(373, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(51, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Maximum";
            // 
            // TextBoxCursorDifference
            // 
            this.TextBoxCursorDifference.BackColor = System.Drawing.Color.Black;
            this.TextBoxCursorDifference.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxCursorDifference.CausesValidation = false;
            this.TextBoxCursorDifference.Cursor = System.Windows.Forms.Cursors.Default;
            this.TextBoxCursorDifference.Enabled = false;
            this.TextBoxCursorDifference.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TextBoxCursorDifference.ForeColor = System.Drawing.Color.Lime;
            this.TextBoxCursorDifference.Location = new System.Drawing.Point(271, 7);
            this.TextBoxCursorDifference.Name = "TextBoxCursorDifference";
            this.TextBoxCursorDifference.ReadOnly = true;
            this.TextBoxCursorDifference.Size = new System.Drawing.Size(98, 20);
            this.TextBoxCursorDifference.TabIndex = 5;
            this.TextBoxCursorDifference.TabStop = false;
            this.TextBoxCursorDifference.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabelCursorDifference
            // 
            this.LabelCursorDifference.AutoSize = true;
            this.LabelCursorDifference.BackColor = System.Drawing.Color.Black;
            this.LabelCursorDifference.Cursor = System.Windows.Forms.Cursors.Default;
            this.LabelCursorDifference.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelCursorDifference.ForeColor = System.Drawing.Color.Lime;
            this.LabelCursorDifference.Location = new System.Drawing.Point(252, 9);
            this.LabelCursorDifference.Name = "LabelCursorDifference";
            this.LabelCursorDifference.Size = new System.Drawing.Size(15, 13);
            this.LabelCursorDifference.TabIndex = 4;
            this.LabelCursorDifference.Text = "D";
            // 
            // TextBoxCursor2
            // 
            this.TextBoxCursor2.BackColor = System.Drawing.Color.Black;
            this.TextBoxCursor2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxCursor2.CausesValidation = false;
            this.TextBoxCursor2.Cursor = System.Windows.Forms.Cursors.Default;
            this.TextBoxCursor2.Enabled = false;
            this.TextBoxCursor2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TextBoxCursor2.ForeColor = System.Drawing.Color.Orange;
            this.TextBoxCursor2.Location = new System.Drawing.Point(150, 7);
            this.TextBoxCursor2.Name = "TextBoxCursor2";
            this.TextBoxCursor2.ReadOnly = true;
            this.TextBoxCursor2.Size = new System.Drawing.Size(98, 20);
            this.TextBoxCursor2.TabIndex = 3;
            this.TextBoxCursor2.TabStop = false;
            this.TextBoxCursor2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabelCursor2
            // 
            this.LabelCursor2.AutoSize = true;
            this.LabelCursor2.BackColor = System.Drawing.Color.Black;
            this.LabelCursor2.Cursor = System.Windows.Forms.Cursors.Default;
            this.LabelCursor2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelCursor2.ForeColor = System.Drawing.Color.Orange;
            this.LabelCursor2.Location = new System.Drawing.Point(126, 9);
            this.LabelCursor2.Name = "LabelCursor2";
            this.LabelCursor2.Size = new System.Drawing.Size(20, 13);
            this.LabelCursor2.TabIndex = 2;
            this.LabelCursor2.Text = "C2";
            // 
            // TextBoxCursor1
            // 
            this.TextBoxCursor1.BackColor = System.Drawing.Color.Black;
            this.TextBoxCursor1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxCursor1.CausesValidation = false;
            this.TextBoxCursor1.Cursor = System.Windows.Forms.Cursors.Default;
            this.TextBoxCursor1.Enabled = false;
            this.TextBoxCursor1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TextBoxCursor1.ForeColor = System.Drawing.Color.Red;
            this.TextBoxCursor1.Location = new System.Drawing.Point(23, 7);
            this.TextBoxCursor1.Name = "TextBoxCursor1";
            this.TextBoxCursor1.ReadOnly = true;
            this.TextBoxCursor1.Size = new System.Drawing.Size(98, 20);
            this.TextBoxCursor1.TabIndex = 1;
            this.TextBoxCursor1.TabStop = false;
            this.TextBoxCursor1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabelCursor1
            // 
            this.LabelCursor1.AutoSize = true;
            this.LabelCursor1.BackColor = System.Drawing.Color.Black;
            this.LabelCursor1.Cursor = System.Windows.Forms.Cursors.Default;
            this.LabelCursor1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelCursor1.ForeColor = System.Drawing.Color.Red;
            this.LabelCursor1.Location = new System.Drawing.Point(3, 9);
            this.LabelCursor1.Name = "LabelCursor1";
            this.LabelCursor1.Size = new System.Drawing.Size(20, 13);
            this.LabelCursor1.TabIndex = 0;
            this.LabelCursor1.Text = "C1";
            // 
            // FFT
            // 
            this.FFT.Border = NationalInstruments.UI.Border.None;
            this.FFT.Caption = "FFT";
            this.FFT.CaptionVisible = false;
            this.FFT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FFT.ImmediateUpdates = true;
            this.FFT.InteractionMode = NationalInstruments.UI.GraphInteractionModes.ZoomX | NationalInstruments.UI.GraphInteractionModes.ZoomY | NationalInstruments.UI.GraphInteractionModes.ZoomAroundPoint | NationalInstruments.UI.GraphInteractionModes.PanX | NationalInstruments.UI.GraphInteractionModes.PanY | NationalInstruments.UI.GraphInteractionModes.DragCursor | NationalInstruments.UI.GraphInteractionModes.DragAnnotationCaption | NationalInstruments.UI.GraphInteractionModes.EditRange;
            this.FFT.Location = new System.Drawing.Point(3, 95);
            this.FFT.Name = "FFT";
            this.FFT.PlotAreaBorder = NationalInstruments.UI.Border.Solid;
            this.FFT.Size = new System.Drawing.Size(957, 287);
            this.FFT.TabIndex = 4;
            this.FFT.UseColorGenerator = true;
            this.FFT.XAxes.AddRange(new NationalInstruments.UI.XAxis[] {
            this.xAxis1});
            this.FFT.YAxes.AddRange(new NationalInstruments.UI.YAxis[] {
            this.yAxis1});
            this.FFT.ZoomAnimation = false;
            this.FFT.PlotAreaMouseWheel += new System.Windows.Forms.MouseEventHandler(this.OnPlotAreaMouseWheel);
            // 
            // scatterPlot1
            // 
            this.scatterPlot1.ToolTipsEnabled = true;
            this.scatterPlot1.XAxis = this.xAxis1;
            this.scatterPlot1.YAxis = this.yAxis1;
            // 
            // xAxis1
            // 
            this.xAxis1.Caption = "Frequency MHz";
            this.xAxis1.EditRangeNumericFormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0.0 MHz");
            this.xAxis1.MajorDivisions.GridVisible = true;
            this.xAxis1.MinorDivisions.GridVisible = true;
            this.xAxis1.Mode = NationalInstruments.UI.AxisMode.Fixed;
            // 
            // yAxis1
            // 
            this.yAxis1.Caption = "Amplitude dB";
            this.yAxis1.MajorDivisions.GridVisible = true;
            this.yAxis1.MinorDivisions.GridVisible = true;
            this.yAxis1.Mode = NationalInstruments.UI.AxisMode.Fixed;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.ChannelBandWidthNumericEdit);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.ChannelBandWidthTextBox);
            this.panel2.Controls.Add(this.BandWidthNumericEdit);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.BandWidthTextBox);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(957, 30);
            this.panel2.TabIndex = 5;
            // 
            // ChannelBandWidthNumericEdit
            // 
            this.ChannelBandWidthNumericEdit.BackColor = System.Drawing.Color.Black;
            this.ChannelBandWidthNumericEdit.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
            this.ChannelBandWidthNumericEdit.ForeColor = System.Drawing.Color.Lime;
            this.ChannelBandWidthNumericEdit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0 dB");
            this.ChannelBandWidthNumericEdit.Location = new System.Drawing.Point(611, 3);
            this.ChannelBandWidthNumericEdit.Name = "ChannelBandWidthNumericEdit";
            this.ChannelBandWidthNumericEdit.Range = new NationalInstruments.UI.Range(-80, 0);
            this.ChannelBandWidthNumericEdit.Size = new System.Drawing.Size(63, 20);
            this.ChannelBandWidthNumericEdit.TabIndex = 12;
            this.ChannelBandWidthNumericEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ChannelBandWidthNumericEdit.Value = -3D;
            this.ChannelBandWidthNumericEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnChannelBandWidthAfterChangeValue);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Black;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Lime;
            this.label4.Location = new System.Drawing.Point(339, 7);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(99, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Channel Bandwidth";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Black;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.Lime;
            this.label5.Location = new System.Drawing.Point(548, 7);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(57, 13);
            this.label5.TabIndex = 13;
            this.label5.Text = "Reference";
            // 
            // ChannelBandWidthTextBox
            // 
            this.ChannelBandWidthTextBox.BackColor = System.Drawing.Color.Black;
            this.ChannelBandWidthTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ChannelBandWidthTextBox.CausesValidation = false;
            this.ChannelBandWidthTextBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.ChannelBandWidthTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ChannelBandWidthTextBox.ForeColor = System.Drawing.Color.Lime;
            this.ChannelBandWidthTextBox.Location = new System.Drawing.Point(444, 3);
            this.ChannelBandWidthTextBox.Name = "ChannelBandWidthTextBox";
            this.ChannelBandWidthTextBox.ReadOnly = true;
            this.ChannelBandWidthTextBox.Size = new System.Drawing.Size(98, 20);
            this.ChannelBandWidthTextBox.TabIndex = 11;
            this.ChannelBandWidthTextBox.TabStop = false;
            this.ChannelBandWidthTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // BandWidthNumericEdit
            // 
            this.BandWidthNumericEdit.BackColor = System.Drawing.Color.Black;
            this.BandWidthNumericEdit.CoercionMode = NationalInstruments.UI.NumericCoercionMode.ToInterval;
            this.BandWidthNumericEdit.ForeColor = System.Drawing.Color.Yellow;
            this.BandWidthNumericEdit.FormatMode = NationalInstruments.UI.NumericFormatMode.CreateGenericMode("0 dB");
            this.BandWidthNumericEdit.Location = new System.Drawing.Point(258, 3);
            this.BandWidthNumericEdit.Name = "BandWidthNumericEdit";
            this.BandWidthNumericEdit.Range = new NationalInstruments.UI.Range(-80, 0);
            this.BandWidthNumericEdit.Size = new System.Drawing.Size(63, 20);
            this.BandWidthNumericEdit.TabIndex = 8;
            this.BandWidthNumericEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.BandWidthNumericEdit.Value = -3D;
            this.BandWidthNumericEdit.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.OnBandWidthAfterChangeValue);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Black;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Yellow;
            this.label1.Location = new System.Drawing.Point(4, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Filter Bandwidth";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Black;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Yellow;
            this.label2.Location = new System.Drawing.Point(195, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Reference";
            // 
            // BandWidthTextBox
            // 
            this.BandWidthTextBox.BackColor = System.Drawing.Color.Black;
            this.BandWidthTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.BandWidthTextBox.CausesValidation = false;
            this.BandWidthTextBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.BandWidthTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BandWidthTextBox.ForeColor = System.Drawing.Color.Yellow;
            this.BandWidthTextBox.Location = new System.Drawing.Point(91, 3);
            this.BandWidthTextBox.Name = "BandWidthTextBox";
            this.BandWidthTextBox.ReadOnly = true;
            this.BandWidthTextBox.Size = new System.Drawing.Size(98, 20);
            this.BandWidthTextBox.TabIndex = 7;
            this.BandWidthTextBox.TabStop = false;
            this.BandWidthTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.UpperFrequencyTextBox);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.LowerFrequencyTextBox);
            this.groupBox1.Controls.Add(this.UnitsEndLabel);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.EndSignalTextBox);
            this.groupBox1.Controls.Add(this.UnitsStartLabel);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.StartSignalTextBox);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Location = new System.Drawing.Point(3, 39);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(957, 50);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Filter Window";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.BackColor = System.Drawing.Color.Black;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.ForeColor = System.Drawing.Color.Fuchsia;
            this.label13.Location = new System.Drawing.Point(320, 22);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(36, 13);
            this.label13.TabIndex = 25;
            this.label13.Text = "Lower";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.Color.Black;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.ForeColor = System.Drawing.Color.Fuchsia;
            this.label10.Location = new System.Drawing.Point(581, 22);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(27, 13);
            this.label10.TabIndex = 24;
            this.label10.Text = "Mhz";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = System.Drawing.Color.Black;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.ForeColor = System.Drawing.Color.Fuchsia;
            this.label11.Location = new System.Drawing.Point(468, 22);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(36, 13);
            this.label11.TabIndex = 22;
            this.label11.Text = "Upper";
            // 
            // UpperFrequencyTextBox
            // 
            this.UpperFrequencyTextBox.BackColor = System.Drawing.Color.Black;
            this.UpperFrequencyTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.UpperFrequencyTextBox.CausesValidation = false;
            this.UpperFrequencyTextBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.UpperFrequencyTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UpperFrequencyTextBox.ForeColor = System.Drawing.Color.Fuchsia;
            this.UpperFrequencyTextBox.Location = new System.Drawing.Point(510, 20);
            this.UpperFrequencyTextBox.Name = "UpperFrequencyTextBox";
            this.UpperFrequencyTextBox.Size = new System.Drawing.Size(67, 20);
            this.UpperFrequencyTextBox.TabIndex = 23;
            this.UpperFrequencyTextBox.TabStop = false;
            this.UpperFrequencyTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.UpperFrequencyTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.UpperFrequencyTextBox_KeyDown);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.BackColor = System.Drawing.Color.Black;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.ForeColor = System.Drawing.Color.Fuchsia;
            this.label12.Location = new System.Drawing.Point(433, 22);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(27, 13);
            this.label12.TabIndex = 21;
            this.label12.Text = "Mhz";
            // 
            // LowerFrequencyTextBox
            // 
            this.LowerFrequencyTextBox.BackColor = System.Drawing.Color.Black;
            this.LowerFrequencyTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LowerFrequencyTextBox.CausesValidation = false;
            this.LowerFrequencyTextBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.LowerFrequencyTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LowerFrequencyTextBox.ForeColor = System.Drawing.Color.Fuchsia;
            this.LowerFrequencyTextBox.Location = new System.Drawing.Point(360, 20);
            this.LowerFrequencyTextBox.Name = "LowerFrequencyTextBox";
            this.LowerFrequencyTextBox.Size = new System.Drawing.Size(67, 20);
            this.LowerFrequencyTextBox.TabIndex = 20;
            this.LowerFrequencyTextBox.TabStop = false;
            this.LowerFrequencyTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.LowerFrequencyTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LowerFrequencyTextBox_KeyDown);
            // 
            // UnitsEndLabel
            // 
            this.UnitsEndLabel.AutoSize = true;
            this.UnitsEndLabel.BackColor = System.Drawing.Color.Black;
            this.UnitsEndLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UnitsEndLabel.ForeColor = System.Drawing.Color.White;
            this.UnitsEndLabel.Location = new System.Drawing.Point(271, 22);
            this.UnitsEndLabel.Name = "UnitsEndLabel";
            this.UnitsEndLabel.Size = new System.Drawing.Size(29, 13);
            this.UnitsEndLabel.TabIndex = 19;
            this.UnitsEndLabel.Text = "units";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Black;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = System.Drawing.Color.White;
            this.label9.Location = new System.Drawing.Point(166, 22);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(26, 13);
            this.label9.TabIndex = 17;
            this.label9.Text = "End";
            // 
            // EndSignalTextBox
            // 
            this.EndSignalTextBox.BackColor = System.Drawing.Color.Black;
            this.EndSignalTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.EndSignalTextBox.CausesValidation = false;
            this.EndSignalTextBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.EndSignalTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EndSignalTextBox.ForeColor = System.Drawing.Color.White;
            this.EndSignalTextBox.Location = new System.Drawing.Point(198, 20);
            this.EndSignalTextBox.Name = "EndSignalTextBox";
            this.EndSignalTextBox.Size = new System.Drawing.Size(67, 20);
            this.EndSignalTextBox.TabIndex = 18;
            this.EndSignalTextBox.TabStop = false;
            this.EndSignalTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.EndSignalTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EndSignalTextBox_KeyDown);
            // 
            // UnitsStartLabel
            // 
            this.UnitsStartLabel.AutoSize = true;
            this.UnitsStartLabel.BackColor = System.Drawing.Color.Black;
            this.UnitsStartLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UnitsStartLabel.ForeColor = System.Drawing.Color.White;
            this.UnitsStartLabel.Location = new System.Drawing.Point(123, 22);
            this.UnitsStartLabel.Name = "UnitsStartLabel";
            this.UnitsStartLabel.Size = new System.Drawing.Size(29, 13);
            this.UnitsStartLabel.TabIndex = 16;
            this.UnitsStartLabel.Text = "units";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Black;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(15, 22);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(29, 13);
            this.label6.TabIndex = 14;
            this.label6.Text = "Start";
            // 
            // StartSignalTextBox
            // 
            this.StartSignalTextBox.BackColor = System.Drawing.Color.Black;
            this.StartSignalTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.StartSignalTextBox.CausesValidation = false;
            this.StartSignalTextBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.StartSignalTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StartSignalTextBox.ForeColor = System.Drawing.Color.White;
            this.StartSignalTextBox.Location = new System.Drawing.Point(50, 20);
            this.StartSignalTextBox.Name = "StartSignalTextBox";
            this.StartSignalTextBox.Size = new System.Drawing.Size(67, 20);
            this.StartSignalTextBox.TabIndex = 15;
            this.StartSignalTextBox.TabStop = false;
            this.StartSignalTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.StartSignalTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StartSignalTextBox_KeyDown);
            // 
            // m_toolbar
            // 
            this.m_toolbar.BackColor = System.Drawing.Color.LightGray;
            this.m_toolbar.Dock = System.Windows.Forms.DockStyle.None;
            this.m_toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_channel_combobox,
            this.toolStripLabel1,
            this.SpectrumTypeComboBox,
            this.toolStripLabel2,
            this.SpectrumScalingComboBox,
            this.toolStripLabel3,
            this.SpectrumDisplayComboBox,
            this.toolStripLabel4,
            this.FrequencyAxisTypeComboBox,
            this.toolStripLabel5,
            this.AmplitudeAxisTypeComboBox,
            this.toolStripLabel6,
            this.ProcessStripComboBox});
            this.m_toolbar.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.m_toolbar.Location = new System.Drawing.Point(0, 3);
            this.m_toolbar.Name = "m_toolbar";
            this.m_toolbar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.m_toolbar.Size = new System.Drawing.Size(111, 282);
            this.m_toolbar.TabIndex = 1;
            this.m_toolbar.Visible = false;
            // 
            // m_channel_combobox
            // 
            this.m_channel_combobox.AutoToolTip = true;
            this.m_channel_combobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_channel_combobox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_channel_combobox.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_channel_combobox.Name = "m_channel_combobox";
            this.m_channel_combobox.Size = new System.Drawing.Size(107, 25);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(109, 15);
            this.toolStripLabel1.Text = "Spectrum type";
            // 
            // SpectrumTypeComboBox
            // 
            this.SpectrumTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SpectrumTypeComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.SpectrumTypeComboBox.Items.AddRange(new object[] {
            "Power",
            "Amplitude",
            "Gain"});
            this.SpectrumTypeComboBox.Name = "SpectrumTypeComboBox";
            this.SpectrumTypeComboBox.Size = new System.Drawing.Size(107, 23);
            this.SpectrumTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.SpectrumTypeComboBox_SelectedIndexChanged);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(109, 15);
            this.toolStripLabel2.Text = "Scaling Mode";
            // 
            // SpectrumScalingComboBox
            // 
            this.SpectrumScalingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SpectrumScalingComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.SpectrumScalingComboBox.Items.AddRange(new object[] {
            "Linear",
            "dB",
            "dBM"});
            this.SpectrumScalingComboBox.Name = "SpectrumScalingComboBox";
            this.SpectrumScalingComboBox.Size = new System.Drawing.Size(107, 23);
            this.SpectrumScalingComboBox.SelectedIndexChanged += new System.EventHandler(this.SpectrumScalingComboBox_SelectedIndexChanged);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(109, 15);
            this.toolStripLabel3.Text = "Display Units";
            // 
            // SpectrumDisplayComboBox
            // 
            this.SpectrumDisplayComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SpectrumDisplayComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.SpectrumDisplayComboBox.Items.AddRange(new object[] {
            "V Rms",
            "V Peak",
            "V Rms Squared",
            "V Peaks Squared",
            "V Rms per Root Hz",
            "V Peak per Root Hz",
            "V Rms Squared per Hz",
            "V Peak Squared per Hz"});
            this.SpectrumDisplayComboBox.Name = "SpectrumDisplayComboBox";
            this.SpectrumDisplayComboBox.Size = new System.Drawing.Size(107, 23);
            this.SpectrumDisplayComboBox.SelectedIndexChanged += new System.EventHandler(this.SpectrumDisplayComboBox_SelectedIndexChanged);
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.Name = "toolStripLabel4";
            this.toolStripLabel4.Size = new System.Drawing.Size(109, 15);
            this.toolStripLabel4.Text = "Frequency";
            // 
            // FrequencyAxisTypeComboBox
            // 
            this.FrequencyAxisTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FrequencyAxisTypeComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.FrequencyAxisTypeComboBox.Items.AddRange(new object[] {
            "Linear",
            "Log"});
            this.FrequencyAxisTypeComboBox.Name = "FrequencyAxisTypeComboBox";
            this.FrequencyAxisTypeComboBox.Size = new System.Drawing.Size(107, 23);
            this.FrequencyAxisTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.FrequencyAxisTypeComboBox_SelectedIndexChanged);
            // 
            // toolStripLabel5
            // 
            this.toolStripLabel5.Name = "toolStripLabel5";
            this.toolStripLabel5.Size = new System.Drawing.Size(109, 15);
            this.toolStripLabel5.Text = "Amplitude";
            // 
            // AmplitudeAxisTypeComboBox
            // 
            this.AmplitudeAxisTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.AmplitudeAxisTypeComboBox.Enabled = false;
            this.AmplitudeAxisTypeComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.AmplitudeAxisTypeComboBox.Items.AddRange(new object[] {
            "Linear",
            "Log"});
            this.AmplitudeAxisTypeComboBox.Name = "AmplitudeAxisTypeComboBox";
            this.AmplitudeAxisTypeComboBox.Size = new System.Drawing.Size(107, 23);
            this.AmplitudeAxisTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.AmplitudeAxisTypeComboBox_SelectedIndexChanged);
            // 
            // toolStripLabel6
            // 
            this.toolStripLabel6.Name = "toolStripLabel6";
            this.toolStripLabel6.Size = new System.Drawing.Size(109, 15);
            this.toolStripLabel6.Text = "Process";
            // 
            // ProcessStripComboBox
            // 
            this.ProcessStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ProcessStripComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.ProcessStripComboBox.Items.AddRange(new object[] {
            "None",
            "Spectrum",
            "Convert Spectrum",
            "Amplitude Spectrum"});
            this.ProcessStripComboBox.Name = "ProcessStripComboBox";
            this.ProcessStripComboBox.Size = new System.Drawing.Size(107, 23);
            this.ProcessStripComboBox.SelectedIndexChanged += new System.EventHandler(this.ProcessStripComboBox_SelectedIndexChanged);
            // 
            // toolStrip1
            // 
            this.toolStrip1.AllowMerge = false;
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ShowFilterButton,
            this.FreezeSignalButton});
            this.toolStrip1.Location = new System.Drawing.Point(3, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(0);
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(147, 28);
            this.toolStrip1.TabIndex = 0;
            // 
            // ShowFilterButton
            // 
            this.ShowFilterButton.Checked = true;
            this.ShowFilterButton.CheckOnClick = true;
            this.ShowFilterButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ShowFilterButton.ForeColor = System.Drawing.Color.White;
            this.ShowFilterButton.Image = global::ivF1.Properties.Resources.filter_lowpass;
            this.ShowFilterButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ShowFilterButton.Margin = new System.Windows.Forms.Padding(0);
            this.ShowFilterButton.Name = "ShowFilterButton";
            this.ShowFilterButton.Size = new System.Drawing.Size(93, 28);
            this.ShowFilterButton.Text = "Show Filter";
            this.ShowFilterButton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.ShowFilterButton.Click += new System.EventHandler(this.OnShowFilter);
            // 
            // FreezeSignalButton
            // 
            this.FreezeSignalButton.CheckOnClick = true;
            this.FreezeSignalButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.FreezeSignalButton.Image = global::ivF1.Properties.Resources.Hielo1;
            this.FreezeSignalButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FreezeSignalButton.Name = "FreezeSignalButton";
            this.FreezeSignalButton.Size = new System.Drawing.Size(28, 25);
            this.FreezeSignalButton.Text = "toolStripButton2";
            this.FreezeSignalButton.ToolTipText = "Freeze Signal";
            this.FreezeSignalButton.Click += new System.EventHandler(this.OnFreezeSignal);
            // 
            // ivF1IIRFilterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.m_tool_strip_container);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ivF1IIRFilterControl";
            this.Size = new System.Drawing.Size(963, 449);
            this.m_tool_strip_container.ContentPanel.ResumeLayout(false);
            this.m_tool_strip_container.LeftToolStripPanel.ResumeLayout(false);
            this.m_tool_strip_container.LeftToolStripPanel.PerformLayout();
            this.m_tool_strip_container.TopToolStripPanel.ResumeLayout(false);
            this.m_tool_strip_container.ResumeLayout(false);
            this.m_tool_strip_container.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FFT)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ChannelBandWidthNumericEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BandWidthNumericEdit)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.m_toolbar.ResumeLayout(false);
            this.m_toolbar.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public class PlotEntry
        {
            public ScatterPlot Plot;
            public XYPointAnnotation CursorPosition;
            public XYCursor CursorBeam1;
            public XYCursor CursorBeam2;
            public XYRangeAnnotation CursorDistance;
        }

        private enum DRAW_SIGNALS
        {
            FFT = 0,
            FILTER_AMPLITUDE = 1,
            FILTER_PHASE = 2
        };
        
        protected enum SPECTRUM_PROCESS
        {
            NONE,
            SPECTRUM,
            CONVERT_SPECTRUM,
            AMPLITUDE_SPECTRUM
        };

        private ToolStripContainer m_tool_strip_container;

        private TableLayoutPanel tableLayoutPanel1;

        private ToolStrip m_toolbar;
        private ToolStripComboBox m_channel_combobox;

        private Panel panel1;
        private TextBox TextBoxCursorDifference;
        private Label LabelCursorDifference;
        private TextBox TextBoxCursor2;
        private Label LabelCursor2;
        private TextBox TextBoxCursor1;
        private Label LabelCursor1;

        private MutGUIKernel.FFTControl FFT;
        private NationalInstruments.UI.ScatterPlot scatterPlot1;
        private NationalInstruments.UI.XAxis xAxis1;
        private NationalInstruments.UI.YAxis yAxis1;
        private ToolStripLabel toolStripLabel1;
        private ToolStripComboBox SpectrumTypeComboBox;
        private ToolStripLabel toolStripLabel2;
        private ToolStripComboBox SpectrumScalingComboBox;
        private ToolStripLabel toolStripLabel3;
        private ToolStripComboBox SpectrumDisplayComboBox;
        private ToolStripLabel toolStripLabel4;
        private ToolStripComboBox FrequencyAxisTypeComboBox;
        private ToolStripLabel toolStripLabel5;
        private ToolStripComboBox AmplitudeAxisTypeComboBox;
        private ToolStripLabel toolStripLabel6;
        private ToolStripComboBox ProcessStripComboBox;
        private Label label2;
        private NationalInstruments.UI.WindowsForms.NumericEdit BandWidthNumericEdit;
        private TextBox BandWidthTextBox;
        private Label label1;
        private TextBox MaximumTextBox;
        private Label label3;
        private Panel panel2;
        private NationalInstruments.UI.WindowsForms.NumericEdit ChannelBandWidthNumericEdit;
        private Label label4;
        private Label label5;
        private TextBox ChannelBandWidthTextBox;
        private ToolStrip toolStrip1 = null;
        private ToolStripButton ShowFilterButton = null;
        private ToolStripButton FreezeSignalButton;
        private GroupBox groupBox1 = null;
        private Label UnitsEndLabel = null;
        private Label label9 = null;
        private TextBox EndSignalTextBox = null;
        private Label UnitsStartLabel = null;
        private Label label6 = null;
        private TextBox StartSignalTextBox = null;
        private Label label13 = null;
        private Label label10 = null;
        private Label label11 = null;
        private TextBox UpperFrequencyTextBox = null;
        private Label label12 = null;
        private TextBox LowerFrequencyTextBox = null;
        private ToolTip ToolTip = null;
    }
}
