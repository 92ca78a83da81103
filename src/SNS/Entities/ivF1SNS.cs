/*
 * Holds the enabled state and the last calibration for one setting. Enabling and calibrating go to
 * the electronic manager, keyed by the setting provider's Id, and local state changes only when
 * the manager reports success. The state is saved to XML as Enabled and effort attributes plus
 * optional SNSI and SNSO children. Loading a saved SNSO also hands it back to the manager, so
 * restoring has an effect outside this object.
 */
using System;
using System.Xml;
using ivF1.SNS.Interfaces;
using mutKernel;

namespace ivF1.SNS.Entities
{
    public class ivF1SNS : mutISerializable
    {
        /// <summary>
        /// Both extensions are stored without the dot. The file classes add "." when they check a
        /// path and when they name a temp file, and built-in resource keys must start with the
        /// upper-case input extension.
        /// </summary>
        public static readonly string CalibrationInputFileExtension = "snsi";
        public static readonly string CalibrationOutputFileExtension = "snso";

        private IivF1SNSElectronicManager m_sns_electronic_manager;
        /// <summary>
        /// This is not checked for null in the constructor, but every manager call reads its Id.
        /// </summary>
        private IivF1SettingIdProvider m_setting_id_provider;

        /// <summary>
        /// Starts false and changes only when the manager accepts an enable or disable command.
        /// </summary>
        public bool Enabled { get; private set; }
        public double LastCalibrationEffort { get; private set; }
        public ivF1SNSIFile LastCalibrationSNSIFile { get; private set; }
        public ivF1SNSOFile LastCalibrationSNSOFile { get; private set; }

        #region Constructors
        public ivF1SNS(IivF1SNSElectronicManager snsElectronicManager, IivF1SettingIdProvider settingIdProvider)
        {
            if (snsElectronicManager == null)
                throw new ArgumentNullException("snsElectronicManager");

            m_sns_electronic_manager = snsElectronicManager;
            m_setting_id_provider = settingIdProvider;
        }
        #endregion

