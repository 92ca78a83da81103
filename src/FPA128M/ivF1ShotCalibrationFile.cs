/*
 * Holds one shot's calibration values, set either one by one after the parameterless constructor
 * or all at once from an ivF1ShotCalibration.
 */
using System;

namespace ivF1.FPA128M
{
    public class ivF1ShotCalibrationFile
    {
        public double SoundPathOrigin { get; set; }

        public double GainCorrection { get; set; }

        public UInt32 BaseDelay { get; set; }

        public Int32 DelayCorrection { get; set; }

        public Boolean Calibrated { get; set; }

        public ivF1ShotCalibrationFile()
        {

        }

        /// <summary>
        /// Copies the given calibration during construction, so passing null throws
        /// ArgumentNullException here.
        /// </summary>
        public ivF1ShotCalibrationFile(ivF1ShotCalibration calibrationFrom)
        {
            GetDataFromCalibration(calibrationFrom);
        }

        public void GetDataFromCalibration(ivF1ShotCalibration calibrationFrom)
        {
            if (calibrationFrom == null)
            {
                throw new System.ArgumentNullException("calibrationFrom");
            }

            // Overwrites all five properties, so no earlier values are kept.
            BaseDelay = calibrationFrom.BaseDelay;
            DelayCorrection = calibrationFrom.DelayCorrection;
            GainCorrection = calibrationFrom.GainCorrection;
            SoundPathOrigin = calibrationFrom.SoundPathOrigin;
            Calibrated = calibrationFrom.Calibrated;
        }

    }
}
