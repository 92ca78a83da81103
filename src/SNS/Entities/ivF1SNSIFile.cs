/*
 * Represents a calibration input file that comes either from a user-chosen path or from an
 * embedded resource, and in both cases keeps its raw bytes in Data. Resource-based and
 * XML-restored files get a GUID-named temp copy so that Path points to real bytes. XML keeps
 * built-in files by id alone and rebuilds them from the built-in detector on load, while user
 * files keep Name and Base64 Data. Equality covers Name, the built-in fields and byte content, but
 * not Path.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using ivF1.SNS.Exceptions;
using ivF1.SNS.Implementations;
using mutKernel;

namespace ivF1.SNS.Entities
{
    public class ivF1SNSIFile : mutISerializable
    {
        /// <summary>
        /// A path file takes its file name without extension, with underscores turned into spaces;
        /// a resource file joins the segments after the id with spaces.
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// Null until the bytes are on disk. A path file keeps the user's path, and other files get
        /// a temp path.
        /// </summary>
        public string Path { get; private set; }
        public bool IsBuiltIn { get; private set; }
        /// <summary>
        /// -1 for files that are not built in.
        /// </summary>
        public int BuiltInId { get; private set; }
        public byte[] Data { get; private set; }

        #region Constructors
        /// <summary>
        /// Leaves every member at its default until DeSerialize fills it.
        /// </summary>
        public ivF1SNSIFile()
        {
        }
        /// <summary>
        /// Checks run in order: null, existence, then extension without regard to case. So
        /// "CAL.SNSI" passes and "cal.snso" throws.
        /// </summary>
        private ivF1SNSIFile(string path)
        {
            if (path == null)
                throw new ivF1SNSException(string.Format("The {0} file path is wrong", ivF1SNS.CalibrationInputFileExtension));

            if (!File.Exists(path))
                throw new ivF1SNSException(String.Format("The {0} file path is wrong", ivF1SNS.CalibrationInputFileExtension));

            if (!String.Equals(System.IO.Path.GetExtension(path), "." + ivF1SNS.CalibrationInputFileExtension, StringComparison.InvariantCultureIgnoreCase))
                throw new ivF1SNSException(String.Format("The selected file is not a {1} file. The extension is: {0}", System.IO.Path.GetExtension(path), ivF1SNS.CalibrationInputFileExtension));

            // For example, a path ending in My_Cal.snsi gives the Name "My Cal".
            Name = System.IO.Path.GetFileNameWithoutExtension(path).Replace("_", " ");
            Path = path;
            IsBuiltIn = false;
            BuiltInId = -1;
            Data = null;

            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                // The whole file is read in one call, with its size on disk as the count.
                var length = new FileInfo(path).Length;
                Data = reader.ReadBytes((int)length);
            }
        }
        /// <summary>
        /// The resource key must split on '_' into the upper-case extension, an integer id and at
        /// least one name part. For example, "SNSI_3_Factory_Default" gives id 3 and the name
        /// "Factory Default".
        /// </summary>
        private ivF1SNSIFile(string resourceName, byte[] data)
        {
            if(data == null)
                throw new ivF1SNSException(String.Format("The resource data is not right"));

            if(string.IsNullOrEmpty(resourceName))
                throw new ivF1SNSException(String.Format("The resource name is not right"));

            var splitted = resourceName.Split('_');
            if(splitted.Length < 3)
                throw new ivF1SNSException(String.Format("The resource data is not right"));

            // This prefix check is case-sensitive against the upper-cased extension.
            if (splitted[0] != ivF1SNS.CalibrationInputFileExtension.ToUpper())
                throw new ivF1SNSException(String.Format("The resource name is not right, the format must be {0}_###_Name_Of_The_Resource", ivF1SNS.CalibrationInputFileExtension.ToUpper()));

            int id = -1;
            if (!int.TryParse(splitted[1], out id))
                throw new ivF1SNSException(String.Format("The resource name is not right, the format must be {0}_###_Name_Of_The_Resource", ivF1SNS.CalibrationInputFileExtension.ToUpper()));

            // Name starts as null, which += treats as empty. The loop leaves one trailing space,
            // and the Substring removes it: "Factory Default " becomes "Factory Default".
            for(int i = 2; i < splitted.Length; i++)
                Name += splitted[i] + " ";
            Name = Name.Substring(0, Name.Length - 1);

            Path = null;
            IsBuiltIn = true;
            BuiltInId = id;
            Data = data;

            // Path was just set to null, so this always writes a temp copy of the resource bytes.
            CreatePhysicalFileIfItDoesNotExist();
        }
        #endregion

        public static ivF1SNSIFile CreateSNSIFileFromPath(string path)
        {
            return new ivF1SNSIFile(path);
        }

        public static ivF1SNSIFile CreateSNSIFileFromResource(string resourceName, byte[] data)
        {
            return new ivF1SNSIFile(resourceName, data);
        }

        /// <summary>
        /// Does nothing when Path is already set. If the write fails, Path stays null and the error
        /// is rethrown wrapped in ivF1SNSException.
        /// </summary>
        private void CreatePhysicalFileIfItDoesNotExist()
        {
            if (Path == null)
            {
                // A new GUID gives each created file its own temp name.
                string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), string.Format("Name{0}.{1}", Guid.NewGuid().ToString("N"), ivF1SNS.CalibrationInputFileExtension));

                try
                {
                    ivF1Utils.ByteArrayToFile(path, Data);
                    Path = path;
                }
                catch (Exception e)
                {
                    throw new ivF1SNSException("Error writing to file", e);
                }
            }
        }

        #region mutISerializable

        /// <summary>
        /// A built-in file saves only IsBuiltIn and BuiltInId, because its name and bytes come back
        /// from the detector. A user file saves Name and Base64 Data. Path is never saved.
        /// </summary>
        public XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            XmlNode snsiNode = mutXMLTools.AddObjectNode("SNSIFile", "1", GetType(), doc);

            if (IsBuiltIn)
            {
                mutXMLTools.CreateAttribute("IsBuiltIn", snsiNode, doc).Value = IsBuiltIn.ToString();
                mutXMLTools.CreateAttribute("BuiltInId", snsiNode, doc).Value = BuiltInId.ToString();
            }
            else
            {
                mutXMLTools.CreateAttribute("IsBuiltIn", snsiNode, doc).Value = IsBuiltIn.ToString();
                mutXMLTools.CreateAttribute("Name", snsiNode, doc).Value = Name;
                mutXMLTools.CreateAttribute("Data", snsiNode, doc).Value = Convert.ToBase64String(Data);
            }

            parent.AppendChild(snsiNode);

            return snsiNode;
        }

        public XmlNode DeSerialize(XmlNode parent)
        {
            XmlNode node = null;
            int isMyNode = mutXMLTools.VerifyNode(parent, "SNSIFile", ref node);
            if (isMyNode == 1)
                AssignMembers(node);

            return node;
        }

        /// <summary>
        /// Each placeholder is overwritten when its attribute parses; a missing attribute throws
        /// instead.
        /// </summary>
        private void AssignMembers(XmlNode node)
        {
            bool aux_bool = false;
            int aux_int = 0;
            string aux_string = "";
            byte[] aux_data = new byte[1];
            XmlAttribute xmlAttribute;

            //--IsBuiltIn
            xmlAttribute = node.Attributes["IsBuiltIn"];
            if (!mutXMLTools.AttributeToBool(xmlAttribute, ref aux_bool))
                throw new mutXMLFileException(string.Format("ivF1SNSIFile: IsBuiltIn not found"));
            IsBuiltIn = aux_bool;

            if (IsBuiltIn)
            {
                //--BuiltInId
                xmlAttribute = node.Attributes["BuiltInId"];
                if (!mutXMLTools.AttributeToInt(xmlAttribute, ref aux_int))
                    throw new mutXMLFileException("ivF1SNSIFile: BuiltInId not found");
                BuiltInId = aux_int;

                // The file is looked up in the built-in detector by id, and an id with no match
                // fails the load. The result shares that entry's Data array and temp Path. The
                // detector's entries get their Path when they are created, so the write at the end
                // finds Path set and does nothing.
                ivF1SNSIFile builtInFile = ivF1BuiltInSNSIFileDetector.Instance.GetSNSIFileById(aux_int);
                if (builtInFile == null)
                    throw new mutXMLFileException(string.Format("ivF1SNSIFile: {1} file with id '{0}' not found", BuiltInId, ivF1SNS.CalibrationInputFileExtension));

                Name = builtInFile.Name;
                Data = builtInFile.Data;
                Path = builtInFile.Path;
            }
            else
            {
                // Path was not saved, so a restored user file loses its original location and gets
                // a fresh temp copy by the write below.
                BuiltInId = -1;

                //--Name
                xmlAttribute = node.Attributes["Name"];
                if (!mutXMLTools.AttributeToString(xmlAttribute, ref aux_string))
                    throw new mutXMLFileException("ivF1SNSIFile: Name not found");
                Name = aux_string;

                //--Data
                xmlAttribute = node.Attributes["Data"];
                if (!mutXMLTools.AttributeToByteArray(xmlAttribute, ref aux_data))
                    throw new mutXMLFileException("ivF1SNSIFile: Data not found");
                Data = aux_data;
            }

            CreatePhysicalFileIfItDoesNotExist();
        }
        #endregion

        #region EqualsAndHashCode
        protected bool Equals(ivF1SNSIFile other)
        {
            // Path is not compared, so two files with the same name, flags and bytes are equal
            // even when they live in different places.
            if (!string.Equals(Name, other.Name)
                || !IsBuiltIn.Equals(other.IsBuiltIn)
                || BuiltInId != other.BuiltInId)
                return false;

            // Null Data equals only null Data; otherwise the bytes are compared in order.
            if (Data == null && other.Data == null)
                return true;
            if (Data == null && other.Data != null)
                return false;
            if (Data != null && other.Data == null)
                return false;

            return Data.SequenceEqual(other.Data);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((ivF1SNSIFile)obj);
        }

        public override int GetHashCode()
        {
            int hashCode = Name != null ? Name.GetHashCode() : 0;
            hashCode = (hashCode * 397) ^ IsBuiltIn.GetHashCode();
            hashCode = (hashCode * 397) ^ BuiltInId;
            // Only the length of Data is mixed in, which stays consistent with the byte comparison
            // in Equals; files with different bytes of the same length hash alike.
            hashCode = (hashCode * 397) ^ (Data != null ? Data.Length : 0);
            return hashCode;
        }
        #endregion

        public override string ToString()
        {
            return string.Format("Name: {0}, Path: {1}, IsBuiltIn: {2}, BuiltInId: {3}", Name, Path, IsBuiltIn, BuiltInId);
        }
    }
}
