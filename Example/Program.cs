using System;
using KSuiteCommon;
using KSuiteCommon.Devices;
using KSuiteService;

namespace Example
{
    /// <summary>
    /// The status monitor that a program hands to the device manager: here, the console.
    /// </summary>
    internal class ConsoleStatusMonitor : IStatusMonitor
    {
        public bool IsWaiting { get; set; }
        public bool ShouldSkipFWUpdate { get; set; }
        public event ProgressUpdateEventHandler ProgressUpdate;
        public event ActivateSkipFWUpdatesEventHandler ActivateSkipFWUpdates;

        public void SignalMessage(string i_message, bool i_mustBeLocalized = true, params object[] i_params) { Console.WriteLine("  status: " + i_message); }
        public void SignalWarningMessage(string i_message, bool i_mustBeLocalized = true, params object[] i_params) { Console.WriteLine("  warning: " + i_message); }
        public void SignalErrorMessage(string i_message, bool i_mustBeLocalized = true, params object[] i_params) { Console.WriteLine("  error: " + i_message); }
        public void SignalProgressUpdate(string i_message, double i_progressPercentage, bool i_mustBeLocalized = true, params object[] i_params) { }
        public void WaitForFWUpdateSkip() { }
        public void StopWaitingFWUpdateSkip(bool doSkip) { ShouldSkipFWUpdate = doSkip; }
        public void Debug(string i_message) { }
    }

    internal static class Program
    {
        private static void Main()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            KSuiteGlobals.KSuiteStaticGlobals.SetWorkingFolder(folder);

            KSuiteDatabase.KsuiteDatabase db = new KSuiteDatabase.KsuiteDatabase();
            Console.WriteLine("Language in the SYSTEM database: " + (db.HasCurrentLanguage() ? db.GetCurrentLanguageId() : "(not set)"));
            db.SetCurrentLanguage(KSuiteGlobals.KSuiteStaticGlobals.LANG_ID_EN);
            Console.WriteLine("Language set to: " + db.GetCurrentLanguageId());

            DeviceManager manager = new DeviceManager(folder, KSuiteGlobals.KSuiteStaticGlobals.UpdateDir, new ConsoleStatusMonitor());
            manager.RegisterDeviceClass(new KESSV2DeviceClass(manager, manager));
            manager.RegisterDeviceClass(new KTagDeviceClass(manager, manager));
            manager.SearchForConnectedDevices(true);
            foreach (IDevice device in manager.GetDevices())
            {
                string version = device is KESSV2Device ? ((KESSV2Device)device).GosVersion : ((KTagDevice)device).TosVersion;
                version = version.TrimEnd('\0', ' ');
                Console.WriteLine("Device {0}: serial number {1}, firmware {2}", device.GetType().Name, device.SerialNumber, version);
            }
            if (!manager.HasDevices())
                Console.WriteLine("No device found.");
            manager.Terminate();

            using (KSuiteLauncherServices updates = new KSuiteLauncherServices())
            {
                updates.SetPackageID("KSuite");
                string version = string.Empty;
                int result = updates.KSuiteUpdInfo(ref version);
                Console.WriteLine("Suite update list (code {0}, version {1}):", result, version);
                foreach (s_UPDFILEINFO file in updates.GetDownloadList())
                    Console.WriteLine("  {0}  {1} bytes  MD5 {2}", file.PathFileName, file.Size, file.MD5);
            }
        }
    }
}
