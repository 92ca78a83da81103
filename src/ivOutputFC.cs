using WivF1;
namespace ivF1
{
    /// <summary>
    /// ivOutputFC
    /// </summary>
    public class ivOutputFC
    {
        /// <summary>
        /// Wrapped object
        /// </summary>
        protected WivOutputFC m_wrapper = null;

        /// <summary>
        ///  Access to wrapped object
        /// </summary>
        public WivOutputFC Wrapper
        {
            // Nothing in this class sets the wrapped object; it stays null until a caller assigns
            // it.
            get { return m_wrapper; }
            set { m_wrapper = value; }
        }

        /// <summary>
        ///  Constructor
        /// </summary>
        public ivOutputFC()
        {
        }

        /// <summary>
        ///  Copy Constructor
        /// </summary>
        public ivOutputFC(ivOutputFC right)
        {
        }
    }
}