        /// <summary>
        /// On refusal Enabled keeps its previous value, so it keeps matching the last accepted
        /// command.
        /// </summary>
        public bool EnableSNS(bool enable)
        {
            if (m_sns_electronic_manager.EnableSNS(m_setting_id_provider.Id, enable))
            {
                Enabled = enable;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Effort is checked inclusively, so 0 and 100 pass and 100.5 throws. A null SNSO from the
        /// manager counts as failure and leaves the previous Last* values untouched.
        /// </summary>
        public bool CalibrateSNS(double effort, ivF1SNSIFile snsiFile)
        {
            if (effort < 0 || effort > 100)
                throw new ArgumentOutOfRangeException("effort");
            if (snsiFile == null)
                throw new ArgumentNullException("snsiFile");

            ivF1SNSOFile snsoFile = m_sns_electronic_manager.CalibrateSNS(m_setting_id_provider.Id, effort, snsiFile);
            if (snsoFile != null)
            {
                LastCalibrationEffort = effort;
                LastCalibrationSNSIFile = snsiFile;
                LastCalibrationSNSOFile = snsoFile;

                return true;
            }

            return false;
        }

        #region mutISerializable
        /// <summary>
        /// Enabled is written through bool.ToString, and the effort is written through the culture
        /// helper so it reads back with the matching parser. Each file is nested inside its own
        /// SNSI or SNSO element and is left out when null. The node is attached to parent before it
        /// is returned.
        /// </summary>
        public XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            XmlNode snsiNode = mutXMLTools.AddObjectNode("SNSIFile", "1", GetType(), doc);

            mutXMLTools.CreateAttribute("Enabled", snsiNode, doc).Value = Enabled.ToString();
            mutXMLTools.CreateAttribute("LastCalibrationEffort", snsiNode, doc).Value = mutKernel.ivCultureHelper.DoubleToString(LastCalibrationEffort);
            if (LastCalibrationSNSIFile != null)
            {
                XmlElement snsiElement = doc.CreateElement("SNSI");
                snsiNode.AppendChild(snsiElement);
                LastCalibrationSNSIFile.Serialize(snsiElement, doc);
            }

            if (LastCalibrationSNSOFile != null)
            {
                XmlElement snsoElement = doc.CreateElement("SNSO");
                snsiNode.AppendChild(snsoElement);
                LastCalibrationSNSOFile.Serialize(snsoElement, doc);
            }

            parent.AppendChild(snsiNode);

            return snsiNode;
        }

        public XmlNode DeSerialize(XmlNode parent)
        {
            XmlNode node = null;
            // Members are filled only when VerifyNode returns 1; any other result returns the node
            // and leaves the current state as it was.
            int isMyNode = mutXMLTools.VerifyNode(parent, "SNSIFile", ref node);
            if (isMyNode == 1)
                AssignMembers(node);

            return node;
        }

        /// <summary>
        /// If the feature is enabled, the saved state must contain both the SNSI and the SNSO
        /// child or neither of them; a disabled state may leave either one out.
        /// </summary>
        private void AssignMembers(XmlNode node)
        {
            bool aux_bool = false;
            double aux_double = 0.0;
            XmlAttribute xmlAttribute;

            //--Enabled
            xmlAttribute = node.Attributes["Enabled"];
            // A missing or unparsable attribute throws mutXMLFileException, and members assigned
            // before that point keep their new values.
            if (!mutXMLTools.AttributeToBool(xmlAttribute, ref aux_bool))
                throw new mutXMLFileException(string.Format("ivF1SNS: Enabled not found"));
            Enabled = aux_bool;

            //--LastCalibrationEffort
            xmlAttribute = node.Attributes["LastCalibrationEffort"];
            if (!mutXMLTools.AttributeToDouble(xmlAttribute, ref aux_double))
                throw new mutXMLFileException(string.Format("ivF1SNS: LastCalibrationEffort not found"));
            LastCalibrationEffort = aux_double;

            //--LastCalibrationSNSI
            XmlNode snsiNode = node.SelectSingleNode("SNSI");
            if (snsiNode == null)
            {
                // With SNSI absent, loading fails only if the feature is enabled and SNSO is
                // present. For example, an enabled state with neither child loads, and both files
                // end up null.
                if(Enabled && node.SelectSingleNode("SNSO") != null)
                    throw new mutXMLFileException(string.Format("ivF1SNS: SNS enabled but SNSI not found"));

                LastCalibrationSNSIFile = null;
            }
            else
            {
                LastCalibrationSNSIFile = new ivF1SNSIFile();
                // The file's own DeSerialize looks for its node inside the SNSI wrapper element.
                LastCalibrationSNSIFile.DeSerialize(snsiNode);
            }


            //--LastCalibrationSNSO
            XmlNode snsoNode = node.SelectSingleNode("SNSO");
            if (snsoNode == null)
            {
                if (Enabled && snsiNode != null)
                    throw new mutXMLFileException(string.Format("ivF1SNS: SNS enabled but SNSO not found"));

                LastCalibrationSNSOFile = null;
            }
            else
            {
                LastCalibrationSNSOFile = new ivF1SNSOFile();
                LastCalibrationSNSOFile.DeSerialize(snsoNode);

                // Only a restored SNSO is pushed to the manager for the current setting; when SNSO
                // is absent, nothing is sent.
                m_sns_electronic_manager.SetSNSCalibration(m_setting_id_provider.Id, LastCalibrationSNSOFile);
            }
        }
        #endregion

        #region EqualsAndHashCode
        protected bool Equals(ivF1SNS other)
        {
            // The files are compared with the static object.Equals, which handles nulls and then
            // uses the files' content-based Equals.
            return Enabled.Equals(other.Enabled) && LastCalibrationEffort.Equals(other.LastCalibrationEffort)
                   && Equals(LastCalibrationSNSIFile, other.LastCalibrationSNSIFile)
                   && Equals(LastCalibrationSNSOFile, other.LastCalibrationSNSOFile);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime type must match, so a subclass instance never equals a base
            // instance.
            if (obj.GetType() != GetType()) return false;
            return Equals((ivF1SNS)obj);
        }

        public override int GetHashCode()
        {
            // Mixes the same four members that Equals compares, multiplying by 397 between steps,
            // so equal objects hash equal.
            int hashCode = Enabled.GetHashCode();
            hashCode = (hashCode * 397) ^ LastCalibrationEffort.GetHashCode();
            hashCode = (hashCode * 397) ^ (LastCalibrationSNSIFile != null ? LastCalibrationSNSIFile.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (LastCalibrationSNSOFile != null ? LastCalibrationSNSOFile.GetHashCode() : 0);
            return hashCode;
        }
        #endregion
    }
}
