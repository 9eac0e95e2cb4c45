/*
 * Runs a thread that calls SearchForConnectedDevices(false) on Manager about every five seconds
 * until m_stop is set. Manager must be assigned before StartMonitoring, because MonitorProc calls
 * it without a null check. Stopping happens through StopMonitoring or the ApplicationExit handler.
 * Both set the shared m_stop flag, and the loop checks it on each pass.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace KSuiteCommon
{
    internal class DeviceMonitor
    {
        private readonly TimeSpan INTERVAL_BETWEEN_UPDATES = new TimeSpan(0, 0, 5);    // five seconds
        private DateTime m_timeOfLastUpdate = DateTime.UtcNow;
        private bool m_stop;
        private bool m_run;

        #region properties

        public DeviceManager Manager { get; set; }

        #endregion

        #region methods

        public void StartMonitoring()
        {
            // A new Thread is a foreground thread by default and would keep the process alive. The
            // ApplicationExit subscription below is what ends its loop.
            Thread monitorThread = new Thread(MonitorProc);
            monitorThread.Start();

            // Once the application exists, no reason to run the monitoring thread any longer. So make sure
            // to stop the monitoring thread when the application exits.
            Application.ApplicationExit += new EventHandler(Application_ApplicationExit);
        }

        public void StopMonitoring()
        {
            m_stop = true;
        }

        private void Application_ApplicationExit(object sender, EventArgs e)
        {
            StopMonitoring();
        }

        public void MonitorProc()
        {
            m_run = true;
            // The clock restarts when the thread starts, so the first search runs five seconds
            // after startup, not immediately.
            m_timeOfLastUpdate = DateTime.UtcNow;

            while (false == m_stop)
            {
                if (m_run)
                {
                    TimeSpan deltaToLastUpdate = DateTime.UtcNow - m_timeOfLastUpdate;

                    if (deltaToLastUpdate >= INTERVAL_BETWEEN_UPDATES)
                    {
                        Manager.SearchForConnectedDevices(false);
                        // The timestamp is taken after the search returns, so the interval counts
                        // from its end: a search that takes 2 s gives about 7 s between search
                        // starts.
                        m_timeOfLastUpdate = DateTime.UtcNow;
                    }
                }
            }
        }

        #endregion
    }
}
