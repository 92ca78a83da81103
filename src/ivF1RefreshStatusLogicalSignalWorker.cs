using System.Linq;
using System.Threading;

namespace ivF1
    {
    /// <summary>
    /// This class manages the refresh status of logical signals
    /// </summary>
    public class ivF1RefreshStatusLogicalSignalWorker
        {
        /// <summary>
        /// The thread is created here and started only in Start. A Thread object can be started
        /// only once, so calling Start a second time, even after Stop, throws.
        /// </summary>
        private Thread m_refresh_status_logical_signal_thread;  ///< thread to check the status of the logical signales
        /// <summary>
        /// This is an int rather than a bool so that Stop can set it with Interlocked.Exchange.
        /// </summary>
        private int m_stop;                                     ///< Stop flag for worker thread.
        private ivF1 m_electronic_system { get; set; }                ///< the ElectronicSystem object
        private LogicalSignals.Interfaces.IivF1LogicalSignalManager m_logical_signal_manager { get; set; }

        public ivF1RefreshStatusLogicalSignalWorker(ivF1 electronicSystem,
                                                    LogicalSignals.Interfaces.IivF1LogicalSignalManager manager)
            {
            m_electronic_system = electronicSystem;
            m_logical_signal_manager = manager;

            m_stop = 0;

            m_refresh_status_logical_signal_thread = new Thread(new ThreadStart(DoWork));
            m_refresh_status_logical_signal_thread.Name = "RefreshStatusLogicalSignalThread";
            }

        public void DoWork()
            {
            // RefreshStatus runs on this worker thread. The loop continues until Stop sets the
            // flag.
            while (m_stop == 0)
                {
                m_logical_signal_manager.RefreshStatus();
                // The short sleep keeps the loop from spinning a core. The real pause depends on
                // the Windows timer resolution.
                Thread.Sleep(1);
                }
            }

        internal void Start()
            {
            m_refresh_status_logical_signal_thread.Start();
            }

        /// <summary>
        ///   Stop
        /// </summary>
        public void Stop()
            {
            // WARNING: 
            //  1) 'Join' method is blocking: must return some time
            Interlocked.Exchange(ref m_stop, 1);
            // Waits up to one second for the loop to notice the flag, then aborts the thread so
            // that Stop always returns.
            if (!(m_refresh_status_logical_signal_thread.Join(1000)))
                m_refresh_status_logical_signal_thread.Abort(); //abortar solo el hilo, no el ppal
            }
        }
    }
