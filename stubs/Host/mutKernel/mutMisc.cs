// Stand-in for the host application's framework (mutKernel): calibration report, world coordinates provider, utilities.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace mutKernel
{
    public enum CALIBRATION_REPORT_ID
    {
        SUMIAD,
        F1,
        CHANNEL,
        RX,
        TX,
        RXMODE,
        GAIN,
        DIGITALGAIN,
        PULSERVOLTAGE,
        SMOOTHING,
        SAMPFREQ,
        ASCANPREESCALER,
        ASCANMODE8BITS,
        ASCANMODECOMPRESSION,
        MUTEENABLE,
        MUTELENGTH,
    }

    public class mutCalibrationReportNode
    {
        private List<mutCalibrationReportNode> m_nodes = new List<mutCalibrationReportNode>();

        public mutCalibrationReportNode(string id, string value) { Id = id; Value = value; }

        public string Id { get; set; }
        public string Value { get; set; }
        public List<mutCalibrationReportNode> Nodes { get { return m_nodes; } }

        public void Add(mutCalibrationReportNode node) { m_nodes.Add(node); }
    }

    public class mutCalibrationReport
    {
        private List<mutCalibrationReportNode> m_nodes = new List<mutCalibrationReportNode>();

        public List<mutCalibrationReportNode> Nodes { get { return m_nodes; } }

        public void Add(mutCalibrationReportNode node) { m_nodes.Add(node); }
    }

    public enum PROVIDER_TYPE
    {
        PROVIDER_NONE,
        PROVIDER_HARDWARE_JOB,
    }

    /// <summary>Source of world coordinates (machine positions); the plug-in derives its hardware provider from it.</summary>
    public class mutWorldCoordinatesProvider : mutISerializable
    {
        protected PROVIDER_TYPE m_provider_type = PROVIDER_TYPE.PROVIDER_NONE;
        private WutKernel.WWorldCoordinatesProvider m_base_wrapper;
        private string m_configuration_file = "";
        private string m_auxiliary_path = "";
        private bool m_connected;

        public virtual WutKernel.WWorldCoordinatesProvider Wrapper { get { return m_base_wrapper; } set { m_base_wrapper = value; } }
        public virtual string ConfigurationFile { get { return m_configuration_file; } set { m_configuration_file = value; } }
        public virtual string AuxiliaryPath { get { return m_auxiliary_path; } set { m_auxiliary_path = value; } }

        public virtual bool Connect() { m_connected = true; return true; }
        public virtual bool Disconnect() { m_connected = false; return true; }
        public virtual bool Syncronize() { return m_connected; }
        public virtual void SolveIdentifiers() { }

        public virtual XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            XmlNode node = mutXMLTools.AddObjectNode("WorldCoordinatesProvider", "1", GetType(), doc);
            mutXMLTools.CreateAttribute("ConfigurationFile", node, doc).Value = ConfigurationFile;
            parent.AppendChild(node);
            return node;
        }

        public virtual XmlNode DeSerialize(XmlNode parent)
        {
            XmlNode node = null;
            if (mutXMLTools.VerifyNode(parent, "WorldCoordinatesProvider", ref node) == 1)
            {
                string file = ConfigurationFile;
                if (mutXMLTools.AttributeToString(node.Attributes["ConfigurationFile"], ref file))
                    ConfigurationFile = file;
            }
            return node;
        }
    }

    public static class mutKernelUtils
    {
        /// <summary>The attribute of type T on the enum member value, or null.</summary>
        public static T GetAttribute<T>(Enum value) where T : Attribute
        {
            System.Reflection.FieldInfo field = value.GetType().GetField(value.ToString());
            return field == null ? null : (T)Attribute.GetCustomAttribute(field, typeof(T));
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class mutDataEnumDisplayValueAttribute : Attribute
    {
        public mutDataEnumDisplayValueAttribute(string value) { Value = value; }
        public string Value { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class mutDataEnumTooltipValueAttribute : Attribute
    {
        public mutDataEnumTooltipValueAttribute(string value) { Value = value; }
        public string Value { get; private set; }
    }

    public static class mutExtensions
    {
        public static bool EqualsEpsilon(this double value, double other, double epsilon)
        {
            return Math.Abs(value - other) <= epsilon;
        }
    }

    public class Event
    {
    }

    /// <summary>Number text in the invariant culture, so files written on one machine read back on any other.</summary>
    /// <summary>The host's customisable texts: without a customisation a key stands for itself.</summary>
    public static class ivCustomLiterals
    {
        public static string GetCustomText(string key) { return key; }
    }

    public static class ivCultureHelper
    {
        public static string DoubleToString(double value) { return value.ToString(CultureInfo.InvariantCulture); }
        public static string DoubleToString(string format, params object[] args) { return string.Format(CultureInfo.InvariantCulture, format, args); }
        public static string DoubleToString(double value, int decimals) { return value.ToString("F" + decimals, CultureInfo.InvariantCulture); }
        public static string FloatToString(float value) { return value.ToString(CultureInfo.InvariantCulture); }
        public static bool TryParseDouble(string text, out double value)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }
        public static bool TryParseFloat(string text, ref float value)
        {
            float result;
            if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                return false;
            value = result;
            return true;
        }
    }
}
