/*
 * Adds calibration settings to the interface gate and writes the gate to, and reads it from, an
 * XML attribute node. Serialize writes doubles through the culture helper and the two calibration
 * enums by name. DeSerialize checks the node, then AssignMembers reads each value back and keeps
 * the current value wherever an attribute is absent or unreadable. The default constructor sets
 * origins to 0 and resolutions to 1, leaves the gate disabled and selects two-echo calibration.
 */
using System;
using mutKernel;
using System.Xml;
using static ivF1.ivF1Channel;
using ivKernel;

namespace ivF1
{
  public class ivF1InterfaceGate : mutInterfaceGate, mutISerializable
  {
    protected ivACQChannel.CALIBRATION_TECHNIQUE m_calibration_technique;
    protected CALIBRATION_MODE m_calibration_mode;

    // technique du calibrage

    public ivF1InterfaceGate(): base()
    {
      SoundPathOrigin = 0;
      SoundPathResolution = 1;
      AmplitudeOrigin = 0;
      AmplitudeResolution = 1;
      Enable = false;

      // default() gives the technique enum member whose value is zero.
      m_calibration_technique = default(ivACQChannel.CALIBRATION_TECHNIQUE);
      m_calibration_mode = CALIBRATION_MODE.CAl_TWO_ECHOES;
    }
    

    public ivF1InterfaceGate(ivF1InterfaceGate other)
    {
    }

    #region properties
    public ivACQChannel.CALIBRATION_TECHNIQUE CalibrationTechnique
    {
      get { return m_calibration_technique; }
      set { m_calibration_technique = value; }
    }
    public CALIBRATION_MODE CalibrationMode
    {
      get { return m_calibration_mode; }
      set { m_calibration_mode = value; }
    }
    #endregion

    #region serialization

    /// <summary>
    /// Appends a new InterfaceGate node to parent and stores nine values as attributes.
    /// CalibrationMode and CalibrationTechnique are written with ToString so that AssignMembers can
    /// read them back by name with Enum.Parse.
    /// </summary>
    public XmlNode Serialize(XmlNode parent, XmlDocument doc)
    {
      XmlNode node = mutXMLTools.AddObjectNode("InterfaceGate", "1", this.GetType(), doc);

      parent.AppendChild(node);

      mutXMLTools.CreateAttribute("SoundPathOrigin", node, doc).Value = ivCultureHelper.DoubleToString(SoundPathOrigin);
      mutXMLTools.CreateAttribute("SoundPathResolution", node, doc).Value = ivCultureHelper.DoubleToString(SoundPathResolution);
      mutXMLTools.CreateAttribute("SamplingFrequency", node, doc).Value = ivCultureHelper.DoubleToString(SamplingFrequency);
      mutXMLTools.CreateAttribute("DigitalizationFrequency", node, doc).Value = ivCultureHelper.DoubleToString(DigitalizationFrequency);
      mutXMLTools.CreateAttribute("MaterialVelocity", node, doc).Value = ivCultureHelper.DoubleToString(MaterialVelocity);
      mutXMLTools.CreateAttribute("CalibrationMode", node, doc).Value = CalibrationMode.ToString();
      mutXMLTools.CreateAttribute("CalibrationTechnique", node, doc).Value = CalibrationTechnique.ToString();
      mutXMLTools.CreateAttribute("AmplitudeOrigin", node, doc).Value = ivCultureHelper.DoubleToString(AmplitudeOrigin);
      mutXMLTools.CreateAttribute("AmplitudeResolution", node, doc).Value = ivCultureHelper.DoubleToString(AmplitudeResolution);

      return node;
    }
    /// <summary>
    /// Members are loaded only when VerifyNode returns 1 for an InterfaceGate node; the node as
    /// left by VerifyNode is returned either way.
    /// </summary>
    public XmlNode DeSerialize(XmlNode parent)
    {
      XmlNode node = null;
      int ret = mutXMLTools.VerifyNode(parent, "InterfaceGate", ref node);

      if (ret == 1)
      {
        AssignMembers(node);
      }
      return node;
    }

    /// <summary>
    /// Each double attribute is optional: if it is missing or fails to parse, the property keeps
    /// its current value, so a partial node overlays the existing settings.
    /// </summary>
    protected void AssignMembers(XmlNode node)
    {
      double value;

      XmlAttribute xmlAttr = node.Attributes["SoundPathOrigin"];
      if (xmlAttr != null && ivCultureHelper.TryParseDouble(xmlAttr.Value, out value))
        SoundPathOrigin = value;
      xmlAttr = node.Attributes["SoundPathResolution"];
      if (xmlAttr != null && ivCultureHelper.TryParseDouble(xmlAttr.Value, out value))
        SoundPathResolution = value;
      xmlAttr = node.Attributes["SamplingFrequency"];
      if (xmlAttr != null && ivCultureHelper.TryParseDouble(xmlAttr.Value, out value))
        SamplingFrequency = value;
      xmlAttr = node.Attributes["DigitalizationFrequency"];
      if (xmlAttr != null && ivCultureHelper.TryParseDouble(xmlAttr.Value, out value))
        DigitalizationFrequency = value;
      xmlAttr = node.Attributes["MaterialVelocity"];
      if (xmlAttr != null && ivCultureHelper.TryParseDouble(xmlAttr.Value, out value))
        MaterialVelocity = value;
      xmlAttr = node.Attributes["AmplitudeOrigin"];
      if (xmlAttr != null && ivCultureHelper.TryParseDouble(xmlAttr.Value, out value))
        AmplitudeOrigin = value;
      xmlAttr = node.Attributes["AmplitudeResolution"];
      if (xmlAttr != null && ivCultureHelper.TryParseDouble(xmlAttr.Value, out value))
        AmplitudeResolution = value;

      // Both enums are read inside one try. A missing or unknown CalibrationMode name also skips
      // CalibrationTechnique, and any field that fails keeps its earlier value.
      try
      {

        xmlAttr = node.Attributes["CalibrationMode"];
        m_calibration_mode = (CALIBRATION_MODE)Enum.Parse(typeof(CALIBRATION_MODE), xmlAttr.Value);

        xmlAttr = node.Attributes["CalibrationTechnique"];
        m_calibration_technique = (ivACQChannel.CALIBRATION_TECHNIQUE)Enum.Parse(typeof(ivACQChannel.CALIBRATION_TECHNIQUE), xmlAttr.Value);
      }
      catch
      {
      }

    }

    #endregion
  }
}
