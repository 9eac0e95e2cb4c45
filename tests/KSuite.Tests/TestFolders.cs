using System;
using System.IO;

namespace KSuite.Tests
{
    /// <summary>
    /// Folders the tests work in: a fresh copy of the shipped Res folder set as the working folder,
    /// and the files folder of the web-services stand-in that test.sh started.
    /// </summary>
    internal static class TestFolders
    {
        public static string BinDir
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        public static string WebServicesFiles
        {
            get { return Environment.GetEnvironmentVariable("KSUITE_WS_FILES") ?? Path.Combine(Path.GetTempPath(), "ksuite-ws-files"); }
        }

        public static string NewTemp()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ksuite-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Copies the shipped Res folder into a new folder and sets it as the working folder.
        /// </summary>
        public static string NewWorkingFolder()
        {
            string dir = NewTemp();
            string source = Path.Combine(BinDir, "Res");
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(dir, "Res", file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            KSuiteGlobals.KSuiteStaticGlobals.SetWorkingFolder(dir);
            return dir;
        }
    }
}
