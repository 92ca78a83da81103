// Stand-in for the host application's framework (ivAcquisitionUT): the manager that runs an acquisition and records it.
using System;

namespace ivAcquisitionUT.Acquisition
{
    public class ivAcquisitionStoreManager
    {
        public enum STATE { STOPPED, STARTING, STARTED, STOPPING, PAUSING, PAUSED }

        private STATE m_state = STATE.STOPPED;
        private bool m_recording;

        public event EventHandler AfterAcquisitionStart;
        public event EventHandler AcquisitionStopped;
        public event EventHandler BeforeRecordStart;
        public event EventHandler AfterRecordStart;
        public event EventHandler RecordStopped;
        public event EventHandler RecordPaused;
        public event EventHandler RecordResumed;

        public STATE State { get { return m_state; } }
        public bool Recording { get { return m_recording; } }

        public void StartAcquisition()
        {
            m_state = STATE.STARTING;
            m_state = STATE.STARTED;
            AfterAcquisitionStart?.Invoke(this, EventArgs.Empty);
        }

        public void StopAcquisition()
        {
            if (m_recording) StopRecord();
            m_state = STATE.STOPPING;
            m_state = STATE.STOPPED;
            AcquisitionStopped?.Invoke(this, EventArgs.Empty);
        }

        public void StartRecord()
        {
            BeforeRecordStart?.Invoke(this, EventArgs.Empty);
            if (m_state != STATE.STARTED) StartAcquisition();
            m_recording = true;
            AfterRecordStart?.Invoke(this, EventArgs.Empty);
        }

        public void StopRecord()
        {
            m_recording = false;
            if (m_state == STATE.PAUSED) m_state = STATE.STARTED;
            RecordStopped?.Invoke(this, EventArgs.Empty);
        }

        public void PauseRecord()
        {
            m_state = STATE.PAUSING;
            m_state = STATE.PAUSED;
            RecordPaused?.Invoke(this, EventArgs.Empty);
        }

        public void ResumeRecord()
        {
            m_state = STATE.STARTED;
            RecordResumed?.Invoke(this, EventArgs.Empty);
        }
    }
}
