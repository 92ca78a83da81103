// Stand-in for the host application's framework (ivKernel): configuration, panels, calibration status and exceptions.
using System;
using System.Drawing;
using System.Xml;
using mutKernel;

namespace ivKernel
{
    /// <summary>The configuration of an acquisition system, kept in an XML file.</summary>
    public class ivConfiguration : mutISerializable, IDisposable
    {
        public string Equipment { get; set; }

        public virtual XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            XmlNode node = mutXMLTools.AddObjectNode("Configuration", "1", GetType(), doc);
            parent.AppendChild(node);
            mutXMLTools.CreateAttribute("Equipment", node, doc).Value = Equipment ?? "";
            return node;
        }

        public virtual XmlNode DeSerialize(XmlNode parent)
        {
            XmlNode node = null;
            if (parent != null && mutXMLTools.VerifyNode(parent, "Configuration", ref node) > 0 && node.Attributes["Equipment"] != null)
                Equipment = node.Attributes["Equipment"].Value;
            return node;
        }

        public virtual bool LoadFile(string name)
        {
            if (name == null || !System.IO.File.Exists(name)) return false;
            XmlDocument document = new XmlDocument();
            document.Load(name);
            DeSerialize(document);
            return true;
        }

        public virtual bool SaveFile(string fileName)
        {
            if (fileName == null) return false;
            XmlDocument document = new XmlDocument();
            Serialize(document, document);
            document.Save(fileName);
            return true;
        }

        public virtual void Dispose() { }
    }

    /// <summary>The group of host panels a control panel is shown in. Other spellings the plug-in uses are aliases.</summary>
    public enum PanelGoup
    {
        MAIN_GROUP,
        Acquisition,
        Operation,
        Signals,
        Board,
        FIRECTONED,
        System,
        Diagnostic, Diagnostics = Diagnostic,
        Tools,
        ReportTools,
        Analysis,
        OUTPUT,
    }

    /// <summary>A control panel the host shows for an acquisition system.</summary>
    public interface ivPanelControl
    {
        Icon Icon { get; }
        string Caption { get; }
        Image LargeImage { get; }
        Image SmallImage { get; }
        PanelGoup GroupType { get; }
        ivAcquisitionSystem ElectronicSystem { get; set; }
    }

    public class ivSaveCalibrationStatus
    {
        public ivSaveCalibrationStatus(bool can_save, string message, Action correction_action)
        {
            CanSave = can_save;
            Message = message;
            CorrectionAction = correction_action;
        }

        public static ivSaveCalibrationStatus AbleToSave { get { return new ivSaveCalibrationStatus(true, string.Empty, null); } }

        public bool CanSave { get; private set; }
        public string Message { get; private set; }
        public Action CorrectionAction { get; private set; }
    }

    public class ivCalibrationFileException : Exception
    {
        public ivCalibrationFileException(string message) : base(message) { }
    }
}

namespace ivKernel.ivAcquisitionUTAdditionalSettings
{
    /// <summary>Settings of one acquisition system kept by the host: text entries by key.</summary>
    public class ivAcquisitionSystemSpecificSettings
    {
        private readonly System.Collections.Generic.Dictionary<string, string> m_entries = new System.Collections.Generic.Dictionary<string, string>();

        public string EquipmentName { get; set; }

        /// <summary>The entry's text, or null when it was never set.</summary>
        public string GetEntry(string key)
        {
            string value;
            return m_entries.TryGetValue(key, out value) ? value : null;
        }

        public void SetEntry(string key, string value) { m_entries[key] = value; }
    }
}
