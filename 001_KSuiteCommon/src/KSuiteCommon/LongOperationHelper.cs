using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;

namespace KSuiteCommon
{
    /// <summary>
    /// Runs a delegate on a BackgroundWorker while a splash screen shows progress, and blocks the
    /// caller with a DoEvents loop until the work ends.
    /// </summary>
    public class LongOperationHelper
    {
        /// <summary>
        /// Delegate for performing the long operation (to be in line with background worker)
        /// </summary>
        /// <param name="i_helper">caller helper class, used to report progress and compose the return object</param>
        /// <returns>return object according ftom the user defined operation</returns>
        public delegate object DoOperationDelegate(LongOperationHelper i_helper);

        /// <summary>
        /// Method called for performing the long operation, to be called in the background threwad (may be set on purpose if not assigned when constructing the object)
        /// </summary>
        private DoOperationDelegate DoOperation { get; set; }

        // splash screen window
        private SplashScreen m_splashScreen = null;
        private SplashScreen.Theme m_splashScreenTheme = SplashScreen.Theme.Loading;
        public System.Windows.Forms.IWin32Window SplashScreenWindow
        {
            get
            {
                return m_splashScreen;
            }
        }

        // background worker
        private BackgroundWorker m_bw = null;

        // filed for status monitor
        private IStatusMonitor m_statusMonitorForSkip = null;
        private IStatusMonitor m_connectedStatusMonitor = null;

        // static list of instanced helpers still working in background to avoid the use of peocessMessages
        private static List<LongOperationHelper> activeHelpers = null;

        // shared object storing the returned value from the background operation
        private Object m_operationOutput = null;
        public Object OperationOutput
        {
            get
            {
                return m_operationOutput;
            }
        }

        /// <summary>
        /// Get the method name of the operation
        /// </summary>
        public MethodInfo DoOperationMethod
        {
            get
            {
                if (DoOperation != null && DoOperation.Method != null)
                {
                    return DoOperation.Method;
                }
                return null;
            }
        }

        // shared object storing the elapse time of the loading operation
        private double m_timeSpent = 0;
        public double TimeSpent
        {
            get
            {
                return m_timeSpent;
            }
        }

        /// <summary>
        /// Set this before Start(), because the splash screen takes the localizer only when it is
        /// created.
        /// </summary>
        public ILocalizer m_localizer { get; set; }

        /// <summary>
        /// Constructor, with the user definde method to be called passed by parameter
        /// </summary>
        /// <param name="i_doOperation">User defined method to be called in background operation</param>
        /// <param name="i_splashScreenTheme">Select the theme of the splash screen</param>
        public LongOperationHelper(DoOperationDelegate i_doOperation, SplashScreen.Theme i_splashScreenTheme = SplashScreen.Theme.Loading)
        {
            // set the opereration pofr later tin the background
            DoOperation = i_doOperation;
            m_splashScreenTheme = i_splashScreenTheme;
        }

        /// <summary>
        /// Starts the long operation in background while showing a loading screen
        /// </summary>
        public void Start()
        {
            // Checked before the splash screen is shown, so a missing delegate leaves no window
            // open.
            if (DoOperation == null)
            {
                throw new ArgumentException("No function was set for execution in the DoOperation property.");
            }
            
            // show splash screen
            ShowSplashScreen();

            // background worker
            m_bw = new BackgroundWorker();
            m_bw.WorkerSupportsCancellation = true;
            m_bw.WorkerReportsProgress = true;
            m_bw.DoWork += bw_DoWork;
            m_bw.ProgressChanged += bw_ProgressChanged;
            // anyway hide on kill
            m_bw.RunWorkerCompleted += delegate(object sender, RunWorkerCompletedEventArgs e) {
                // hide the splash screen once has completed
                HideSplashScreen();
                if (e.Error != null)
                {
                    activeHelpers.Remove(this);
                    if (System.Diagnostics.Debugger.IsAttached)
                        System.Diagnostics.Debugger.Break();
                    throw e.Error;
                }
            };

            // add to active helpers
            if (activeHelpers == null)
            {
                activeHelpers = new List<LongOperationHelper>();
            }
            // Registering first lets WaitForAllActiveHelpers find this helper while it is still
            // running.
            activeHelpers.Add(this);

            // start the background worker
            if (!m_bw.IsBusy)
                m_bw.RunWorkerAsync();
            // Start() returns only after the worker is done, so OperationOutput and TimeSpent are
            // final once the call returns. Re-entrant UI events can still run during this wait.
            while (m_bw.IsBusy)
            {
                try
                {
                    Application.DoEvents();
                }
                catch (TargetInvocationException e)
                {
                    // Exceptions raised from UI callbacks during DoEvents can come wrapped; the
                    // inner exception is thrown so the caller sees the real cause.
                    throw e.InnerException;
                }
            }

            // remove from active helpers
            activeHelpers.Remove(this);

            // dispose objects
            m_bw.DoWork -= bw_DoWork;
            // Handlers are removed so the worker holds no reference back to this helper; the
            // completion delegate is not removed.
            m_bw.ProgressChanged -= bw_ProgressChanged;
            if (m_connectedStatusMonitor != null)
            {
                m_connectedStatusMonitor.ProgressUpdate -= statusMonitor_ProgressUpdate;
                m_connectedStatusMonitor.ActivateSkipFWUpdates -= statusMonitor_ActivateSkipFWUpdates;
            }
        }

