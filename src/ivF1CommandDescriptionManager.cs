/*
 * Loads the F1Information description of an ivF1 equipment's commands: Initialize has the
 * equipment write the info file, then deserializes it into m_info, which HasInfo checks and Clear
 * drops.
 */
using System.IO;
using System.Xml.Serialization;
using F1Information;

namespace ivF1
{
    public class ivF1CommandDescriptionManager
    {
        #region Properties
        public bool HasInfo
        {
            get { return m_info != null; }
        }
        #endregion

        #region Fields
        private const string m_info_file_name = "F1Info.xml";
        /// <summary>
        /// Resolved once, beside the application's startup folder, and shared by every instance.
        /// </summary>
        private static readonly string m_info_file_path = Path.Combine(System.Windows.Forms.Application.StartupPath, m_info_file_name);
        private readonly ivF1 m_equipment;
        private F1Information.F1Information m_info;
        #endregion

        #region Constructors
        public ivF1CommandDescriptionManager(ivF1 equipment)
        {
            if (equipment == null)
                throw new System.ArgumentNullException("equipment");

            m_equipment = equipment;
        }
        #endregion

        #region Methods
        public void Initialize()
        {
            // The file is read only when the equipment reports success; any open or parse failure
            // is swallowed and leaves m_info as it was.
            if (m_equipment.GetCommandsDescription(m_info_file_path))
            {
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(F1Information.F1Information));

                    // FileMode.Open needs the file to exist already.
                    using (FileStream stream = new FileStream(m_info_file_path, FileMode.Open))
                    {
                        m_info = (F1Information.F1Information) serializer.Deserialize(stream);
                    }
                }
                catch
                {
                }
            }
        }

        public void Clear()
        {
            m_info = null;
        }
        #endregion
    }
}
