/*
 * Gives the HR signal smooth step for a pulse width from one shared instance. The width is
 * ignored, and the 1-step value is always returned.
 */
namespace ivF1.FTT2
{

    public class ivFTT2HrSignalSmoothStepCalculator
    {
        private static readonly ivFTT2HrSignalSmoothStepCalculator m_instance = new ivFTT2HrSignalSmoothStepCalculator();

        private ivFTT2HrSignalSmoothStepCalculator()
        {
        }

        public static ivFTT2HrSignalSmoothStepCalculator Instance
        {
            get
            {
                return m_instance;
            }
        }

        /// <summary>
        /// Every pulse width, including zero or negative, gives the same result.
        /// </summary>
        public F1.FTT2_HR_SIGNAL_SMOOTH_STEP_T Calculate(double pulseWidthInNs)
        {
            return F1.FTT2_HR_SIGNAL_SMOOTH_STEP_T.FTT2_HR_SIGNAL_SMOOTH_1_STEP;
        }
    }
}
