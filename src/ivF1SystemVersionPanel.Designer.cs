namespace ivF1
{
  partial class ivF1SystemVersionPanel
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
      System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("InspectView - ADQ: 2.0.2.3");
      System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Server: 2.0.2.3");
      System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Client: 2.0.0.0 (Recommended 2.0.2.3)");
      System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("DriverF1 (Compatiblity warnings)", new System.Windows.Forms.TreeNode[] {
            treeNode2,
            treeNode3});
      System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("FW: 1.5.0.0 (Incompatible)");
      System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Compatible FWP");
      System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Compatible Driver (Lack of functionality)");
      System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("FSC \"0x01000001\" (Compatibilty errors)", new System.Windows.Forms.TreeNode[] {
            treeNode5,
            treeNode6,
            treeNode7});
      System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("Function \"Alarms\" not supported");
      System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("Function \"Digital Gates\" not supported");
      System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("FW: 2.0.2.3 (Recommended 2.1.X.X)", new System.Windows.Forms.TreeNode[] {
            treeNode9,
            treeNode10});
      System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("Compatible FWP");
      System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("Compatible Driver");
      System.Windows.Forms.TreeNode treeNode14 = new System.Windows.Forms.TreeNode("FPR8 \"0x03000001\" (Compatibility warnings)", new System.Windows.Forms.TreeNode[] {
            treeNode11,
            treeNode12,
            treeNode13});
      System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("Modules (Compatibility errors)", new System.Windows.Forms.TreeNode[] {
            treeNode8,
            treeNode14});
      System.Windows.Forms.TreeNode treeNode16 = new System.Windows.Forms.TreeNode("System versions (Compatibility errors)", new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode4,
            treeNode15});
      this.versionTreeView = new System.Windows.Forms.TreeView();
      this.saveButton = new Glass.GlassButton();
      this.updateButton = new Glass.GlassButton();
      this.panel1 = new System.Windows.Forms.Panel();
      this.panel2 = new System.Windows.Forms.Panel();
      this.panel1.SuspendLayout();
      this.panel2.SuspendLayout();
      this.SuspendLayout();
      // 
      // versionTreeView
      // 
      this.versionTreeView.BackColor = System.Drawing.SystemColors.ControlLight;
      this.versionTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.versionTreeView.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.versionTreeView.Location = new System.Drawing.Point(0, 40);
      this.versionTreeView.Name = "versionTreeView";
      treeNode1.ForeColor = System.Drawing.Color.Green;
      treeNode1.Name = "ivNode";
      treeNode1.Text = "InspectView - ADQ: 2.0.2.3";
      treeNode2.ForeColor = System.Drawing.Color.Green;
      treeNode2.Name = "serverNode";
      treeNode2.Text = "Server: 2.0.2.3";
      treeNode3.ForeColor = System.Drawing.Color.Orange;
      treeNode3.Name = "clientNode";
      treeNode3.Text = "Client: 2.0.0.0 (Recommended 2.0.2.3)";
      treeNode4.ForeColor = System.Drawing.Color.Orange;
      treeNode4.Name = "driverNode";
      treeNode4.Text = "DriverF1 (Compatiblity warnings)";
      treeNode5.ForeColor = System.Drawing.Color.Red;
      treeNode5.Name = "Nodo10";
      treeNode5.Text = "FW: 1.5.0.0 (Incompatible)";
      treeNode6.ForeColor = System.Drawing.Color.Green;
      treeNode6.Name = "Nodo7";
      treeNode6.Text = "Compatible FWP";
      treeNode7.ForeColor = System.Drawing.Color.Orange;
      treeNode7.Name = "Nodo9";
      treeNode7.Text = "Compatible Driver (Lack of functionality)";
      treeNode8.ForeColor = System.Drawing.Color.Red;
      treeNode8.Name = "Nodo6";
      treeNode8.Text = "FSC \"0x01000001\" (Compatibilty errors)";
      treeNode9.ForeColor = System.Drawing.Color.Orange;
      treeNode9.Name = "Nodo15";
      treeNode9.Text = "Function \"Alarms\" not supported";
      treeNode10.ForeColor = System.Drawing.Color.Orange;
      treeNode10.Name = "Nodo16";
      treeNode10.Text = "Function \"Digital Gates\" not supported";
      treeNode11.ForeColor = System.Drawing.Color.Orange;
      treeNode11.Name = "Nodo14";
      treeNode11.Text = "FW: 2.0.2.3 (Recommended 2.1.X.X)";
      treeNode12.ForeColor = System.Drawing.Color.Green;
      treeNode12.Name = "Nodo12";
      treeNode12.Text = "Compatible FWP";
      treeNode13.ForeColor = System.Drawing.Color.Green;
      treeNode13.Name = "Nodo13";
      treeNode13.Text = "Compatible Driver";
      treeNode14.ForeColor = System.Drawing.Color.Orange;
      treeNode14.Name = "Nodo11";
      treeNode14.Text = "FPR8 \"0x03000001\" (Compatibility warnings)";
      treeNode15.ForeColor = System.Drawing.Color.Red;
      treeNode15.Name = "modulesNode";
      treeNode15.Text = "Modules (Compatibility errors)";
      treeNode16.ForeColor = System.Drawing.Color.Red;
      treeNode16.Name = "systemNode";
      treeNode16.Text = "System versions (Compatibility errors)";
      this.versionTreeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode16});
      this.versionTreeView.Size = new System.Drawing.Size(660, 310);
      this.versionTreeView.TabIndex = 7;
      // 
      // saveButton
      // 
      this.saveButton.FadeOnFocus = true;
      this.saveButton.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.saveButton.GlowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
      this.saveButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      this.saveButton.Location = new System.Drawing.Point(8, 8);
      this.saveButton.Name = "saveButton";
      this.saveButton.Size = new System.Drawing.Size(148, 23);
      this.saveButton.TabIndex = 60;
      this.saveButton.Text = "Save to file...";
      this.saveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
      // 
      // updateButton
      // 
      this.updateButton.FadeOnFocus = true;
      this.updateButton.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.updateButton.GlowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
      this.updateButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      this.updateButton.Location = new System.Drawing.Point(162, 8);
      this.updateButton.Name = "updateButton";
      this.updateButton.Size = new System.Drawing.Size(148, 23);
      this.updateButton.TabIndex = 61;
      this.updateButton.Text = "Upgrade versions...";
      this.updateButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.updateButton.Click += new System.EventHandler(this.updateButton_Click);
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.updateButton);
      this.panel1.Controls.Add(this.saveButton);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(660, 39);
      this.panel1.TabIndex = 8;
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.versionTreeView);
      this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel2.Location = new System.Drawing.Point(0, 0);
      this.panel2.Name = "panel2";
      this.panel2.Padding = new System.Windows.Forms.Padding(0, 40, 0, 0);
      this.panel2.Size = new System.Drawing.Size(660, 350);
      this.panel2.TabIndex = 9;
      // 
      // ivF1SystemVersionPanel
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoScroll = true;
      this.BackColor = System.Drawing.SystemColors.ControlLight;
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.panel2);
      this.Name = "ivF1SystemVersionPanel";
      this.Size = new System.Drawing.Size(660, 350);
      this.panel1.ResumeLayout(false);
      this.panel2.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.TreeView versionTreeView;
    private Glass.GlassButton saveButton;
    private Glass.GlassButton updateButton;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Panel panel2;

  }
}
