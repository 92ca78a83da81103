/*
 * Builds a colour-coded tree that shows how compatible the versions reported by an
 * ivF1SystemVersionManager are, and exports that tree as XML. UpdateVersionTree clears and
 * rebuilds versionTreeView from the manager, using one builder per branch: InspectView, driver
 * with server and client, and modules with driver, FW and FWP. Every node comes from GetNode,
 * which maps a compatibility level to a colour and takes a unique name from the shared m_node_sq
 * counter. The same tree is exported in two ways: written to a file chosen in a save dialog, or
 * handed to the manager as a detached XmlNode through a callback registered during the rebuild.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using CustomControls;
using MutGUIKernel;
using NationalInstruments.UI;

namespace ivF1
{
  public partial class ivF1SystemVersionPanel : UserControl
  {
    /// <summary>
    /// Port placed in the URL that updateButton_Click opens.
    /// </summary>
    private const string UPNP_PORT = "50123";
    /// <summary>
    /// Sequence behind node names "node0", "node1", and so on. It is only incremented and never
    /// reset, so names stay unique across rebuilds.
    /// </summary>
    private int m_node_sq;
    /// <summary>
    /// Its Name is used as the host in the upgrade URL; when it is null, a fixed host is used
    /// instead.
    /// </summary>
    public ivF1 ElectronicSystem;

    public ivF1SystemVersionPanel()
    {
      InitializeComponent();

      m_node_sq = 0;
      // Removes the design-time sample tree, so the panel stays empty until UpdateVersionTree is
      // called.
      versionTreeView.Nodes.Clear();
    }
    public void UpdateVersionTree(ivF1SystemVersionManager versionManager)
    {
      // The rebuild goes through InvokeIfRequired because WinForms controls must be changed on the
      // thread that created them.
      mutGUIUtils.InvokeIfRequired(this, () =>
                                           {
                                             versionTreeView.Nodes.Clear();

                                             // The tree is cleared before this check, so a null or
                                             // uninitialised manager leaves an empty tree and
                                             // registers no summary callback.
                                             if (versionManager == null || !versionManager.Initialized)
                                               return;

                                             var globalCompatibility = versionManager.GetGlobalCompatibilityLevel();

                                             // The root's colour and text follow the overall
                                             // level; for example, LackOfFunctionality gives an
                                             // orange "System versions (Compatibility warnings)".
                                             var systemNode = GetNode(globalCompatibility, string.Format("System versions ({0})", GetDefaultCompatibilityMessage(globalCompatibility)));
                                             versionTreeView.Nodes.Add(systemNode);

                                             systemNode.Nodes.Add(GetIVNode(versionManager.InspectViewInfo));
                                             systemNode.Nodes.Add(GetDriverNode(versionManager.DriverInfo));
                                             systemNode.Nodes.Add(GetModulesNode(versionManager));
                                             
                                             // The callback reads versionTreeView each time it is
                                             // called, so the summary reflects the tree as it is
                                             // at that moment, not a copy taken here.
                                             versionManager.SetSummaryNodeFunction(GetSummaryXmlNode);
                                           });
    }

    /// <summary>
    /// Returns a "Versions" element created from doc but not attached to it; the caller must append
    /// it where it belongs.
    /// </summary>
    private XmlNode GetSummaryXmlNode(XmlDocument doc)
    {
      var versionsNode = doc.CreateNode(XmlNodeType.Element, "Versions", "");
      
      CreateNodes(versionTreeView.Nodes, versionsNode, doc);

      return versionsNode;
    }
    /// <summary>
    /// Depth-first copy that keeps sibling order: each TreeNode becomes a &lt;Node&gt; element
    /// whose "Value" attribute holds the node text, with its children nested inside.
    /// </summary>
    private void CreateNodes(TreeNodeCollection nodesCollection, XmlNode parent, XmlDocument doc)
    {
      for (var i = 0; i < nodesCollection.Count; i++)
      {
        var node = nodesCollection[i];
        var parentNode = doc.CreateNode(XmlNodeType.Element, "Node", "");
        var attribute = doc.CreateAttribute("Value");
        attribute.Value = node.Text;
        parentNode.Attributes.Append(attribute);
        parent.AppendChild(parentNode);
        if (node.Nodes.Count > 0)
          CreateNodes(node.Nodes, parentNode, doc);
      }

    }
    /// <summary>
    /// Writes the whole tree to path, indented and with each attribute on its own line.
    /// OmitXmlDeclaration means WriteStartDocument emits no XML declaration.
    /// </summary>
    private void SaveTreeToXml(string path)
    {
      /*Generate text file*/
      var xmlSettings = new XmlWriterSettings();
      xmlSettings.OmitXmlDeclaration = true;
      xmlSettings.Indent = true;
      xmlSettings.NewLineOnAttributes = true;
      

      var textWriter = XmlWriter.Create(path, xmlSettings);
      textWriter.WriteStartDocument();
      textWriter.WriteStartElement("Versions");
      SaveNodes(versionTreeView.Nodes, textWriter);
      textWriter.WriteEndElement();
      textWriter.Close();
    }
    /// <summary>
    /// Same walk as CreateNodes but streamed to the writer, and the text goes into a "Name"
    /// attribute rather than "Value".
    /// </summary>
    private void SaveNodes(TreeNodeCollection nodesCollection, XmlWriter textWriter)
    {
      for (var i = 0; i < nodesCollection.Count; i++)
      {
        var node = nodesCollection[i];

        /*Add a node*/
        textWriter.WriteStartElement("Node");
        textWriter.WriteAttributeString("Name", node.Text);
        if (node.Nodes.Count > 0)
          SaveNodes(node.Nodes, textWriter);
        // Ends the element only after its children are written, so the output nests like the tree.
        textWriter.WriteEndElement();
      }
    }

    private TreeNode GetIVNode(ivVersionInfo versionInfo)
    {
      // A null or empty product version gives a black Unknown node, whatever the info object would
      // report.
      if (string.IsNullOrEmpty(versionInfo.ProductVersion))
        return GetNode(ivF1CompatibilityLevel.Unknown, "Inspect View - ACQ: Unknown version");

      var globalCompatibility = versionInfo.GetGlobalCompatibilityLevel();

      return GetNode(globalCompatibility, string.Format("Inspect View - ACQ: {0}", versionInfo.ProductVersion));
    }
    private TreeNode GetDriverNode(ivF1DriverVersionInfo info)
    {
      var globalCompatibility = info.GetGlobalCompatibilityLevel();
      // The parent is coloured by the driver's overall level, and its children are added in order:
      // server, then client.
      var driverNode = GetNode(globalCompatibility, string.Format("DriverF1 ({0})", GetDefaultCompatibilityMessage(globalCompatibility)));
      driverNode.Nodes.Add(GetDriverServerNode(info));
      driverNode.Nodes.Add(GetDriverClientServerNode(info));

      return driverNode;
    }
    private TreeNode GetDriverServerNode(ivF1DriverVersionInfo info)
    {
      // The colour comes from GetServerCompatibilityLevel, while the wording below comes from
      // GetServerCompatibility; the text is filled in after the switch.
      var node = GetNode(info.GetServerCompatibilityLevel(), "");
      var serverCompatibility = info.GetServerCompatibility();
      var text = string.Format("Server {0}", info.CurrentServerVersion);

      // Example: Incompatible with sublevel MustHupdateLowLevel and a recommended version of 2.0.2
      // gives "Server <current>. Server MUST be updated to version 2.0.2.X". An Unknown level
      // appends nothing.
      switch (serverCompatibility.Level)
      {
        case ivF1CompatibilityLevel.LackOfFunctionality:
          if (serverCompatibility.Sublevel == ivF1CompatibilitySublevel.MustHupdateLowLevel)
            text += string.Format(". Server should be updated to version {0}.{1}.{2}.X", info.RecommendedServerVersion.AA, info.RecommendedServerVersion.BB, info.RecommendedServerVersion.CC);
          else if (serverCompatibility.Sublevel == ivF1CompatibilitySublevel.MustUpdateHighLevel)
            text += string.Format(". Newer than expected. Recommended {0}.{1}.{2}.X", info.RecommendedServerVersion.AA, info.RecommendedServerVersion.BB, info.RecommendedServerVersion.CC);
          else
            text += ".";
          break;
        case ivF1CompatibilityLevel.Incompatible:
          if (serverCompatibility.Sublevel == ivF1CompatibilitySublevel.MustHupdateLowLevel)
            text += string.Format(". Server MUST be updated to version {0}.{1}.{2}.X", info.RecommendedServerVersion.AA, info.RecommendedServerVersion.BB, info.RecommendedServerVersion.CC);
          else if (serverCompatibility.Sublevel == ivF1CompatibilitySublevel.MustUpdateHighLevel)
            text += string.Format(". Newer than expected. IV-ACQ MUST be upgraded or Server MUST be downgraded to version {0}.{1}.{2}.X", info.RecommendedServerVersion.AA, info.RecommendedServerVersion.BB, info.RecommendedServerVersion.CC);
          else
            text += ".";
          break;
        case ivF1CompatibilityLevel.Compatible:
          text += ". Compatible";
          break;
      }
      node.Text = text;
      return node;
    }
    private TreeNode GetDriverClientServerNode(ivF1DriverVersionInfo info)
    {
      // Built like the server node, but reads RecommendedClientVersion through .Value and prints
      // all four parts.
      var node = GetNode(info.GetClientCompatibilityLevel(), "");
      var clientCompat = info.GetClientCompatibility();
      var text = string.Format("Client {0}", info.CurrentClientVersion);

      switch (clientCompat.Level)
      {
        case ivF1CompatibilityLevel.LackOfFunctionality:
          if (clientCompat.Sublevel == ivF1CompatibilitySublevel.MustHupdateLowLevel)
            text += string.Format(". Server expected older client version ({0}.{1}.{2}.{3})",
              info.RecommendedClientVersion.Value.AA, info.RecommendedClientVersion.Value.BB, info.RecommendedClientVersion.Value.CC, info.RecommendedClientVersion.Value.DD);
          else if (clientCompat.Sublevel == ivF1CompatibilitySublevel.MustUpdateHighLevel)
            text += string.Format(". Server expected newer client version ({0}.{1}.{2}.{3})",
              info.RecommendedClientVersion.Value.AA, info.RecommendedClientVersion.Value.BB, info.RecommendedClientVersion.Value.CC, info.RecommendedClientVersion.Value.DD);
          else
            text += ".";
          break;
        case ivF1CompatibilityLevel.Incompatible:
          if (clientCompat.Sublevel == ivF1CompatibilitySublevel.MustHupdateLowLevel)
            text += string.Format(". Incompatible. Server expected older client version ({0}.{1}.{2}.{3})",
              info.RecommendedClientVersion.Value.AA, info.RecommendedClientVersion.Value.BB, info.RecommendedClientVersion.Value.CC, info.RecommendedClientVersion.Value.DD);
          else if (clientCompat.Sublevel == ivF1CompatibilitySublevel.MustUpdateHighLevel)
            text += string.Format(". Incompatible. Server expected newer client version ({0}.{1}.{2}.{3})",
              info.RecommendedClientVersion.Value.AA, info.RecommendedClientVersion.Value.BB, info.RecommendedClientVersion.Value.CC, info.RecommendedClientVersion.Value.DD);
          else
            text += ".";
          break;
        case ivF1CompatibilityLevel.Compatible:
          text += ". Compatible";
          break;
      }
      node.Text = text;
      return node;
    }
    private TreeNode GetModulesNode(ivF1SystemVersionManager manager)
    {
      // globalCompatibility is reused: first for the modules node, then for each module inside the
      // loop.
      var globalCompatibility = manager.GetModuleInfoGlobalCompatibilityLevel();
      var modulesNode = GetNode(globalCompatibility, string.Format("Modules ({0})", GetDefaultCompatibilityMessage(globalCompatibility)));
      TreeNode node;
      foreach (var module in manager.ModuleInfo)
      {
        globalCompatibility = module.GetGlobalCompatibilityLevel();
        // Label: the module type name with every "iv" removed, the MAC in lowercase hex without
        // padding, and the module's message. For example, an integral MAC of 0x01000001 prints as
        // "0x1000001".
        node = GetNode(globalCompatibility, string.Format("{0} \"0x{1:x}\" ({2})", module.Module.GetType().Name.Replace("iv", ""), module.Module.InfoModule.MAC, GetDefaultCompatibilityMessage(globalCompatibility)));
        modulesNode.Nodes.Add(node);
        
        // Each module's children are always added in this order: driver, FW, FWP.
        node.Nodes.Add(GetModuleDriverNode(module));
        node.Nodes.Add(GetModuleFWNode(module));
        node.Nodes.Add(GetModuleFWPNode(module));
      }
      
      return modulesNode;
    }
    private TreeNode GetModuleDriverNode(ivF1ModuleVersionInfo module)
    {
      var driverCompatibility = module.GetDriverCompatibility();

      var text = string.Empty;

      // A level outside these four cases leaves the text empty, and the node is still added.
      switch (driverCompatibility.Level)
      {
        case ivF1CompatibilityLevel.Unknown:
          text = "Driver server compatibility: Unknown";
          break;
        case ivF1CompatibilityLevel.Compatible:
          text = "Driver server compatibility: Compatible";
          break;
        case ivF1CompatibilityLevel.LackOfFunctionality:
          text = "Driver server compatibility: Compatible (lack of functionaliy). Driver server should be updated";
          break;
        case ivF1CompatibilityLevel.Incompatible:
          text = "Driver server compatibility: Incompatible. Driver server MUST be updated";
          break;
      }
      return GetNode(driverCompatibility.Level, text);
    }
    private TreeNode GetModuleFWNode(ivF1ModuleVersionInfo module)
    {
      var fwCompatibility = module.GetFirmwareCompatibility();

      // FWVersion is nullable; when it has a value, its text comes from ivF1Version.ToString.
      var text = string.Format("FW: {0}", module.FWVersion.HasValue ? module.FWVersion.ToString() : "Unknown version");

      // The level comes from GetFirmwareCompatibility(), while the recommended version and the
      // missing functions come from the FirmwareCompatibility property.
      switch (fwCompatibility.Level)
      {
        case ivF1CompatibilityLevel.Unknown:
          text += " (unknown compatibility)";
          break;
        case ivF1CompatibilityLevel.Compatible:
          text += " (compatible)";
          break;
        case ivF1CompatibilityLevel.LackOfFunctionality:
          if (module.FirmwareCompatibility.RecommendedFWVersion.HasValue)
            text += string.Format("(recommended {0})", module.FirmwareCompatibility.RecommendedFWVersion.Value);
          else
            text += " (FW should be updated. Recommended version not available)";
          break;
        case ivF1CompatibilityLevel.Incompatible:
          if (module.FirmwareCompatibility.RecommendedFWVersion.HasValue)
            text += string.Format("(Incompatible. FW MUST be updated to version {0})", module.FirmwareCompatibility.RecommendedFWVersion.Value);
          else
            text += " (incompatible. FW MUST be updated. Recommended version not available)";
          break;
      }
      var node = GetNode(fwCompatibility.Level, text);
      // Only warning and error levels get children: one node per unavailable function, in the
      // parent's colour.
      if (fwCompatibility.Level == ivF1CompatibilityLevel.Incompatible || fwCompatibility.Level == ivF1CompatibilityLevel.LackOfFunctionality)
      {
        foreach (var nonAvailableFunc in module.FirmwareCompatibility.NotAvailableFunctions)
        {
          node.Nodes.Add(GetNode(fwCompatibility.Level, nonAvailableFunc));
        }
      }

      return node;
    }
    private TreeNode GetModuleFWPNode(ivF1ModuleVersionInfo module)
    {
      var fwpCompatibility = module.GetFirmwareParametersCompatibility();
      // Only Unknown, Compatible and Incompatible are handled. Any other level,
      // LackOfFunctionality included, throws ArgumentOutOfRangeException, which propagates out of
      // the UpdateVersionTree rebuild.
      switch (fwpCompatibility.Level)
      {
        case ivF1CompatibilityLevel.Unknown:
          return GetNode(ivF1CompatibilityLevel.Unknown, "FWP: Unknown compatibility");
        case ivF1CompatibilityLevel.Compatible:
          return GetNode(ivF1CompatibilityLevel.Compatible, "FWP: Compatible");
        case ivF1CompatibilityLevel.Incompatible:
          return GetNode(ivF1CompatibilityLevel.Incompatible, "FWP: Incompatible");
        default:
          throw new ArgumentOutOfRangeException();
      }
    }


    private TreeNode GetNode(ivF1CompatibilityLevel compLevel, string text)
    {
      var node = new TreeNode();
      // Unknown is black, Compatible green, LackOfFunctionality orange and Incompatible red; any
      // other value keeps the default colour.
      switch (compLevel)
      {
        case ivF1CompatibilityLevel.Unknown:
          node.ForeColor = Color.Black;
          break;
        case ivF1CompatibilityLevel.Compatible:
          node.ForeColor = Color.Green;
          break;
        case ivF1CompatibilityLevel.LackOfFunctionality:
          node.ForeColor = Color.Orange;
          break;
        case ivF1CompatibilityLevel.Incompatible:
          node.ForeColor = Color.Red;
          break;
      }
      node.Name = ("node" + (m_node_sq++));
      node.Text = text;
      return node;
    }
    private string GetDefaultCompatibilityMessage(ivF1CompatibilityLevel compLevel)
    {
      // The default branch covers Unknown and any unlisted level.
      switch (compLevel)
      {
        case ivF1CompatibilityLevel.Compatible:
          return "Compatibility OK";
        case ivF1CompatibilityLevel.LackOfFunctionality:
          return "Compatibility warnings";
        case ivF1CompatibilityLevel.Incompatible:
          return "Compatibility errors";
        default:
          return "Unknown compatibility";
      }
    }

    private void saveButton_Click(object sender, System.EventArgs e)
    {
      var saveDialog = new SaveFileDialog
      {
        Filter = "XML Files | *.xml",
        CheckPathExists = true,
      };
      // The file is written only when the user confirms the dialog.
      if (saveDialog.ShowDialog() == DialogResult.OK)
      {
        SaveTreeToXml(saveDialog.FileName);
      }
    }
    private void updateButton_Click(object sender, System.EventArgs e)
    {
      MessageForm.ShowMessageForm(this, "Jalrotor-F1 UPnP Web Configuration will be opened. Please, remember to disconnect IV-ACQ from JalrotorF1 before upgrading the system.");
      Process.Start("IExplore.exe", String.Format("http://{0}:{1}/F1.htm",ElectronicSystem==null?"192.168.1.1":ElectronicSystem.Name, UPNP_PORT));
    }
  }
}
