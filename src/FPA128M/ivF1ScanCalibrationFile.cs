/*
 * Saves and loads per-shot calibration values as an XML file with an ArrayCalibration root holding
 * a Version and a Shots list of Shot elements. AvailableInformation is a bit set recording which
 * fields the data carries. Loading sets a bit when any shot yields that field, building from an
 * ivF1ScanCalibration claims ALL, and SaveToFile replaces the bits with the caller's options and
 * writes only the selected fields. IsAvailableInfo tests those bits for both readers and the
 * writer.
 */
namespace ivF1.FPA128M
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    public class ivF1ScanCalibrationFile
    {
        public const int Version = 1;

        [Flags]
        public enum ivF1ScanCalibrationFileOptions : uint
        {
            CALIBRATED = 0x00000010,
            /// <summary>
            /// ALL sets every bit, so IsAvailableInfo(ALL) is true only when AvailableInformation
            /// is ALL itself, not after a load that found all five fields.
            /// </summary>
            ALL = uint.MaxValue,
            BASE_DELAY = 0x00000002,
            DELAY_CORRECTION = 0x00000004,
            GAIN_CORRECTION = 0x00000001,
            NONE = 0x00000000,
            SOUND_PATH_ORIGIN = 0x00000008
        }

        public ivF1ScanCalibrationFileOptions AvailableInformation { get; private set; }

        public List<ivF1ShotCalibrationFile> Shots = new List<ivF1ShotCalibrationFile>();

        #region Constructor

        public ivF1ScanCalibrationFile(string filePath)
        {
            this.FillFromFile(filePath);
        }
        public ivF1ScanCalibrationFile(ivF1ScanCalibration calibrationFrom)
        {
            GetDataFromCalibration(calibrationFrom);
            this.AvailableInformation = ivF1ScanCalibrationFileOptions.ALL;
        }
        #endregion

        #region XmlFile Support

        private void FillFromFile(string filePath)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs or entities that the file references are not
            // fetched.
            doc.XmlResolver = null;
            doc.Load(filePath);
            // The first ArrayCalibration element anywhere in the document is used; a missing root,
            // or a missing or non-integer Version, makes the constructor throw.
            XmlNode root = doc.GetElementsByTagName("ArrayCalibration")[0];
            int fileVersion = int.Parse(root.SelectSingleNode("Version").InnerText);

            FillShots(root);
        }

        private void FillShots(XmlNode root)
        {
            this.Shots = new List<ivF1ShotCalibrationFile>();
            // Reset so that the bits reflect only this file.
            AvailableInformation = ivF1ScanCalibrationFileOptions.NONE;
            ivF1ShotCalibrationFile shot;
            foreach (XmlNode node in root.SelectNodes("Shots/Shot"))
            {
                shot = new ivF1ShotCalibrationFile();
                // Each field is optional: when an element is missing (SelectSingleNode returns
                // null) or its text does not parse, the exception is swallowed, the shot keeps its
                // initial value for that field and no bit is set. A bit set by one shot stays set
                // even if later shots lack the field.
                try
                {
                    shot.GainCorrection = double.Parse(node.SelectSingleNode("GainCorrection").InnerText);
                    AvailableInformation |= ivF1ScanCalibrationFileOptions.GAIN_CORRECTION;
                }
                catch { }
                try
                {
                    shot.BaseDelay = uint.Parse(node.SelectSingleNode("BaseDelay").InnerText);
                    AvailableInformation |= ivF1ScanCalibrationFileOptions.BASE_DELAY;
                }
                catch { }
                try
                {
                    shot.DelayCorrection = int.Parse(node.SelectSingleNode("DelayCorrection").InnerText);
                    AvailableInformation |= ivF1ScanCalibrationFileOptions.DELAY_CORRECTION;
                }
                catch { }
                try
                {
                    shot.SoundPathOrigin = double.Parse(node.SelectSingleNode("SoundPathOrigin").InnerText);
                    AvailableInformation |= ivF1ScanCalibrationFileOptions.SOUND_PATH_ORIGIN;
                }
                catch { }
                try
                {
                    shot.Calibrated = bool.Parse(node.SelectSingleNode("Calibrated").InnerText);
                    AvailableInformation |= ivF1ScanCalibrationFileOptions.CALIBRATED;
                }
                catch {}
                this.Shots.Add(shot);
            }
        }

        public bool IsAvailableInfo(ivF1ScanCalibrationFileOptions option)
        {
            // Every bit of option must be present; e.g. GAIN_CORRECTION | BASE_DELAY needs both.
            return ((this.AvailableInformation & option) == option);
        }
        #endregion

        #region Save & Load

        public void GetDataFromCalibration(ivF1ScanCalibration calibrationFrom)
        {
            if (calibrationFrom == null) throw new ArgumentNullException("calibrationFrom");
            // Replaces any loaded shots with one entry per shot of the calibration, in the same
            // order.
            this.Shots = new List<ivF1ShotCalibrationFile>();
            foreach (ivF1ShotCalibration shot in calibrationFrom.Shots)
            {
                this.Shots.Add(new ivF1ShotCalibrationFile(shot));
            }
        }

        public int Compare(ivF1ScanCalibration calibration)
        {
            // Only the counts are compared: the result is positive when this file has more shots
            // and zero when the counts are equal, whatever the values.
            return this.Shots.Count - calibration.Shots.Count;
        }

        public bool SaveToFile(ivF1ScanCalibrationFileOptions options, string filePath)
        {
            try
            {
                // Set before writing, so the object reports these options even when writing fails.
                this.AvailableInformation = options;
                using (XmlWriter writer = XmlWriter.Create(filePath, new XmlWriterSettings { Indent = true }))
                {
                    writer.WriteStartDocument();
                    writer.WriteStartElement("ArrayCalibration");

                    writer.WriteElementString("Version", Version.ToString());

                    writer.WriteStartElement("Shots");
                    foreach (ivF1ShotCalibrationFile shot in this.Shots)
                    {
                        writer.WriteStartElement("Shot");
                        // Only the fields selected in options are written, in a fixed order, and
                        // every shot gets the same set.
                        if (IsAvailableInfo(ivF1ScanCalibrationFileOptions.GAIN_CORRECTION))
                            writer.WriteElementString("GainCorrection", shot.GainCorrection.ToString());
                        if (IsAvailableInfo(ivF1ScanCalibrationFileOptions.BASE_DELAY))
                            writer.WriteElementString("BaseDelay", shot.BaseDelay.ToString());
                        if (IsAvailableInfo(ivF1ScanCalibrationFileOptions.DELAY_CORRECTION))
                            writer.WriteElementString("DelayCorrection", shot.DelayCorrection.ToString());
                        if (IsAvailableInfo(ivF1ScanCalibrationFileOptions.SOUND_PATH_ORIGIN))
                            writer.WriteElementString("SoundPathOrigin", shot.SoundPathOrigin.ToString());
                        if (IsAvailableInfo(ivF1ScanCalibrationFileOptions.CALIBRATED))
                            writer.WriteElementString("Calibrated", shot.Calibrated.ToString());
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();

                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
            }
            catch
            {
                // Any failure, including I/O errors, returns false instead of throwing.
                return false;
            }
            return true;
        }
        #endregion
    }
}
