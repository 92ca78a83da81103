/*
 * Answers every HasTxModule query with false, never reading the board passed in, so callers always
 * see no such module.
 */
using ivF1.FTT2.SubmoduleDetection.Interfaces;

namespace ivF1.FTT2.SubmoduleDetection.Implementations
{
    public sealed class NullivFTT2SubmoduleDetector : IivFTT2SubmoduleDetector
    {
        #region Methods

        public bool HasTxModule(ivFTT2 ftt)
        {
            return false;
        }

        #endregion
    }
}