        /// <summary>
        /// Foreart the background worker to report a progress (uses BG thread to send the report to UI thread)
        /// </summary>
        /// <param name="i_progressPercentage">Progress percentage</param>
        public void SetProgressPercentage(int i_progressPercentage, string i_message = "")
        {
            // The range is inclusive: both 0 and 100 are accepted.
            if (i_progressPercentage < 0 || i_progressPercentage > 100)
            {
                throw new ArgumentException("The progress percentage must be an integer between 0 and 100.");
            }
            // check BG worker is busy
            if (m_bw.IsBusy)
            {
                // ReportProgress is asynchronous, so the message is copied before it is handed to
                // the UI thread.
                var messageCopy = string.Copy(i_message);
                m_bw.ReportProgress(i_progressPercentage,messageCopy);
            }
        }

        /// <summary>
        /// Callback assigned when the progression does change
        /// </summary>
        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (m_splashScreen != null)
            {
                m_splashScreen.Progress = e.ProgressPercentage;
                m_splashScreen.label = (string)e.UserState;
            }
        }

        /// <summary>
        /// Callback assigned for the background operation
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // perform user defined operation
            m_operationOutput = null;
            // Progress is reported as 0 before the operation and 100 after it, so the bar starts
            // and ends at the edges even if the delegate never reports.
            SetProgressPercentage(0);
            var startTime = DateTime.Now;
            m_operationOutput = DoOperation(this);
            var endTime = DateTime.Now;
            SetProgressPercentage(100);

