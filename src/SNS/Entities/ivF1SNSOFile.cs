/*
 * Holds the bytes of a calibration output file, read either from a user path or from Base64 in
 * XML. A restored file gets a GUID-named temp copy so that Path exists. Only Data is saved, and
 * equality and hashing look only at the bytes.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using ivF1.SNS.Exceptions;
using mutKernel;

namespace ivF1.SNS.Entities
{
    public class ivF1SNSOFile : mutISerializable
    {
        /// <summary>
        /// Null after the parameterless constructor until deserialization writes the temp copy.
        /// </summary>
        public string Path { get; private set; }
        public byte[] Data { get; private set; }

        #region Constructors
        /// <summary>
        /// Leaves Path and Data null until DeSerialize fills them.
        /// </summary>
        public ivF1SNSOFile()
        {
        }
        /// <summary>
        /// Checks run in order: null, existence, then the extension without regard to case. After
        /// that the whole file is read into Data.
        /// </summary>
        private ivF1SNSOFile(string path)
        {
            if (path == null)
                throw new ivF1SNSException(string.Format("The {0} file path is wrong", ivF1SNS.CalibrationOutputFileExtension));

            if (!File.Exists(path))
                throw new ivF1SNSException(String.Format("The {0} file path is wrong", ivF1SNS.CalibrationOutputFileExtension));

            if (!String.Equals(System.IO.Path.GetExtension(path), "." + ivF1SNS.CalibrationOutputFileExtension, StringComparison.InvariantCultureIgnoreCase))
                throw new ivF1SNSException(String.Format("The selected file is not a {1} file. The extension is: {0}", System.IO.Path.GetExtension(path), ivF1SNS.CalibrationOutputFileExtension));
            
            Path = path;
            Data = null;

            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                var length = new FileInfo(path).Length;
                Data = reader.ReadBytes((int)length);
            }
        }
        #endregion

        public static ivF1SNSOFile CreateSNSOFileFromPath(string path)
        {
            return new ivF1SNSOFile(path);
        }

        /// <summary>
        /// Does nothing when Path is already set. If the write fails, Path stays null and the error
        /// is rethrown wrapped.
        /// </summary>
        private void CreatePhysicalFileIfItDoesNotExist()
        {
            if (Path == null)
            {
                // A new GUID gives each written file its own temp name.
                string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), string.Format("Name{0}.{1}", Guid.NewGuid().ToString("N"), ivF1SNS.CalibrationOutputFileExtension));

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
        /// Only Data is saved, so every load writes a new temp file, even when the original file
        /// had a path.
        /// </summary>
        public XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            XmlNode snsoNode = mutXMLTools.AddObjectNode("SNSOFile", "1", GetType(), doc);

            mutXMLTools.CreateAttribute("Data", snsoNode, doc).Value = Convert.ToBase64String(Data);

            parent.AppendChild(snsoNode);

            return snsoNode;
        }

        public XmlNode DeSerialize(XmlNode parent)
        {
            XmlNode node = null;
            int isMyNode = mutXMLTools.VerifyNode(parent, "SNSOFile", ref node);
            if (isMyNode == 1)
                AssignMembers(node);

            return node;
        }

        private void AssignMembers(XmlNode node)
        {
            byte[] aux_data = new byte[1];
            XmlAttribute xmlAttribute;

            //--Data
            xmlAttribute = node.Attributes["Data"];
            // A missing or unparsable Data attribute throws, and no temp file is written.
            if (!mutXMLTools.AttributeToByteArray(xmlAttribute, ref aux_data))
                throw new mutXMLFileException("ivF1SNSOFile: Data not found");
            Data = aux_data;

            CreatePhysicalFileIfItDoesNotExist();
        }
        #endregion

        #region EqualsAndHashCode
        protected bool Equals(ivF1SNSOFile other)
        {
            // Null Data equals only null Data; otherwise the bytes are compared in order, and Path
            // is ignored.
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
            return Equals((ivF1SNSOFile)obj);
        }

        public override int GetHashCode()
        {
            // The hash is the byte count, or 0 for null, which keeps equal files hashing alike.
            if (Data == null)
                return 0;

            return Data.Length;
        }
        #endregion
    }
}
