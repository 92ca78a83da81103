using mutKernel;

using WivF1;

namespace ivF1
{
    /// <summary>
    /// Represents the central processing unit controller of the F1.
    /// </summary>
    public class ivCPUF1
    {
        #region Protected Fields

        /// <summary>
        /// Stores the wrapper associated to VHDL environment.
        /// </summary>
        protected WivF1.WivCPUF1 Wrapper;

        #endregion

        #region Constructors and destructors

        /// <summary>
        /// Creates an instance of the class ivCPUF1.
        /// </summary>
        public ivCPUF1()
        {
        }

        /// <summary>
        /// Creates an instance of the class ivCPUF1.
        /// </summary>
        /// <param name="right">Wrapper instance.</param>
        public ivCPUF1(WivF1.WivCPUF1 right)
        {
        }

        #endregion

        #region Public Methods

        #endregion
    }
}