            // store elapsed time (use milliseconds instead of seconds)
            m_timeSpent = (TimeSpan.FromTicks(endTime.Ticks - startTime.Ticks).TotalMilliseconds);
        }

        /// <summary>
        /// Show the splash screen
        /// </summary>
        private void ShowSplashScreen()
        {
            if (m_splashScreen == null)
            {
                // show splash screen
                m_splashScreen = new SplashScreen();
                m_splashScreen.ScreenTheme = m_splashScreenTheme;
                m_splashScreen.Localizer = m_localizer;
                CenterSplashScreen(ref m_splashScreen);
                // The first open form, when one exists, becomes the owner, which keeps the splash
                // screen above it.
                IWin32Window wnd = null;
                if (Application.OpenForms.Count > 0)
                {
                    wnd = Application.OpenForms[0];
                }
                m_splashScreen.GotFocus += splashScreen_GotFocus;
                m_splashScreen.Show(wnd);
            }
        }

        /// <summary>
        /// Callback called whwn splash screen got hocus
        /// </summary>
        private void splashScreen_GotFocus(object sender, EventArgs e)
        {
            if (m_messagePump != null)
            {
                // While a background message pump is connected, focus on the splash screen brings
                // its windows to the front with a value of 2000.
                m_messagePump.BringWindowsToFront(2000);
            }
        }

        /// <summary>
        /// Hide the splash screen
        /// </summary>
        private void HideSplashScreen()
        {
            if (m_splashScreen != null)
            {
                m_splashScreen.Close();
                m_splashScreen = null;
            }
        }

        // Background message pump
        private BackgroundMessagePump m_messagePump = null;
        public void ConnectSplashScreenToBackgroundMessagePump(BackgroundMessagePump i_messagePump)
        {
            m_messagePump = i_messagePump;
        }
        public void DisconnectSplashScreenFromBackgroundMessagePump()
        {
            m_messagePump = null;
        }

        /// <summary>
        /// Connects the splash screens to the status monitor of the the device manager
        /// </summary>
        /// <param name="i_deviceManager">Device manager containing the status to be monitored</param>
        public void ConnectSplashScreenToDeviceManagerStatus(DeviceManager i_deviceManager)
        {
            if (i_deviceManager != null)
            {
                IStatusMonitor sm = i_deviceManager.StatusMonitor;
                if (sm != null)
                {
                    // attach handlers (detached when Start ends)
                    m_connectedStatusMonitor = sm;
                    sm.ProgressUpdate += statusMonitor_ProgressUpdate;
                    sm.ActivateSkipFWUpdates += statusMonitor_ActivateSkipFWUpdates;
                }
            }
        }

        /// <summary>
        /// Callback called when the status monitor signals a change
        /// </summary>
        private void statusMonitor_ProgressUpdate(IStatusMonitor sender, ProgressUpdateEventArgs e)
        {
            if (m_splashScreen != null && e.Message != null)
            {
                m_splashScreen.label = e.Message;
            }
        }

        /// <summary>
        /// Callback called when the status monitor wants to provide skipping the FW update
        /// </summary>
        private void statusMonitor_ActivateSkipFWUpdates(IStatusMonitor sender, EventArgs e)
        {
            if (m_splashScreen != null)
            {
                // The sender is kept so the user's skip answer goes back to the same status
                // monitor that asked.
                m_statusMonitorForSkip = sender;    // store reference to the status monitor
                m_splashScreen.StartSkip();
                // SkipResult is subscribed once per splash screen, so each answer is delivered once.
                m_splashScreen.SkipResult -= m_splashScreen_SkipResult;
                m_splashScreen.SkipResult += m_splashScreen_SkipResult;
            }
        }

        /// <summary>
        /// Callback called for return the answer to devic emanager in charge.
        /// </summary>
        private void m_splashScreen_SkipResult(object sender, SkipResultEventArgs args)
        {
            if (m_statusMonitorForSkip != null)
            {
                m_statusMonitorForSkip.StopWaitingFWUpdateSkip(args.DoSkip);
            }
        }

        /// <summary>
        /// Center the splash screen
        /// </summary>
        /// <param name="sp">Splash screen to be centered</param>
        private void CenterSplashScreen(ref SplashScreen sp)
        {
            var scrns = System.Windows.Forms.Screen.AllScreens;
            var ampio = new Rectangle();
            foreach (var scr in scrns)
            {
                if (scr.Primary == true)
                {
                    ampio = scr.Bounds;
                    break;
                }
            }
            // Centering uses only the primary screen's width and height with no offset; for
            // example, a 1920 px wide screen and a 400 px wide splash give Left = 760. If no
            // primary screen is found the rectangle is empty and the position becomes negative.
            sp.Left = (ampio.Width - sp.Width) / 2;
            sp.Top = (ampio.Height - sp.Height) / 2;
        }

        /// <summary>
        /// Wait for all the helpers activites to end. Call anywhere a loop would be needed. In this way DoEvents is not needed for gettin async refresh
        /// </summary>
        public static void WaitForAllActiveHelpers()
        {
            if (LongOperationHelper.activeHelpers != null)
            {
                // Each busy worker is waited on in turn by pumping messages on the UI thread.
                foreach (var helper in LongOperationHelper.activeHelpers.ToArray())
                {
                    // Helper continues only if it manages a background worker and it is not the calling process (avoid waiting forever)
                    if ((helper.m_bw != null) && (!IsCallerOnCallStack(helper)))
                    {
                        while (helper.m_bw.IsBusy)
                        {
                            Application.DoEvents();
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Verifies if the helper is in the caller stack. In this case it is better not to wait (it would lock this process and the calling one will never complete)
        /// </summary>
        /// <param name="h"></param>
        /// <returns></returns>
        private static bool IsCallerOnCallStack(LongOperationHelper h)
        {
            var resOk = false;
            if (h.DoOperationMethod != null)
            {
                var st = new System.Diagnostics.StackTrace();
                var frames = st.GetFrames();
                foreach(var frame in frames)
                {
                    // Frames are compared with the delegate's MethodInfo, so a lambda matches only
                    // its own compiled method, not the method that built it.
                    if (frame.GetMethod().Equals(h.DoOperationMethod))
                    {
                        resOk = true;
                        break;
                    }
                }
            }
            return resOk;
        }
    }
}
