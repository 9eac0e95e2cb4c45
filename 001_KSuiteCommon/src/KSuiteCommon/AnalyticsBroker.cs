/*
 * Collects machine and application details once, then forwards them and device registration events
 * to an analytics web service. Initialize subscribes to a DeviceManager's registration events and
 * caches the OS name, primary screen size, entry-assembly version and a window size chosen from
 * the current WindowSizeManager size. StartRecording sends that cached data, so Initialize must
 * run first or empty strings and zero screen sizes are sent. Device events reach the service
 * through RecordDeviceAction, and the service's Dump value is exposed for the IPC channel to
 * share.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

using KSuiteCommon.Devices;


namespace KSuiteCommon
{
    /// <summary>
    /// Recording of analytics data and synchronization of sessions ids.
    /// </summary>
    public class AnalyticsBroker
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyticsBroker"/> class.
        /// </summary>
        public AnalyticsBroker()
        {
            m_webservice = new KSuiteService.AnalyticsServices();
        }

        public void Initialize(DeviceManager i_deviceManager)
        {
            // Each Initialize call adds another pair of handlers, so calling it twice records
            // every device event twice.
            i_deviceManager.DeviceRegistered += new DeviceManager.DeviceRegistrationEventHandler(i_deviceManager_DeviceRegistered);
            i_deviceManager.DeviceUnregistered += new DeviceManager.DeviceRegistrationEventHandler(i_deviceManager_DeviceUnregistered);
            // The result is the OS version text followed by " (64 bit)" or " (32 bit)".
            m_operatingSystemName = string.Format("{0} ({1})", Environment.OSVersion, Environment.Is64BitOperatingSystem ? "64 bit" : "32 bit");
            Screen ps = Screen.PrimaryScreen;
            m_screenWidth = ps.Bounds.Width;
            m_screenHeight = ps.Bounds.Height;
            m_softwareVersion = VersionUtility.GetCurrentVersionWithRevision(Assembly.GetEntryAssembly());

            // Medium and Large both yield 1366x768; any other value leaves the 1x1 field defaults
            // in place.
            switch (WindowSizeManager.Instance.CurrentSize)
            {
                case WindowSizeManager.Size.Small:
                    m_windowWidth = 960;
                    m_windowHeight = 540;
                    break;
                case WindowSizeManager.Size.Medium:
                    m_windowWidth = 1366;
                    m_windowHeight = 768;
                    break;
                case WindowSizeManager.Size.Large:
                    m_windowWidth = 1366;
                    m_windowHeight = 768;
                    break;
            }
        }

        public void Initialize(DeviceManager i_deviceManager, long i_sessionID)
        {
            Initialize(i_deviceManager);
            // Runs the shared setup, then hands the session ID to the web service, which the
            // single-argument overload never does.
            m_webservice.Initialize(i_sessionID);
        }

        private void i_deviceManager_DeviceRegistered(DeviceManager sender, DeviceRegistrationEventArgs e)
        {
            RecordDeviceAction(e.Device, "Registration");
        }

        private void i_deviceManager_DeviceUnregistered(DeviceManager sender, DeviceRegistrationEventArgs e)
        {
            RecordDeviceAction(e.Device, "Unregistration");
        }

        /// <summary>
        /// Starts the recording of an analytics session.
        /// </summary>
        public void StartRecording()
        {
            m_webservice.StartSession(m_operatingSystemName, m_screenWidth, m_screenHeight, m_windowWidth, m_windowHeight, m_softwareVersion);
        }

        /// <summary>
        /// Stops the recording of an analytics session.
        /// </summary>
        public void StopRecording()
        {
            m_webservice.EndSession();
        }

        /// <summary>
        /// Records the device action.
        /// </summary>
        /// <param name="i_device">The i_device.</param>
        /// <param name="i_actionDescription">The i_action description.</param>
        /// <param name="i_pluginID">The i_plugin ID.</param>
        /// <param name="i_async"></param>
        public void RecordDeviceAction(IDevice i_device, string i_actionDescription, int? i_pluginID = null, bool i_async = true)
        {
            try
            {
                // A null device is reported with the serial "---".
                m_webservice.RecordDeviceAction(i_device != null ? i_device.SerialNumber : "---", i_actionDescription, i_pluginID, i_async);
            }
            catch (KSuiteService.AnalyticsException)
            {
                // Only AnalyticsException is caught: it halts in an attached debugger and is
                // otherwise dropped, so analytics failures don't reach callers; other exceptions
                // propagate.
                if (System.Diagnostics.Debugger.IsAttached)
                    System.Diagnostics.Debugger.Break();
            }
        }

        #region --- Fields ---

        private KSuiteService.AnalyticsServices m_webservice;

        private int m_screenWidth;

        private int m_screenHeight;

        private string m_operatingSystemName = "";

        private string m_softwareVersion = "";

        private int m_windowWidth = 1;

        private int m_windowHeight = 1;

        #endregion
        #region --- API ---

        /// <summary>
        /// Passes through the web service's Dump value; the Launcher-KTag IPC host writes it into
        /// its 8-byte analytics slot.
        /// </summary>
        public Int64 Dump
        {
            get
            {
                return m_webservice.Dump;
            }
        }

        #endregion
    }
}
