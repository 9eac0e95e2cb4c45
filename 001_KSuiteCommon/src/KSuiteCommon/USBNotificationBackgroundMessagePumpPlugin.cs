using System;

namespace KSuiteCommon
{
    /// <summary>
    /// Provides USB notifications to the GUI thread.
    /// </summary>
    public class USBNotificationBackgroundMessagePumpPlugin : IBackgroundMessagePumpPlugin
    {
        private DeviceManager m_deviceManager;
        private ILocalizer m_localizer;

        /// <summary>
        /// a reference to the binded message pump component
        /// </summary>
        public BackgroundMessagePump Owner { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="USBNotificationBackgroundMessagePumpPlugin"/> class.
        /// </summary>
        /// <param name="i_deviceManager">The i_device manager.</param>
        /// <param name="i_localizer">The i_localizer.</param>
        public USBNotificationBackgroundMessagePumpPlugin(DeviceManager i_deviceManager, ILocalizer i_localizer)
        {
            m_deviceManager = i_deviceManager;
            m_localizer = i_localizer;
        }

        /// <summary>
        /// Called when this object is added to the background message pump component.
        /// </summary>
        public void OnAdd()
        {
            // nothing
        }

        /// <summary>
        /// Called when the message pump background window is created.
        /// </summary>
        /// <param name="i_wndHandle">the created window handle</param>
        public void OnCreateWindow(IntPtr i_wndHandle)
        {
            // WM_DEVICECHANGE arrival and removal messages for the registered devices reach
            // OnMessage only after this registration on the pump window.
            USBNotification.RegisterUSBDeviceNotification(i_wndHandle);
        }

        /// <summary>
        /// Called when a new message is available in message pump background window.
        /// </summary>
        /// <param name="i_wndMessage">The i_WND_message.</param>
        public void OnMessage(ref System.Windows.Forms.Message i_wndMessage)
        {
            switch (i_wndMessage.Msg)
            {
                case NativeConstants.WM_DEVICECHANGE:
                    // Only arrival and complete removal start a scan. Other device-change events
                    // are ignored.
                    switch ((int)i_wndMessage.WParam)
                    {
                        case NativeConstants.DBT_DEVICEARRIVAL:
                        case NativeConstants.DBT_DEVICEREMOVECOMPLETE:
                            // The scan runs through LongOperationHelper with a loading splash, not
                            // inside the window procedure.
                            new LongOperationHelper(ScanForDevices, SplashScreen.Theme.Loading) { m_localizer = m_localizer }.Start();

                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Scans for connected devices.
        /// </summary>
        private object ScanForDevices(LongOperationHelper i_helper)
        {
            try
            {
                // The splash screen is connected before the scan, so it shows the device manager's
                // status while searching.
                i_helper.ConnectSplashScreenToDeviceManagerStatus(m_deviceManager);

                if (m_deviceManager != null)
                    m_deviceManager.SearchForConnectedDevices(false);
            }
            catch (RestartNeededException)
            {
                m_localizer.ErrorMessage("IDS_SPLASH_RESTART_NEEDED");
                Owner.RequestProgramExit();
            }

            // Nothing is returned, because the scan result is read from the device manager rather
            // than from this method.
            return null;
        }
    }
}
