/*
 * Collects messages from the ivF1 equipment on a background thread and keeps them in a list that
 * other threads can read. StartReceivingMessages launches a loop that polls the equipment for
 * disconnections and standard messages. AddReception records each item, then raises
 * MessageReceived. The list is shared between that thread and callers and is guarded by one mutex.
 * Callers read it as copies through GetAllReceptions or SaveReceptionsToPlainFile, and can empty
 * it with ClearReceptions.
 */
using System;
using System.Collections.Generic;
using System.Threading;


using ivF1.Messages.Entities;
using ivF1.Messages.Interfaces;

namespace ivF1.Messages.Implementations
{
    public class ivF1MessageManager : IivF1MessageManager
    {
        public delegate void ivF1MessageReceptionDelegate (ivF1MessageReception reception);
        /// <summary>
        /// Backing delegate for MessageReceived; null while nobody is subscribed, which
        /// AddReception checks before invoking.
        /// </summary>
        private ivF1MessageReceptionDelegate _ivF1MessageReception;
        public event ivF1MessageReceptionDelegate MessageReceived
        {
            add { _ivF1MessageReception += value; }
            remove { _ivF1MessageReception -= value; }
        }

        /// <summary>
        /// Written by the reception thread and read or cleared by callers, so every access goes
        /// through m_reception_mutex.
        /// </summary>
        private readonly List<ivF1MessageReception> m_receptions;
        private readonly ivF1                       m_equipment;

        /// <summary>
        /// Starts true so the loop cannot run before StartReceivingMessages clears it; the loop
        /// re-reads it on each pass.
        /// </summary>
        private bool m_stop;
        private Thread m_thread;
        private Mutex m_reception_mutex; 

        public ivF1MessageManager(ivF1 equipment)
        {
            m_equipment = equipment;
            m_stop      = true;
           
            m_receptions       = new List<ivF1MessageReception>();
            m_reception_mutex  = new Mutex();
        }

        ~ivF1MessageManager()
        { }

        private void AddReception(ivF1MessageReception reception)
        {
            m_reception_mutex.WaitOne();
            m_receptions.Add(reception);
            m_reception_mutex.ReleaseMutex();

            // Handlers run on the reception thread after the mutex is released, so a handler may
            // call GetAllReceptions without blocking on this thread.
            if (_ivF1MessageReception != null)
            {
                _ivF1MessageReception(reception);
            }
        }

        public List<ivF1MessageReception> GetAllReceptions()
        {
            m_reception_mutex.WaitOne();
            // Copies under the lock so callers can iterate while the thread keeps appending.
            List<ivF1MessageReception> receptions = new List<ivF1MessageReception>(m_receptions);
            m_reception_mutex.ReleaseMutex();

            return receptions;
        }

        public void ClearReceptions()
        {
            m_reception_mutex.WaitOne();
            m_receptions.Clear();
            m_reception_mutex.ReleaseMutex();
        }

        public bool SaveReceptionsToPlainFile (string pathTo)
        {
            try
            {
                List<ivF1MessageReception> receptions = GetAllReceptions();

                // Overwrites any existing file; each reception's text is followed by a blank line,
                // and an empty list yields an empty file.
                using (System.IO.StreamWriter writer = new System.IO.StreamWriter(pathTo, false))
                {
                    foreach (ivF1MessageReception reception in receptions)
                    {
                        writer.WriteLine(reception.ToString());
                        writer.WriteLine();
                    }
                }
                return true;
            }
            catch
            {
                // Any failure, such as a bad path or an exception from ToString, is reported only
                // as false.
                return false;
            }
        }

        public bool StartReceivingMessages()
        {
            // A second start is refused while the reception thread runs; one ended by a
            // disconnection can be started again.
            if (m_thread != null && m_thread.IsAlive)
                return false;

            m_stop   = false;
            m_thread = new Thread(MsgReceptionThreadProc);
            m_thread.Start();

            return true;
        }

        public bool StopReceivingMessages()
        {
            // False only when no thread reference is held, i.e. never started or already stopped.
            if (m_thread == null)
                return false;

            m_stop = true;
            // Waits at most one second; the reference is dropped even if the thread has not yet
            // finished.
            m_thread.Join(1000);
            m_thread = null;

            return true;
        }

        private void MsgReceptionThreadProc()
        {
            while (!m_stop)
            {
                // An unexpected disconnection is reported once and ends the loop; reception starts
                // again after StartReceivingMessages.
                if (m_equipment.IsUnexpectedDisconnectionDetected())
                {
                    AddReception(new ivF1UnexpectedDisconnectionNotification(DateTime.Now));
                    m_stop = true;
                }

                // A fresh struct each pass, filled by reference only when PopStandardMessage
                // returns true.
                F1.F1_STANDARD_MESSAGE_S message = new F1.F1_STANDARD_MESSAGE_S();

                // Still polled once in the pass that detected a disconnection, before the loop
                // condition ends it.
                if (m_equipment.PopStandardMessage(ref message))
                {
                    AddReception(new ivF1StandardMessageReception(message, DateTime.Now));
                }

            }
        }
    }
}
