using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using KSuiteCommon;
using KSuiteCommon.Devices;
using KSuiteGlobals;
using KSuiteService;

namespace KSuite.Tests
{
    /// <summary>
    /// The status monitor the tests hand to the device manager, as the library's caller does: it
    /// keeps every message as "kind:ID" and never waits for the user.
    /// </summary>
    internal class RecordingStatusMonitor : IStatusMonitor
    {
        public readonly List<string> Messages = new List<string>();

        public bool IsWaiting { get; set; }
        public bool ShouldSkipFWUpdate { get; set; }
        public event ProgressUpdateEventHandler ProgressUpdate { add { } remove { } }
        public event ActivateSkipFWUpdatesEventHandler ActivateSkipFWUpdates { add { } remove { } }

        public void SignalMessage(string i_message, bool i_mustBeLocalized = true, params object[] i_params) { Add("message:" + i_message); }
        public void SignalWarningMessage(string i_message, bool i_mustBeLocalized = true, params object[] i_params) { Add("warning:" + i_message); }
        public void SignalErrorMessage(string i_message, bool i_mustBeLocalized = true, params object[] i_params) { Add("error:" + i_message); }
        public void SignalProgressUpdate(string i_message, double i_progressPercentage, bool i_mustBeLocalized = true, params object[] i_params) { }
        public void WaitForFWUpdateSkip() { }
        public void StopWaitingFWUpdateSkip(bool doSkip) { ShouldSkipFWUpdate = doSkip; }
        public void Debug(string i_message) { Add("debug:" + i_message); }

        private void Add(string i_entry)
        {
            lock (Messages)
                Messages.Add(i_entry);
        }
    }

    internal static class DeviceTestSupport
    {
        /// <summary>
        /// Says which tools the device stand-in shows as plugged in (none, kess, ktag, both, or a
        /// list such as "kess,kess"); "unlisted" makes its device listing fail.
        /// </summary>
        public static void Plug(string i_devices)
        {
            Environment.SetEnvironmentVariable("KSUITE_STUB_DEVICES", i_devices);
        }

        /// <summary>
        /// Sets a paid licence on the stand-in's tools for this process: cars, with i_usesLeft uses
        /// left of 100; 0 puts back the unpaid licence that they answer otherwise.
        /// </summary>
        [DllImport("libksuitestub.so", EntryPoint = "ksuite_stub_set_paid")]
        public static extern void SetPaidLicence(byte i_usesLeft);

        /// <summary>
        /// A device manager over a fresh working folder with both device classes registered, as a
        /// program joins them; when asked to register a user it gives the user's details.
        /// </summary>
        public static DeviceManager NewManager(RecordingStatusMonitor i_monitor)
        {
            string folder = TestFolders.NewWorkingFolder();
            KSuiteStaticGlobals.VerifyWorkingFolder();
            DeviceManager manager = new DeviceManager(folder, KSuiteStaticGlobals.UpdateDir, i_monitor);
            manager.RegisterDeviceClass(new KESSV2DeviceClass(manager, manager));
            manager.RegisterDeviceClass(new KTagDeviceClass(manager, manager));
            manager.UserRegistrationNeeded += (sender, e) => e.UserInfo = new s_DATA { FirstName = "Test", LastName = "User", Email = "test@example.com" };
            return manager;
        }

        /// <summary>
        /// A manager that has found and registered what is plugged in, skipping the updates.
        /// </summary>
        public static DeviceManager Found(string i_devices, RecordingStatusMonitor i_monitor)
        {
            Plug(i_devices);
            DeviceManager manager = NewManager(i_monitor);
            manager.SearchForConnectedDevices(true);
            return manager;
        }
    }
}
