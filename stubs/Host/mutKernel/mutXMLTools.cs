// Stand-in for the host application's framework (mutKernel): XML serialization helpers.
using System;
using System.Globalization;
using System.Xml;

namespace mutKernel
{
    /// <summary>
    /// Writes and reads object nodes tagged with Version and ClassName attributes. AddObjectNode
    /// stores the type's assembly-qualified name, which CreateObjectFromNode resolves with
    /// Type.GetType and instantiates through Activator (non-public constructors included), giving
    /// null where the attribute or the type is absent. VerifyNode falls back to 1 for a Version
    /// that is not an integer too, and the AttributeTo helpers write the ref argument only when
    /// parsing succeeds.
    /// </summary>
    public interface mutISerializable
    {
        XmlNode Serialize(XmlNode parent, XmlDocument doc);
        XmlNode DeSerialize(XmlNode node);
    }

    public class mutXMLFileException : Exception
    {
        public mutXMLFileException(string message) : base(message) { }
    }

    public enum ResultXmlValue
    {
        RESULT_XML_OK = 1,
    }

    /// <summary>
    /// Object nodes carry a "Version" and a "ClassName" attribute. VerifyNode returns the version of the
    /// node (1 when it has none) and throws mutXMLFileException when the node is absent.
    /// </summary>
    public static class mutXMLTools
    {
        public const int XML_OK = 1;
        public const int VERIFY_NODE_VALID = 1;
        public const int XML_VERIFY_RIGHT_WITHOUT_VERSION = 1;

        public static class CreateObjectResult
        {
            public const int FOUND = 1;
        }

        public static XmlNode AddObjectNode(string name, string version, Type type, XmlDocument doc)
        {
            XmlNode node = doc.CreateElement(name);
            CreateAttribute("Version", node, doc).Value = version;
            CreateAttribute("ClassName", node, doc).Value = type.AssemblyQualifiedName;
            return node;
        }

        public static XmlAttribute CreateAttribute(string name, XmlNode node, XmlDocument doc)
        {
            XmlAttribute attribute = doc.CreateAttribute(name);
            node.Attributes.Append(attribute);
            return attribute;
        }

        /// <summary>With a parent, finds its child called name; without one, checks node itself (or its child called name).</summary>
        public static int VerifyNode(XmlNode parent, string name, ref XmlNode node)
        {
            XmlNode found = null;
            XmlNode start = parent ?? node;
            if (start != null)
            {
                if (parent == null && start.Name == name)
                    found = start;
                else
                    found = start[name] ?? (start.Name == name ? start : null);
            }
            if (found == null)
                throw new mutXMLFileException("XML node not found: " + name);
            node = found;
            XmlAttribute version = found.Attributes == null ? null : found.Attributes["Version"];
            int value;
            if (version != null && int.TryParse(version.Value, out value))
                return value;
            return XML_VERIFY_RIGHT_WITHOUT_VERSION;
        }

        public static object CreateObjectFromNode(XmlNode node)
        {
            if (node == null || node.Attributes == null)
                return null;
            XmlAttribute class_name = node.Attributes["ClassName"];
            if (class_name == null)
                return null;
            Type type = Type.GetType(class_name.Value);
            if (type == null)
                return null;
            return Activator.CreateInstance(type, true);
        }

        public static object CreateObjectFromNode(XmlNode parent, string name)
        {
            return parent == null ? null : CreateObjectFromNode(parent[name]);
        }

        public static bool AttributeToString(XmlAttribute attribute, ref string value)
        {
            if (attribute == null)
                return false;
            value = attribute.Value;
            return true;
        }

        public static bool AttributeToInt(XmlAttribute attribute, ref int value)
        {
            int result;
            if (attribute == null || !int.TryParse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
                return false;
            value = result;
            return true;
        }

        public static bool AttributeToBool(XmlAttribute attribute, ref bool value)
        {
            bool result;
            if (attribute == null || !bool.TryParse(attribute.Value, out result))
                return false;
            value = result;
            return true;
        }

        public static bool AttributeToDouble(XmlAttribute attribute, ref double value)
        {
            double result;
            if (attribute == null || !ivCultureHelper.TryParseDouble(attribute.Value, out result))
                return false;
            value = result;
            return true;
        }

        public static bool AttributeToByteArray(XmlAttribute attribute, ref byte[] value)
        {
            if (attribute == null)
                return false;
            try
            {
                value = Convert.FromBase64String(attribute.Value);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }
    }
}
