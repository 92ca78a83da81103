/*
 * A WinForms user control that mirrors an electronic system's scan list as a tree and lets the
 * user create, load, save and erase scans by sending commands to the system's command processor.
 * Assigning ElectronicSystem rebuilds the tree from the scan manager's list and subscribes to
 * scan-added and scan-deleted events, acquisition-manager events and command-finished callbacks.
 * The buttons only issue commands. Tree nodes are added or removed through the scan manager
 * events, and command outcomes arrive in OnProcessCommandFinished, which renames nodes or shows
 * messages. Selecting any tree node walks up to its scan node and points the focal law chart at
 * that scan, shot and focalization point.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using ivF1.CommandServer;

using ivKernel;
using mutKernel;
using CustomControls;
using ivF1Commands.Entities;
using static ivF1.ivF1ScanManager;
using ivCommands.Logic.Utils;

namespace ivF1.FPA128M
{	
    /// <summary>
    /// Control that shows and manages the scans of the electronic system.
    /// </summary>
    public class ivF1ScanManagerControl : UserControl
    {
        /// <summary>
        /// The electronic system
        /// </summary>
        ivF1 m_electronic_system = null;
        /// <summary>
        /// The current scan
        /// </summary>
        ivKernel.ivDataScan m_current_scan = null;
        /// <summary>
        /// Chart hosted in panel_shot_detail, created once in the constructor. Its Scan,
        /// CurrentShot, CurrentFocalizationPoint and IsEmissionSelected properties are set from the
        /// tree selection.
        /// </summary>
        ivFocalLawChart m_focal_law_chart = null;

        /// <summary>
        /// It gets or sets the electronic system
        /// </summary>
        public ivF1 ElectronicSystem
        {
            get
            {
                return m_electronic_system;
            }
            set
            {
                // Null detaches every handler that the non-null branch attaches, so events from
                // the old system no longer reach this control.
                if(value == null)
                {
                    // We're going to move from a valid electronic system to null. We have to deassociate event first
                    if (m_electronic_system != null)
                    {
                        // Removing with a freshly built delegate works because delegate equality
                        // compares target and method, not instance.
                        m_electronic_system.ScanManager.ScanAdded -= new ivScanManager.ivF1ScanDelegate(ScanManager_ScanAdded);
                        m_electronic_system.ScanManager.ScanDeleted -= new ivScanManager.ivF1ScanDelegate(ScanManager_ScanDeleted);
                        m_electronic_system.AcquisitionManager.ConfigurationLoaded -= new EventHandler(OnConfigurationLoaded);
                        m_electronic_system.AcquisitionManager.AfterFocalLawsLoaded -= new EventHandler(OnCalibrationManagerCreated);
                        m_electronic_system.Connected -= new EventHandler(OnElectronicSystemConnected);

                        m_electronic_system.CommandServer.CommandProcessor.DeassociateToCommandEvent(ivF1CommandId.eCommandCreateScan, OnProcessCommandFinished);
                        m_electronic_system.CommandServer.CommandProcessor.DeassociateToCommandEvent(ivF1CommandId.eCommandEraseScan, OnProcessCommandFinished);
                        m_electronic_system.CommandServer.CommandProcessor.DeassociateToCommandEvent(ivF1CommandId.eCommandSaveScan, OnProcessCommandFinished);
                        m_electronic_system.CommandServer.CommandProcessor.DeassociateToCommandEvent(ivF1CommandId.eCommandLoadScan, OnProcessCommandFinished);
                        m_electronic_system.CommandServer.CommandProcessor.DeassociateToCommandEvent(ivF1CommandId.eCommandLoadScanFromDB, OnProcessCommandFinished);

                        m_electronic_system = null;
                    }
                }
                else if (!ReferenceEquals(m_electronic_system, value))
                {
                    // Reassigning the same instance skips this branch, so handlers are never
                    // attached twice to one system.
                    m_electronic_system = value;
                    // The tree is rebuilt from scratch, in scan-list order, before any handler is
                    // attached.
                    this.ScanTreeView.Nodes.Clear();
                    ivKernel.ivDataScan scan;
                    for (int i = 0; i < m_electronic_system.ScanManager.ScanList.Count; i++)
                    {
                        scan = m_electronic_system.ScanManager.ScanList[i];
                        // Only the last scan is selected. For example, with 3 scans only i = 2
                        // passes true. Setting SelectedNode raises AfterSelect, which loads that
                        // scan into the chart.
                        AddScanToTree(scan, (i == m_electronic_system.ScanManager.ScanList.Count - 1));
                    }

                    // From here on the tree follows the scan manager: added scans get a node and
                    // deleted scans lose theirs, independently of which button or command caused
                    // it.
                    m_electronic_system.ScanManager.ScanAdded += new ivScanManager.ivF1ScanDelegate(ScanManager_ScanAdded);
                    m_electronic_system.ScanManager.ScanDeleted += new ivScanManager.ivF1ScanDelegate(ScanManager_ScanDeleted);
                    m_electronic_system.AcquisitionManager.ConfigurationLoaded += new EventHandler(OnConfigurationLoaded);
                    m_electronic_system.AcquisitionManager.AfterFocalLawsLoaded += new EventHandler(OnCalibrationManagerCreated);

                    // All five scan commands report to the same handler, which branches on
                    // e.CommandId to read the right result type.
                    m_electronic_system.CommandServer.CommandProcessor.AssociateToCommandEvent(ivF1CommandId.eCommandCreateScan, OnProcessCommandFinished);
                    m_electronic_system.CommandServer.CommandProcessor.AssociateToCommandEvent(ivF1CommandId.eCommandEraseScan, OnProcessCommandFinished);
                    m_electronic_system.CommandServer.CommandProcessor.AssociateToCommandEvent(ivF1CommandId.eCommandSaveScan, OnProcessCommandFinished);
                    m_electronic_system.CommandServer.CommandProcessor.AssociateToCommandEvent(ivF1CommandId.eCommandLoadScan, OnProcessCommandFinished);
                    m_electronic_system.CommandServer.CommandProcessor.AssociateToCommandEvent(ivF1CommandId.eCommandLoadScanFromDB, OnProcessCommandFinished);

                    m_electronic_system.Connected += new EventHandler(OnElectronicSystemConnected);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ivF1ScanManagerControl"/> class.
        /// </summary>
        public ivF1ScanManagerControl()
        {
            // The designer builds the child controls first, because the lines below use
            // panel_shot_detail and the buttons.
            InitializeComponent();

            // The buttons are disabled while the chart is set up and enabled again at the end. The
            // control therefore starts with every scan button enabled, even before
            // ElectronicSystem is assigned.
            EnableUI(false);

            // The detail panel stays hidden until PopulateShotDetailPanel receives a non-null
            // current scan.
            panel_shot_detail.Visible = false;
            m_focal_law_chart = new ivFocalLawChart();
            panel_shot_detail.Controls.Add(m_focal_law_chart);
            m_focal_law_chart.Dock = DockStyle.Fill;

            EnableUI(true);
        }

        /// <summary>
        /// Adds some sample scans.
        /// </summary>
        void AddSampleScans()
        {
            // Sends four CreateScan commands through the processor. The resulting nodes arrive
            // through ScanAdded, and the outcomes arrive through OnProcessCommandFinished.
            ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;

            // The pairs differ in shot count (1 or 3) and in the 0 or 5 passed as the
            // second-to-last argument, which matches the W= part of each label.
            command_processor.CreateScan("EX.,1shot ,W=0us", true, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, false);
            command_processor.CreateScan("EX.,1shot, W=5us", true, 1, 1, 1, 1, 1, 1, 1, 1, 0, 5, false);
            command_processor.CreateScan("EX.,3shots,W=0us", true, 3, 1, 1, 6, 6, 6, 6, 1, 0, 0, false);
            command_processor.CreateScan("EX.,3shots,W=5us", true, 3, 1, 1, 6, 6, 6, 6, 1, 0, 5, false);
        }

        /// <summary>
        /// Toggles the five action buttons together. The tree and chart are unaffected, so browsing
        /// still works while the buttons are disabled.
        /// </summary>
        public void EnableUI(bool enable)
        {
            ButtonNewScan.Enabled = enable;

            ButtonLoadScan.Enabled = enable;
            ButtonSaveScan.Enabled = enable;
            ButtonEraseScan.Enabled = enable;

            LoadFromDBButton.Enabled = enable;
        }

        /// <summary>
        /// Populates the shot detail panel.
        /// </summary>
        void PopulateShotDetailPanel()
        {
            // The chart receives the scan, possibly null, before the panel's visibility is chosen
            // from whether a scan is present.
            m_focal_law_chart.Scan = this.m_current_scan;

            if (this.m_current_scan != null)
            {
                this.panel_shot_detail.Visible = true;
            }
            else
            {
                this.panel_shot_detail.Visible = false;
            }
        }

        /// <summary>
        /// Deletes the scan from tree.
        /// </summary>
        /// <param name="scan">The scan.</param>
        void DeleteScanFromTree(ivKernel.ivDataScan scan)
        {
            // Unknown scans are ignored, so a ScanDeleted for a scan that never got a node is
            // harmless.
            TreeNode node = GetNodeFromScan(scan);
            if (node != null)
            {
                ScanTreeView.Nodes.Remove(node);
            }
        }

        /// <summary>
        /// Gets the node representing a scan.
        /// </summary>
        /// <param name="scan">The scan.</param>
        /// <returns>The node from the scan. Null if it is not found</returns>
        TreeNode GetNodeFromScan(ivKernel.ivDataScan scan)
        {
            // Only root nodes are searched. Child nodes carry emission, reception, shot or point
            // objects in Tag, so they could never match a scan by reference anyway.
            foreach (TreeNode node in ScanTreeView.Nodes)
            {
                if (object.ReferenceEquals(scan, node.Tag))
                {
                    return node;
                }
            }

            return null;
        }

        /// <summary>
        /// Refreshes the tree node that represent scan
        /// </summary>
        /// <param name="scan">The scan that must be refreshed</param>
        void RefreshScanNodeName(ivKernel.ivDataScan scan)
        {
            TreeNode node = GetNodeFromScan(scan);

            if (node != null)
            {
                // Uses the same text format as GetScanNode. For example, label "A", type "T" and 3
                // shots give "A (T, 3 shots)". Only the text changes here; the tooltip built when
                // the node was created is left as it was.
                node.Text = string.Format("{0} ({1}, {2} shots)", scan.Label,
                    scan.Summary.Type, scan.Summary.NumberOfShots);
            }
        }

        /// <summary>
        /// Adds the scan to tree and selects it.
        /// </summary>
        /// <param name="scan">The scan.</param>
        TreeNode AddScanToTree(ivKernel.ivDataScan scan)
        {
            // This overload selects the new node. ScanAdded uses it, so a freshly added scan
            // becomes the selection and is shown in the chart.
            return AddScanToTree(scan, true);
        }    

        /// <summary>
        /// Adds the scan to tree.
        /// </summary>
        /// <param name="scan">The scan.</param>
        /// <param name="selectScan">if set to <c>true</c> the scan will be selected.</param>
        TreeNode AddScanToTree(ivKernel.ivDataScan scan, bool selectNode)
        {
            // The node is appended at root level with no duplicate check. Adding the same scan
            // twice gives two nodes, and GetNodeFromScan finds only the first.
            TreeNode node = this.GetScanNode(scan);
            ScanTreeView.Nodes.Add(node);
            if (selectNode)
            {
                ScanTreeView.SelectedNode = node;
            }

            return node;
        }

        /// <summary>
        /// Gets the scan node.
        /// </summary>
        /// <param name="scan">The scan.</param>
        /// <returns>Returns the node tree representing the scan.</returns>
        TreeNode GetScanNode(ivKernel.ivDataScan scan)
        {
            // The subtree has a scan root with Emission and Reception children. Emission holds its
            // shots; Reception holds shots, and each of those holds its focalization points. One
            // tooltip string is computed here and shared by every node in the subtree. Each node's
            // Tag holds the matching data object, which AfterSelect and FindScanNode rely on.
            string toolTip = this.GetScanDetailToolTip(scan);

            TreeNode node = new TreeNode(string.Format("{0} ({1}, {2} shots)", scan.Label,
                scan.Summary.Type, scan.Summary.NumberOfShots));
            node.Tag = scan;
            node.ToolTipText = toolTip;

            TreeNode emissionNode = GetEmissionNode(scan.Swept.Emission, toolTip);
            node.Nodes.Add(emissionNode);

            TreeNode receptionNode = GetReceptionNode(scan.Swept.Reception, toolTip);
            node.Nodes.Add(receptionNode);

            return node;
        }

        /// <summary>
        /// Gets the scan detail tool tip.
        /// </summary>
        /// <param name="scan">The scan.</param>
        /// <returns>It returns a tool tip message with important information about the scan<</returns>
        string GetScanDetailToolTip(ivKernel.ivDataScan scan)
        {
            // Builds one line per field, each ending in "\n", so the tooltip text ends with a
            // newline.
            StringBuilder sb = new StringBuilder();

            // SecurityElement.Escape replaces XML special characters, so a label "A&B" shows as
            // "A&amp;B". Null values passed to Escape come back as null and format as empty.
            sb.Append(string.Format("Label: {0}\n", System.Security.SecurityElement.Escape(scan.Label)));
            sb.Append(string.Format("Type: {0}\n", System.Security.SecurityElement.Escape(scan.Summary.Type)));
            // Any source value not listed below leaves the description empty, giving "Source: ".
            string sourceDescription = string.Empty;
            switch (scan.Source)
            {
                case ivDataScan.ivDataScanSource.eDataBase:
                    sourceDescription = "Loaded from Database";
                    break;
                case ivDataScan.ivDataScanSource.eMTSCFile:
                    sourceDescription = "Loaded from Calibration File";
                    break;
                case ivDataScan.ivDataScanSource.eScanFile:
                    sourceDescription = "Loaded from Scan File";
                    break;                
                case ivDataScan.ivDataScanSource.eUserCreation:
                    sourceDescription = "Created by user";
                    break;
            }
            sb.Append(string.Format("Source: {0}\n", sourceDescription));
            // Every summary value goes through SecurityElement.Escape, which takes strings. These
            // summary fields, including NumberOfShots, are therefore strings.
            sb.Append(string.Format("Technique: {0}\n", System.Security.SecurityElement.Escape(scan.Summary.Technique)));
            sb.Append(string.Format("Number of shots: {0}\n", System.Security.SecurityElement.Escape(scan.Summary.NumberOfShots)));
            sb.Append(string.Format("DDF: {0}\n", System.Security.SecurityElement.Escape(scan.Summary.DDF)));
            sb.Append(string.Format("Piece Sound Vel.: {0} (m/s)\n", System.Security.SecurityElement.Escape(scan.Summary.PieceSoundVelocity)));
            sb.Append(string.Format("Tx Array: {0}\n", System.Security.SecurityElement.Escape(scan.Summary.EmittingArray)));
            sb.Append(string.Format("Tx Wedge Sound Vel.: {0} (m/s)\n", System.Security.SecurityElement.Escape(scan.Summary.EmittingWedgeSoundVelocity)));
            sb.Append(string.Format("Rx Array: {0}\n", System.Security.SecurityElement.Escape(scan.Summary.ReceivingArray)));
            sb.Append(string.Format("Rx Wedge Sound Vel.: {0} (m/s)\n", System.Security.SecurityElement.Escape(scan.Summary.ReceivingWedgeSoundVelocity)));
            
            // Both GetScanNode and its child nodes show this text as their tooltip.
            return sb.ToString();
        }

        /// <summary>
        /// Finds the scan node.
        /// </summary>
        /// <param name="node">A node that can be the father of the scan node.</param>
        /// <returns>The scan node, null if could not be found.</returns>
        TreeNode FindScanNode(TreeNode node)
        {
            // Climbs Parent links until a node tagged with a scan is found. For example, a
            // focalization point node climbs to its reception shot, then to Reception, then to the
            // scan root, three steps up. It returns null at a root that holds no scan. The node
            // argument itself must not be null.
            if (node.Tag is ivDataScan)
            {
                return node;
            }
            else if (node.Parent != null)
            {
                return this.FindScanNode(node.Parent);
            }

            return null;
        }

        /// <summary>
        /// Gets the reception node.
        /// </summary>
        /// <param name="ivDataReception">The iv data reception.</param>
        TreeNode GetReceptionNode(ivKernel.ivDataReception ivDataReception, string toolTip)
        {
            // The DDF count is taken from the first shot only, so Reception needs at least one
            // shot or this index throws. For example, 1 point gives "Reception. DDF: No" and 4
            // points give "Reception. DDF: 4 points".
            int ddfs = ivDataReception.Shots[0].FocalizationPoints.Count;

            TreeNode node = new TreeNode(string.Format("Reception. DDF: {0}", ddfs < 2 ? "No" : ddfs + " points"));        
            node.Tag = ivDataReception;
            node.ToolTipText = toolTip;

            for (int i = 0; i < ivDataReception.Shots.Count; i++)
            {
                ivDataReceptionShot ivDataReceptionShot = ivDataReception.Shots[i];

                // Shot labels are 1-based. The first shot is "Shot 1", while its position in
                // node.Nodes is 0, and AfterSelect relies on that position.
                TreeNode child = this.GetReceptionShotNode(ivDataReceptionShot, i + 1, toolTip);
                node.Nodes.Add(child);
            }

            return node;
        }

        /// <summary>
        /// Gets the reception shot node.
        /// </summary>
        /// <param name="shot">The shot.</param>
        TreeNode GetReceptionShotNode(ivKernel.ivDataReceptionShot shot, int shotIndex, string toolTip)
        {
            // Leaf for the emission side has no children, but reception shots do: one child per
            // focalization point, in list order.
            TreeNode node = new TreeNode(string.Format("Shot {0}", shotIndex));
            node.Tag = shot;
            node.ToolTipText = toolTip;

            for (int i = 0; i < shot.FocalizationPoints.Count; i++)
            {
                ivDataFocalizationPoint point = shot.FocalizationPoints[i];

                TreeNode child = this.GetFocalizationPointNode(point, i + 1, toolTip);
                node.Nodes.Add(child);
            }

            return node;
        }

        /// <summary>
        /// Gets the focalization point node.
        /// </summary>
        /// <param name="point">The point.</param>
        TreeNode GetFocalizationPointNode(ivKernel.ivDataFocalizationPoint point, int ddfIndex, string toolTip)
        {
            // ddfIndex is 1-based for display. AfterSelect recomputes the point number from the
            // node's position, not from this text.
            TreeNode node = new TreeNode(string.Format("Focalization Point {0}", ddfIndex));
            node.Tag = point;
            node.ToolTipText = toolTip;

            return node;
        }

        /// <summary>
        /// Gets the emission node.
        /// </summary>
        /// <param name="ivDataEmission">The iv data emission.</param>
        TreeNode GetEmissionNode(ivKernel.ivDataEmission ivDataEmission, string toolTip)
        {
            // The Emission node has no DDF summary in its text, unlike the Reception node.
            TreeNode node = new TreeNode("Emission");
            node.Tag = ivDataEmission;
            node.ToolTipText = toolTip;

            for (int i = 0; i < ivDataEmission.Shots.Count; i++)
            {
                ivDataEmissionShot ivDataEmissionShot = ivDataEmission.Shots[i];

                TreeNode child = this.GetEmissionShotNode(ivDataEmissionShot, i + 1, toolTip);
                node.Nodes.Add(child);
            }

            return node;
        }

        /// <summary>
        /// Gets the emission shot node.
        /// </summary>
        /// <param name="emissionShot">The emission shot.</param>
        /// <param name="shotIndex">Index of the shot.</param>
        /// <param name="toolTip">The tool tip.</param>
        TreeNode GetEmissionShotNode(ivKernel.ivDataEmissionShot shot, int shotIndex, string toolTip)
        {
            // Emission shot nodes are leaves. Selecting one sets the chart's shot from its
            // position among its siblings.
            TreeNode node = new TreeNode(string.Format("Shot {0}", shotIndex));
            node.Tag = shot;
            node.ToolTipText = toolTip;

            return node;
        }

        /// <summary>
        /// Gets the index of the node in its children.
        /// </summary>
        /// <param name="node">The node.</param>
        int GetNodeChildIndex(TreeNode node)
        {
            // Returns -1 for a null node or a root node, and also when the node is not among its
            // parent's children. Callers add 1, so -1 becomes 0. For example, the third shot under
            // Emission returns 2, which becomes CurrentShot 3.
            if (node == null)
            {
                return -1;
            }
            if (node.Parent == null)
            {
                return -1;
            }
            for (int i = 0; i < node.Parent.Nodes.Count; i++)
            {
                if (object.ReferenceEquals(node, node.Parent.Nodes[i]))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Scan deleted.
        /// </summary>
        /// <param name="scan">The scan.</param>
        void ScanManager_ScanDeleted(ivKernel.ivDataScan scan)
        {
            // Raised by the scan manager. This, not the erase button, is where a deleted scan's
            // node leaves the tree.
            DeleteScanFromTree(scan);
        }

        /// <summary>
        /// Scan added
        /// </summary>
        /// <param name="scan">The new scan in the scan manager</param>
        void ScanManager_ScanAdded(ivKernel.ivDataScan scan)
        {
            // Add tree node
            AddScanToTree(scan);
        }

        /// <summary>
        /// Called when the configuration has been loaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void OnConfigurationLoaded(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Called when [new scan click].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void ButtonNewScan_Click(object sender, EventArgs e)
        {
            // The new scan dialog is modal. A null Result means the user produced no scan, and
            // nothing is sent.
            ivF1NewScanForm form = new ivF1NewScanForm();
            form.ShowDialog();

            if (form.Result != null)
            {
                ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
                // The node is created when the scan manager raises ScanAdded. Success or failure
                // is reported later in OnProcessCommandFinished under eCommandCreateScan.
                command_processor.CreateScan(
                    form.Result.Name,
                    form.Result.PulseEcho,
                    form.Result.NumberOfShots,
                    form.Result.InitialElementTx,
                    form.Result.InitialElementRx,
                    form.Result.ApertureTx,
                    form.Result.ApertureRx,
                    form.Result.ElementStepTx,
                    form.Result.ElementStepRx,
                    form.Result.IncrementXmm,
                    form.Result.OffsetX,
                    form.Result.WedgeDelay);
            }
        }

        /// <summary>
        /// Called when [load scan click].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void ButtonLoadScan_Click(object sender, EventArgs e)
        {
            // The load dialog supplies a label and a path. The resulting scan appears through
            // ScanAdded, and its outcome arrives under eCommandLoadScan.
            ivF1LoadScanForm form = new ivF1LoadScanForm();
            form.ShowDialog();

            if (form.Result != null)
            {
                ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
                command_processor.LoadScan(form.Result.Label, form.Result.Path);
            }
        }

        void ButtonLoadFromDatabaseScan_Click(object sender, EventArgs e)
        {
            // No dialog is shown. The outcome, including re-marking every scan as
            // database-sourced, is handled under eCommandLoadScanFromDB.
            ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
            command_processor.LoadScanFromDB();
        }

        /// <summary>
        /// Load the focal laws in the database (coming from MTSC) in the electronic system
        /// </summary>
        void LoadFocalLawsFromDatabase()
        {
            // Runs after focal laws load (via OnCalibrationManagerCreated). Each file path serves
            // as both the scan label and the path. A null file list means nothing is loaded.
            if (m_electronic_system.AcquisitionManager.FocalLawFiles != null)
            {
                ivDataScan scan = null;
                string message = string.Empty;
                foreach (string file in m_electronic_system.AcquisitionManager.FocalLawFiles)
                {
                    try
                    {
                        // A file that is already loaded throws ivScanAlreadyAddedException and is
                        // skipped silently. Any other exception is logged and shown, and the loop
                        // then continues with the next file.
                        m_electronic_system.ScanManager.LoadScan(file, file);
                        // The scan just loaded is taken to be the last entry in ScanList.
                        scan = m_electronic_system.ScanManager.ScanList[m_electronic_system.ScanManager.ScanList.Count - 1];
                        // Change the source of the scan in order to render alerts in focal laws chart
                        scan.Source = ivDataScan.ivDataScanSource.eDataBase;
                        // Renames the scan's root node, which ScanAdded created during LoadScan,
                        // to show the current label, type and shot count.
                        RefreshScanNodeName(scan);
                    }
                    catch (ivScanAlreadyAddedException)
                    {
                        // Do nothing. The scan has been already loaded
                    }
                    catch (Exception ex)
                    {
                        message = string.Format("The scan could not be loaded: '{0}'", ex.Message);
                        // Logged under the calibration category and shown modally, so each failing
                        // file shows its own message.
                        mutLog.Add(mutLog.MessageTypes.eError, message, mutLog.CategoryTypes.eIvF1Calibration);
                        MessageForm.ShowMessageForm(this, message);
                    }
                }
            }
        }

        void ButtonEraseScan_Click(object sender, EventArgs e)
        {
            // The selection may be any node in a scan's subtree. FindScanNode maps it to the
            // owning scan root, and both checks show the same prompt.
            if (ScanTreeView.SelectedNode == null)
            {
                MessageForm.ShowMessageForm(this, "Select a scan to be erased");
                return;
            }
            TreeNode node = FindScanNode(ScanTreeView.SelectedNode);
            if (node == null)
            {
                MessageForm.ShowMessageForm(this, "Select a scan to be erased");
                return;
            }

            ivKernel.ivDataScan scanToErase = node.Tag as ivDataScan;

            // Erasing is refused if any physical channel's DataScan equals this scan, compared
            // with Equals.
            foreach (ivF1PhysicalChannel channel in m_electronic_system.PhysicalChannels)
            {
                if (scanToErase.Equals(channel.DataScan))
                {
                    MessageForm.ShowMessageForm(this, "The scan cannot be deleted because it is associated to a channel");
                    return;
                }
            }

            // Any answer other than Yes, including closing the box, cancels the erase.
            if (DialogResult.Yes != MessageForm.ShowMessageForm(
                this,
                string.Format("The scan '{0}' is going to be deleted. Are you sure?", scanToErase.Label),
                "Delete scan",
                MessageBoxButtons.YesNo))
            {
                return;
            }

            ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
            // The command takes the scan's Guid as text. The tree node goes away when ScanDeleted
            // fires, and failure is reported under eCommandEraseScan.
            command_processor.DeleteScan(scanToErase.ScanId.ToString());
        }

        void ScanTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Branches on the selected node's Tag type. Every branch sets the chart's shot, point
            // and emission flag, and swaps the chart's scan only when it differs from
            // m_current_scan.
            if (e.Node != null)
            {
                TreeNode scanNode = null;

                // A scan root resets the chart to shot 1, point 1 on the emission side.
                if (e.Node.Tag is ivKernel.ivDataScan)
                {
                    scanNode = this.FindScanNode(e.Node);
                    if (scanNode != null)
                    {
                        m_focal_law_chart.CurrentShot = 1;
                        m_focal_law_chart.CurrentFocalizationPoint = 1;
                        m_focal_law_chart.IsEmissionSelected = true;

                        // Comparing by reference means moving within one scan's subtree only
                        // changes indices, without reassigning the chart's scan.
                        if (!object.ReferenceEquals(m_current_scan, scanNode.Tag))
                        {
                            m_current_scan = scanNode.Tag as ivKernel.ivDataScan;
                            this.PopulateShotDetailPanel();
                        }
                    }
                }
                else if (e.Node.Tag is ivDataEmission || e.Node.Tag is ivDataReception)
                {
                    scanNode = this.FindScanNode(e.Node);
                    if (scanNode != null)
                    {
                        m_focal_law_chart.CurrentShot = 1;
                        m_focal_law_chart.CurrentFocalizationPoint = 1;
                        // Emission and Reception nodes both start at shot 1, point 1. The flag
                        // records which side was clicked.
                        m_focal_law_chart.IsEmissionSelected = (e.Node.Tag is ivDataEmission);

                        if (!object.ReferenceEquals(m_current_scan, scanNode.Tag))
                        {
                            m_current_scan = scanNode.Tag as ivKernel.ivDataScan;
                            this.PopulateShotDetailPanel();
                        }
                    }
                }
                else if (e.Node.Tag is ivDataEmissionShot || e.Node.Tag is ivDataReceptionShot)
                {
                    scanNode = this.FindScanNode(e.Node);
                    if (scanNode != null)
                    {
                        // The shot number comes from the node's position under Emission or
                        // Reception. For example, position 1 gives CurrentShot 2.
                        m_focal_law_chart.CurrentShot = GetNodeChildIndex(e.Node) + 1;
                        m_focal_law_chart.CurrentFocalizationPoint = 1;
                        m_focal_law_chart.IsEmissionSelected = (e.Node.Tag is ivDataEmissionShot);

                        if (!object.ReferenceEquals(m_current_scan, scanNode.Tag))
                        {
                            m_current_scan = scanNode.Tag as ivKernel.ivDataScan;
                            this.PopulateShotDetailPanel();
                        }
                    }
                }
                else if (e.Node.Tag is ivDataFocalizationPoint)
                {
                    scanNode = this.FindScanNode(e.Node);

                    // Point nodes sit only under reception shots. The shot number therefore comes
                    // from the parent's position, and the emission flag is false.
                    m_focal_law_chart.CurrentShot = GetNodeChildIndex(e.Node.Parent) + 1;
                    m_focal_law_chart.CurrentFocalizationPoint = GetNodeChildIndex(e.Node) + 1;
                    m_focal_law_chart.IsEmissionSelected = false;

                    // Here the null check guards only the scan switch; the indices above are set
                    // regardless.
                    if (scanNode != null && !object.ReferenceEquals(m_current_scan, scanNode.Tag))
                    {
                        m_current_scan = scanNode.Tag as ivKernel.ivDataScan;
                        this.PopulateShotDetailPanel();
                    }
                }
            }
        }

        /// <summary>
        /// Called when [save scan click].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void ButtonSaveScan_Click(object sender, EventArgs e)
        {
            // Same selection rule as erase: any node in a scan's subtree picks that scan.
            if (ScanTreeView.SelectedNode == null)
            {
                MessageForm.ShowMessageForm(this, "Select a scan to be saved");
                return;
            }
            TreeNode node = FindScanNode(ScanTreeView.SelectedNode);
            if (node == null)
            {
                MessageForm.ShowMessageForm(this, "Select a scan to be saved");
                return;
            }

            ivKernel.ivDataScan scanToSave = node.Tag as ivDataScan;
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.Filter = "FocalSim Scan Files (*.xml)|*.xml;";
            fileDialog.ShowDialog();
            // A cancelled dialog leaves FileName empty, so no command is sent.
            if ((string.IsNullOrEmpty(fileDialog.FileName) == false))
            {
                ivF1CommandProcessor command_processor = m_electronic_system.CommandServer.CommandProcessor;
                // Saves by scan Guid to the chosen path with false as the third argument. The
                // outcome arrives under eCommandSaveScan.
                command_processor.SaveScan(scanToSave.ScanId.ToString(), fileDialog.FileName, false);
            }
        }

        /// <summary>
        /// Attached to AcquisitionManager.AfterFocalLawsLoaded in the ElectronicSystem setter.
        /// </summary>
        void OnCalibrationManagerCreated(object sender, EventArgs e)
        {
            LoadFocalLawsFromDatabase();
        }

        /// <summary>
        /// Called when [process command finished].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ivCommands.Logic.Server.ivProcessCommandFinishedEventArgs&lt;ivF1Commands.Entities.ivF1CommandId, ivF1Commands.Entities.ivF1CommandError&gt;"/> instance containing the event data.This information is extracted from client command and result</param>
        void OnProcessCommandFinished(object sender, ivCommands.Logic.Server.ivProcessCommandFinishedEventArgs<ivF1Commands.Entities.ivF1CommandId, ivF1Commands.Entities.ivF1CommandError> e)
        {
            // For create, erase, save and load, only eCommandExecutionSucceedAndStateNotChanged
            // counts as success. Any other code shows a message and stops.
            if (e.CommandId == ivF1CommandId.eCommandCreateScan)
            {
                ivCommandValueResult<ivF1CommandError, string> result = e.Result as ivCommandValueResult<ivF1CommandError, string>;
                if (result.Error != ivF1CommandError.eCommandExecutionSucceedAndStateNotChanged)
                {
                    MessageForm.ShowMessageForm(this, string.Format("The scan could not be loaded: '{0}'", result.Notes));
                    return;
                }

                // result.Value holds the new scan's Guid as text. The scan is looked up by that
                // Guid so its node can be renamed.
                ivKernel.ivDataScan scan = m_electronic_system.ScanManager.GetScanById(new Guid(result.Value));

                RefreshScanNodeName(scan);

            }
            else if (e.CommandId == ivF1CommandId.eCommandEraseScan)
            {
                // On success nothing is done here, because the node was already removed through
                // ScanDeleted.
                ivCommandResult<ivF1CommandError> result = e.Result as ivCommandResult<ivF1CommandError>;
                if (result.Error != ivF1CommandError.eCommandExecutionSucceedAndStateNotChanged)
                {
                    MessageForm.ShowMessageForm(this, string.Format("The scan could not be erased."));
                    return;
                }
            }
            else if (e.CommandId == ivF1CommandId.eCommandSaveScan)
            {
                ivCommandResult<ivF1CommandError> result = e.Result as ivCommandResult<ivF1CommandError>;
                if (result.Error != ivF1CommandError.eCommandExecutionSucceedAndStateNotChanged)
                {
                    // Unlike the other branches, the save messages are shown without this control
                    // as owner, and success also shows a message.
                    MessageForm.ShowMessageForm(string.Format("The scan could not be saved: {0}", result.Notes));
                    return;
                }

                MessageForm.ShowMessageForm("Scan saved successfully");
            }
            else if (e.CommandId == ivF1CommandId.eCommandLoadScan)
            {
                ivCommandValueResult<ivF1CommandError, string> result = e.Result as ivCommandValueResult<ivF1CommandError, string>;
                if (result.Error != ivF1CommandError.eCommandExecutionSucceedAndStateNotChanged)
                {
                    MessageForm.ShowMessageForm(this, string.Format("The scan could not be loaded: '{0}'", result.Notes));
                    return;
                }

                ivKernel.ivDataScan scan = m_electronic_system.ScanManager.GetScanById(new Guid(result.Value));

                RefreshScanNodeName(scan);

            }
            else if (e.CommandId == ivF1CommandId.eCommandLoadScanFromDB)
            {
                ivCommandResult<ivF1CommandError> result = e.Result as ivCommandResult<ivF1CommandError>;
                // On StateNotChanged every scan in the list, not only new ones, is marked as
                // database-sourced and renamed. StateChanged is accepted silently, and any other
                // code shows the notes.
                switch (result.Error)
                {
                    case ivF1CommandError.eCommandExecutionSucceedAndStateNotChanged:
                        for (int i = 0; i < m_electronic_system.ScanManager.ScanList.Count; i++)
                        {
                            ivKernel.ivDataScan scan = m_electronic_system.ScanManager.ScanList[i];
                            scan.Source = ivDataScan.ivDataScanSource.eDataBase;
                            this.RefreshScanNodeName(scan);
                        }
                        break;
                    case ivF1CommandError.eCommandExecutionSucceedAndStateChanged:
                        // This is may, because every time a calibration file is added, the electronic system creates a scan by default
                        break;
                    default:
                        MessageForm.ShowMessageForm(this, string.Format("The scan could not be loaded: '{0}'", result.Notes));
                        return;
                }
            }
        }

        /// <summary>
        /// Attached to and detached from the Connected event in the ElectronicSystem setter.
        /// </summary>
        void OnElectronicSystemConnected(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Designer fields. splitContainer1's left panel holds groupBox3, which holds the button
        /// column (panel1) and the tree (panel2); its right panel holds groupBox4 with
        /// panel_shot_detail.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Button ButtonNewScan;
        private System.Windows.Forms.Button ButtonEraseScan;
        private System.Windows.Forms.Button ButtonLoadScan;
        private System.Windows.Forms.TreeView ScanTreeView;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Panel panel_shot_detail;
        private System.Windows.Forms.Button LoadFromDBButton;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button ButtonSaveScan;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposing the control also disposes its child controls through the base class,
            // including m_focal_law_chart inside panel_shot_detail.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.ScanTreeView = new System.Windows.Forms.TreeView();
            this.ButtonEraseScan = new System.Windows.Forms.Button();
            this.ButtonLoadScan = new System.Windows.Forms.Button();
            this.ButtonNewScan = new System.Windows.Forms.Button();
            this.LoadFromDBButton = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.panel_shot_detail = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ButtonSaveScan = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(5, 5);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.groupBox3);
            this.splitContainer1.Panel2.Controls.Add(this.groupBox4);
            this.splitContainer1.Size = new System.Drawing.Size(842, 211);
            this.splitContainer1.SplitterDistance = 300;
            this.splitContainer1.TabIndex = 0;
            // 
            // ScanTreeView
            // 
            this.ScanTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScanTreeView.Location = new System.Drawing.Point(2, 0);
            this.ScanTreeView.Name = "ScanTreeView";
            this.ScanTreeView.ShowNodeToolTips = true;
            this.ScanTreeView.Size = new System.Drawing.Size(198, 192);
            this.ScanTreeView.TabIndex = 0;
            this.ScanTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.ScanTreeView_AfterSelect);
            // 
            // ButtonEraseScan
            // 
            this.ButtonEraseScan.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ButtonEraseScan.Image = global::ivF1.Properties.Resources.DeleteHS;
            this.ButtonEraseScan.Location = new System.Drawing.Point(6, 115);
            this.ButtonEraseScan.Name = "ButtonEraseScan";
            this.ButtonEraseScan.Size = new System.Drawing.Size(83, 32);
            this.ButtonEraseScan.TabIndex = 5;
            this.ButtonEraseScan.Text = "Erase";
            this.ButtonEraseScan.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ButtonEraseScan.UseVisualStyleBackColor = true;
            this.ButtonEraseScan.Click += new System.EventHandler(this.ButtonEraseScan_Click);
            // 
            // ButtonLoadScan
            // 
            this.ButtonLoadScan.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ButtonLoadScan.Image = global::ivF1.Properties.Resources.folder3;
            this.ButtonLoadScan.Location = new System.Drawing.Point(6, 41);
            this.ButtonLoadScan.Name = "ButtonLoadScan";
            this.ButtonLoadScan.Size = new System.Drawing.Size(83, 32);
            this.ButtonLoadScan.TabIndex = 4;
            this.ButtonLoadScan.Text = "Load";
            this.ButtonLoadScan.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ButtonLoadScan.UseVisualStyleBackColor = true;
            this.ButtonLoadScan.Click += new System.EventHandler(this.ButtonLoadScan_Click);
            // 
            // ButtonNewScan
            // 
            this.ButtonNewScan.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ButtonNewScan.Image = global::ivF1.Properties.Resources.NewDocumentHS;
            this.ButtonNewScan.Location = new System.Drawing.Point(6, 3);
            this.ButtonNewScan.Name = "ButtonNewScan";
            this.ButtonNewScan.Size = new System.Drawing.Size(83, 32);
            this.ButtonNewScan.TabIndex = 3;
            this.ButtonNewScan.Text = "New";
            this.ButtonNewScan.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ButtonNewScan.UseVisualStyleBackColor = true;
            this.ButtonNewScan.Click += new System.EventHandler(this.ButtonNewScan_Click);
            // 
            // LoadFromDBButton
            // 
            this.LoadFromDBButton.ForeColor = System.Drawing.SystemColors.WindowText;
            this.LoadFromDBButton.Image = global::ivF1.Properties.Resources.OpenDatabase;
            this.LoadFromDBButton.Location = new System.Drawing.Point(6, 153);
            this.LoadFromDBButton.Name = "LoadFromDBButton";
            this.LoadFromDBButton.Size = new System.Drawing.Size(83, 32);
            this.LoadFromDBButton.TabIndex = 6;
            this.LoadFromDBButton.Text = "From DB";
            this.LoadFromDBButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.LoadFromDBButton.UseVisualStyleBackColor = true;
            this.LoadFromDBButton.Click += new System.EventHandler(this.ButtonLoadFromDatabaseScan_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.panel_shot_detail);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox4.ForeColor = System.Drawing.SystemColors.Window;
            this.groupBox4.Location = new System.Drawing.Point(0, 0);
            this.groupBox4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Padding = new System.Windows.Forms.Padding(5, 0, 5, 3);
            this.groupBox4.Size = new System.Drawing.Size(538, 211);
            this.groupBox4.TabIndex = 29;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Shot detail";
            // 
            // panel_shot_detail
            // 
            this.panel_shot_detail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_shot_detail.Location = new System.Drawing.Point(5, 13);
            this.panel_shot_detail.Margin = new System.Windows.Forms.Padding(0);
            this.panel_shot_detail.Name = "panel_shot_detail";
            this.panel_shot_detail.Size = new System.Drawing.Size(528, 195);
            this.panel_shot_detail.TabIndex = 1;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.panel2);
            this.groupBox3.Controls.Add(this.panel1);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.ForeColor = System.Drawing.SystemColors.Window;
            this.groupBox3.Location = new System.Drawing.Point(0, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(300, 211);
            this.groupBox3.TabIndex = 7;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Manage Scans";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ButtonSaveScan);
            this.panel1.Controls.Add(this.ButtonEraseScan);
            this.panel1.Controls.Add(this.ButtonLoadScan);
            this.panel1.Controls.Add(this.ButtonNewScan);
            this.panel1.Controls.Add(this.LoadFromDBButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(3, 16);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(94, 192);
            this.panel1.TabIndex = 7;
            // 
            // ButtonSaveScan
            // 
            this.ButtonSaveScan.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ButtonSaveScan.Image = global::ivF1.Properties.Resources.Save;
            this.ButtonSaveScan.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ButtonSaveScan.Location = new System.Drawing.Point(6, 77);
            this.ButtonSaveScan.Name = "ButtonSaveScan";
            this.ButtonSaveScan.Size = new System.Drawing.Size(83, 32);
            this.ButtonSaveScan.TabIndex = 7;
            this.ButtonSaveScan.Text = "Save";
            this.ButtonSaveScan.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ButtonSaveScan.UseVisualStyleBackColor = true;
            this.ButtonSaveScan.Click += new System.EventHandler(this.ButtonSaveScan_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.ScanTreeView);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(97, 16);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.panel2.Size = new System.Drawing.Size(200, 192);
            this.panel2.TabIndex = 8;
            // 
            // ivF1ScanManagerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.Controls.Add(this.splitContainer1);
            this.Name = "ivF1ScanManagerControl";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(852, 221);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }    
}
