/*
 * Sends enable and disable commands through the driver API that the base class provides, and uses
 * the setting id as a command parameter.
 */
using ivF1.DriverApi.Implementations;
using ivF1.Messages.Interfaces;
using ivF1.SNS.Entities;
using ivF1.SNS.Interfaces;
using mutKernel;

namespace ivF1.SNS.Implementations
{
    public partial class ivF1SNSElectronicManager : ivF1HighLevelProgrammable, IivF1SNSElectronicManager
    {
        private readonly IivF1MessageManager m_messageManager;

        public ivF1SNSElectronicManager(IivF1MessageManager messageManager)
        {
            m_messageManager = messageManager;
        }

        public bool EnableSNS(uint settingId, bool enable)
        {
            // The flag is copied because it is passed by ref, so whatever the driver writes back
            // does not reach the caller's argument. The call returns true only on DRVF1_SUCCESS,
            // with a timeout argument of 1000.
            bool auxEnable = enable;
            F1.DRVF1_ERROR_T const_result = m_driver_api.SendBoolCommand(F1.DRVF1_COMMAND_ACCESS_T.DRVF1_COMMAND_ACCESS_CONST, F1.DRVF1_COMMAND_T.DRVF1_COMMAND_SET_SNS_ENABLE
                                                                      , settingId, 0, ref auxEnable, 1000);
            return const_result == F1.DRVF1_ERROR_T.DRVF1_SUCCESS;
        }
    }
}
