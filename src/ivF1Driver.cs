using System;
using System.ComponentModel;

using WivF1;

namespace ivF1
{
    /// <summary>
    /// Driver of an F1 system. It holds the wrapper driver on which every module, setting and
    /// resource wrapper is built.
    /// </summary>
    public class ivF1Driver
    {
        protected WivF1Driver m_wrapper;

        /// <summary>
        /// Build a driver from the wrapper driver passed in.
        /// </summary>
        public ivF1Driver(WivF1Driver wrapper)
        {
            m_wrapper = wrapper;
        }

        [Browsable(false)]
        public WivF1Driver Wrapper
        {
            get { return m_wrapper; }
            set { m_wrapper = value; }
        }

        /// <summary>
        /// True when the wrapper driver is connected to the system.
        /// </summary>
        [Browsable(false)]
        public bool IsConnected
        {
            get { return m_wrapper.IsConnected; }
        }
    }
}
