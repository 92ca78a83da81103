/*
 * A lazily shared single instance scans the resource set once, when the class is first used. It
 * turns every entry whose key starts with the upper-case input extension into a built-in input
 * file, and it rejects a repeated name or id. Callers can get a copy of the list or look up a file
 * by id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ivF1.SNS.Entities;
using ivF1.SNS.Exceptions;
using ivF1.SNS.Interfaces;

namespace ivF1.SNS.Implementations
{
    public class ivF1BuiltInSNSIFileDetector : IivF1BuiltInSNSIFileDetector
    {
        /// <summary>
        /// Built by the static initializer, so any exception thrown during the scan surfaces when
        /// the class is first used and that instance is never created.
        /// </summary>
        private static readonly ivF1BuiltInSNSIFileDetector m_instance = new ivF1BuiltInSNSIFileDetector();

        private List<ivF1SNSIFile> m_snsi_files;

        private ivF1BuiltInSNSIFileDetector()
        {
            m_snsi_files = new List<ivF1SNSIFile>();
            // The resource set is read for the current UI culture, created if it is not loaded
            // yet, and falls back to parent cultures.
            foreach (DictionaryEntry o in Properties.Resources.ResourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true))
            {
                ivF1SNSIFile file ;
                // Each matching key must also meet the resource constructor's format rules, and
                // its value is cast to byte[]; one bad entry stops the whole scan.
                if (o.Key.ToString().StartsWith(ivF1SNS.CalibrationInputFileExtension.ToUpper()))
                {
                    file = ivF1SNSIFile.CreateSNSIFileFromResource(o.Key.ToString(), (byte[])o.Value);

                    if (m_snsi_files.Any(f => f.Name == file.Name))
                        throw new Exception(string.Format("Built-in {0} file name cannot be repeated", ivF1SNS.CalibrationInputFileExtension));

                    if (m_snsi_files.Any(f => f.BuiltInId == file.BuiltInId))
                        throw new Exception(string.Format("Built-in {0} file id cannot be repeated", ivF1SNS.CalibrationInputFileExtension));

                    m_snsi_files.Add(file);
                }
            }
        }

        public List<ivF1SNSIFile> GetBuiltInSNSIFiles()
        {
            // Returns a new list so callers cannot change the stored one, but the file objects
            // inside are shared.
            return new List<ivF1SNSIFile>(m_snsi_files);
        }

        public ivF1SNSIFile GetSNSIFileById(int id)
        {
            // Returns null when no file has the id; the constructor rejects repeated ids, so no
            // two files can match.
            return m_snsi_files.SingleOrDefault(snsi => snsi.BuiltInId == id);
        }

        public static ivF1BuiltInSNSIFileDetector Instance
        {
            get { return m_instance; }
        }
    }
}
