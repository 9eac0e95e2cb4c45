using System;
using System.Runtime.InteropServices;

namespace KSuiteCommon
{
    public static class NativeConstants
    {
        public const int WM_DEVICECHANGE = 0x219;
        public const int DBT_DEVICEARRIVAL = 0x8000;
        public const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        public const int DBT_DEVTYP_DEVICEINTERFACE = 5;
        public const int DEVICE_NOTIFY_WINDOW_HANDLE = 0;
    }

    /// <summary>
    /// Asks Windows to send WM_DEVICECHANGE to a window when a USB device comes or goes.
    /// </summary>
    public static class USBNotification
    {
        /// <summary>
        /// The device interface class GUID for USB devices; only arrivals and removals of that
        /// class are reported.
        /// </summary>
        private static readonly Guid GUID_DEVINTERFACE_USB_DEVICE = new Guid("A5DCBF10-6530-11D2-901F-00C04FB951ED");

        [StructLayout(LayoutKind.Sequential)]
        private struct DEV_BROADCAST_DEVICEINTERFACE
        {
            public int dbcc_size;
            public int dbcc_devicetype;
            public int dbcc_reserved;
            public Guid dbcc_classguid;
            /// <summary>
            /// Stands for the variable-length name that follows natively; the filter leaves it
            /// empty.
            /// </summary>
            public short dbcc_name;
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr RegisterDeviceNotification(IntPtr hRecipient, IntPtr NotificationFilter, int Flags);

        public static IntPtr RegisterUSBDeviceNotification(IntPtr i_windowHandle)
        {
            DEV_BROADCAST_DEVICEINTERFACE filter = new DEV_BROADCAST_DEVICEINTERFACE();
            // dbcc_size must equal the marshalled size of the struct, or the system rejects the
            // filter.
            filter.dbcc_size = Marshal.SizeOf(filter);
            filter.dbcc_devicetype = NativeConstants.DBT_DEVTYP_DEVICEINTERFACE;
            filter.dbcc_classguid = GUID_DEVINTERFACE_USB_DEVICE;
            IntPtr buffer = Marshal.AllocHGlobal(filter.dbcc_size);
            try
            {
                Marshal.StructureToPtr(filter, buffer, false);
                // Returns the notification handle, or IntPtr.Zero on failure; SetLastError makes
                // the cause readable through Marshal.GetLastWin32Error.
                return RegisterDeviceNotification(i_windowHandle, buffer, NativeConstants.DEVICE_NOTIFY_WINDOW_HANDLE);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }
    }
}
