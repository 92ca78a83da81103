using System;
using System.IO;
using F1;
using ivF1.SNS.Entities;

namespace ivF1.SNS.Implementations
{
    public partial class ivF1SNSElectronicManager
    {
        /// <summary>
        /// Sends the effort and the SNSI data of the setting, then reads the calibration the driver
        /// computed back into an SNSO file. Returns null when the driver refuses a step.
        /// </summary>
        public ivF1SNSOFile CalibrateSNS(uint settingId, double effort, ivF1SNSIFile snsiFile)
        {
            uint auxEffort = (uint)Math.Round(effort);
            if (m_driver_api.SendUInt32Command(F1.DRVF1_COMMAND_ACCESS_T.DRVF1_COMMAND_ACCESS_CONST, F1.DRVF1_COMMAND_T.DRVF1_COMMAND_SET_SNS_EFFORT
                                               , settingId, 0, ref auxEffort, 1000) != F1.DRVF1_ERROR_T.DRVF1_SUCCESS)
                return null;
            if (m_driver_api.SendStructCommand(F1.DRVF1_COMMAND_ACCESS_T.DRVF1_COMMAND_ACCESS_CONST, F1.DRVF1_COMMAND_T.DRVF1_COMMAND_SNS_CALIBRATE
                                               , settingId, 0, (uint)snsiFile.Data.Length, snsiFile.Data, 1000) != F1.DRVF1_ERROR_T.DRVF1_SUCCESS)
                return null;
            byte[] snso = new byte[snsiFile.Data.Length];
            if (m_driver_api.SendStructCommand(F1.DRVF1_COMMAND_ACCESS_T.DRVF1_COMMAND_ACCESS_R, F1.DRVF1_COMMAND_T.DRVF1_COMMAND_SET_SNS_CALIBRATION
                                               , settingId, 0, (uint)snso.Length, snso, 1000) != F1.DRVF1_ERROR_T.DRVF1_SUCCESS)
                return null;
            string path = Path.Combine(Path.GetTempPath(), string.Format("SNS{0}_{1}.{2}", settingId, Guid.NewGuid().ToString("N"), ivF1SNS.CalibrationOutputFileExtension));
            ivF1Utils.ByteArrayToFile(path, snso);
            return ivF1SNSOFile.CreateSNSOFileFromPath(path);
        }

        /// <summary>
        /// Applies a calibration made before. Only DRVF1_SUCCESS counts as done.
        /// </summary>
        public bool SetSNSCalibration(uint settingId, ivF1SNSOFile snsoFile)
        {
            return m_driver_api.SendStructCommand(F1.DRVF1_COMMAND_ACCESS_T.DRVF1_COMMAND_ACCESS_CONST, F1.DRVF1_COMMAND_T.DRVF1_COMMAND_SET_SNS_CALIBRATION
                                                  , settingId, 0, (uint)snsoFile.Data.Length, snsoFile.Data, 1000) == F1.DRVF1_ERROR_T.DRVF1_SUCCESS;
        }
    }
}
