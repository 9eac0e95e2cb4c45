/*
 * Hook for objects added to a background message pump, notified on add, on window creation and for
 * each window message by reference.
 */
using System;

namespace KSuiteCommon
{
    public interface IBackgroundMessagePumpPlugin
    {
        BackgroundMessagePump Owner { get; set; }

        void OnAdd();
        void OnCreateWindow(IntPtr i_wndHandle);
        void OnMessage(ref System.Windows.Forms.Message i_wndMessage);
    }
}
