// Stand-in for the host application's framework (ivAcquisitionUT): the manager that runs an acquisition and records it.
using System;

namespace ivAcquisitionUT.Acquisition
{
    public class ivAcquisitionStoreManager
    {
        public enum STATE { STOPPED, STARTING, STARTED, STOPPING, PAUSING, PAUSED }

        private STATE m_state = STATE.STOPPED;

        public event EventHandler AfterAcquisitionStart;
        public event EventHandler AcquisitionStopped;
        public event EventHandler BeforeRecordStart;
        public event EventHandler AfterRecordStart;
        public event EventHandler RecordStopped;
        public event EventHandler RecordPaused;
        public event EventHandler RecordResumed;

        public STATE State { get { return m_state; } }
    }
}
