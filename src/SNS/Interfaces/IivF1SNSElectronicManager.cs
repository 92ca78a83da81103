/*
 * Per-setting SNS control: turn it on or off, calibrate with an effort value and an SNSI file into
 * an SNSO result, then apply that result.
 */
using ivF1.SNS.Entities;

namespace ivF1.SNS.Interfaces {
    public interface IivF1SNSElectronicManager {
        bool EnableSNS(uint settingId, bool enable);
        ivF1SNSOFile CalibrateSNS(uint settingId, double effort, ivF1SNSIFile snsiFile);
        bool SetSNSCalibration(uint settingId, ivF1SNSOFile sosnoFile);
    }
}
