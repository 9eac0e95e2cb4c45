using System;
using System.Runtime.InteropServices;

namespace KSuiteCommon
{
    /// <summary>
    /// Window messages that the device code sends to the program's windows.
    /// </summary>
    public static class Messages
    {
        /// <summary>
        /// Private message (WM_APP + 1) that tells a window about a device file; WParam says which.
        /// </summary>
        public const int WM_IPMSG = 0x8001;
        public const int IPMSG_UPDATEPROTOCOL = 2;

        [DllImportAttribute("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, int wParam, string lParam);

        [DllImportAttribute("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        [DllImportAttribute("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool PostMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);
    }
}
