/*
 * Chooses the IIR conditioning divide factor for a pulse width by turning the width into a
 * bandwidth in GHz and comparing it with fixed thresholds. One shared instance serves all callers.
 */
namespace ivF1.FTT2
{
    using WivF1;

    public class ivFTT2ConditioningFactorCalculator
    {
        private static readonly ivFTT2ConditioningFactorCalculator m_instance = new ivFTT2ConditioningFactorCalculator();

        private ivFTT2ConditioningFactorCalculator()
        {
        }

        public static ivFTT2ConditioningFactorCalculator Instance
        {
            get
            {
                return m_instance;
            }
        }

        public WF1_FTT2_IIR_CONDITIONING_DHB_IHB_FACTOR CalculateConditiongfFactor(double pulseWidthInNs)
        {
            // For example, 200 ns gives 1000 / 400 = 2.5, which is not below 1.953 but is below
            // 3.906, so DIV_BY_2 is returned.
            double bandwidthInGHz = 1000.0 / (2.0 * pulseWidthInNs);
            // Thresholds are checked from the smallest upward, so the first match wins, and any
            // bandwidth of 3.906 or more gets NO_DIV.
            if (bandwidthInGHz < 0.488)
                return WF1_FTT2_IIR_CONDITIONING_DHB_IHB_FACTOR.WF1_FTT2_IIRCDIF_DIV_BY_16;
            if (bandwidthInGHz < 0.977)
                return WF1_FTT2_IIR_CONDITIONING_DHB_IHB_FACTOR.WF1_FTT2_IIRCDIF_DIV_BY_8;
            if(bandwidthInGHz < 1.953)
                return WF1_FTT2_IIR_CONDITIONING_DHB_IHB_FACTOR.WF1_FTT2_IIRCDIF_DIV_BY_4;
            if(bandwidthInGHz < 3.906)
                return WF1_FTT2_IIR_CONDITIONING_DHB_IHB_FACTOR.WF1_FTT2_IIRCDIF_DIV_BY_2;
            return WF1_FTT2_IIR_CONDITIONING_DHB_IHB_FACTOR.WF1_FTT2_IIRCDIF_NO_DIV;
        }
    }
}
