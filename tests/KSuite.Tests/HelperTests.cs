using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Resources;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;
using Ionic.Zip;
using KSuiteCommon;
using KSuiteCommon.Devices;
using KSuiteGlobals;
using KSuiteService;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using Xunit;
using Customizations = KSuiteCustomizations.KSuiteCustomizations;

namespace KSuite.Tests
{
    /// <summary>
    /// The launcher writes the found device and the analytics session into a named shared-memory
    /// channel, and the tool program reads them back.
    /// </summary>
    public class HandOffChannelTests
    {
        [Fact]
        public void KTagChannelPassesTheDeviceAndTheAnalyticsSessionToTheToolProgram()
        {
            WithRecordingSession("ktag", (manager, analytics) =>
            {
                using (LauncherKTagIPCChannelHost launcher = new LauncherKTagIPCChannelHost())
                using (LauncherKTagIPCChannelHost tool = new LauncherKTagIPCChannelHost())
                {
                    Guid guid = Guid.NewGuid();
                    KTagDevice device = manager.GetMainDevice<KTagDevice>();
                    // Both sides use the same GUID; the launcher opens the channel before the tool
                    // program connects to it.
                    launcher.Open(guid);
                    launcher.WriteDevice(device);
                    launcher.WriteAnalyticsMetaInfo(analytics);

                    tool.ConnectTo(guid);
                    // The device is rebuilt on the reading side and attached to the register
                    // passed in, not to a copy of the launcher's.
                    KTagDevice received = tool.ReadDevice(manager, manager);

                    Assert.Equal(device.SerialNumber, received.SerialNumber);
                    Assert.Same(manager, received.DeviceRegister);
                    Assert.Equal(analytics.Dump, tool.ReadAnalyticsMetaInfo());

                    // A foreign object written into the device slot must fail to deserialize, not
                    // come back as another type.
                    WriteOtherObjectAsDevice("Launcher-KTag-IPC");
                    Assert.Throws<SerializationException>(() => tool.ReadDevice(manager, manager));
                }
            });
        }

        [Fact]
        public void KessChannelPassesTheDeviceAndTheAnalyticsSessionToTheToolProgram()
        {
            WithRecordingSession("kess", (manager, analytics) =>
            {
                using (LauncherKessIPCChannelHost launcher = new LauncherKessIPCChannelHost())
                using (LauncherKessIPCChannelHost tool = new LauncherKessIPCChannelHost())
                {
                    Guid guid = Guid.NewGuid();
                    KESSV2Device device = manager.GetMainDevice<KESSV2Device>();
                    launcher.Open(guid);
                    launcher.WriteDevice(device);
                    launcher.WriteAnalyticsMetaInfo(analytics);

                    tool.ConnectTo(guid);
                    KESSV2Device received = tool.ReadDevice(manager, manager);

                    Assert.Equal(device.SerialNumber, received.SerialNumber);
                    Assert.Same(manager, received.DeviceRegister);
                    Assert.Equal(analytics.Dump, tool.ReadAnalyticsMetaInfo());

                    // Same channel name the KESS host uses; a foreign object in the device slot
                    // must be refused.
                    WriteOtherObjectAsDevice("Launcher-Kess-IPC");
                    Assert.Throws<SerializationException>(() => tool.ReadDevice(manager, manager));
                }
            });
        }

        /// <summary>
        /// Another program's object where the channel keeps the device (after the 64-byte GUID):
        /// the channel builds no type but the device's.
        /// </summary>
        private static void WriteOtherObjectAsDevice(string i_channelName)
        {
            // The view starts past the 64-byte GUID and covers 1024 bytes, so only the device slot
            // is overwritten.
            using (MemoryMappedFile channel = MemoryMappedFile.OpenExisting(i_channelName))
            using (MemoryMappedViewStream view = channel.CreateViewStream(64, 1024))
                new BinaryFormatter().Serialize(view, new Version(1, 2));
        }

        /// <summary>
        /// The launcher's side: the plugged tool found and an analytics session recording on the
        /// web-services stand-in.
        /// </summary>
        private static void WithRecordingSession(string i_tool, Action<DeviceManager, AnalyticsBroker> i_body)
        {
            DeviceManager manager = DeviceTestSupport.Found(i_tool, new RecordingStatusMonitor());
            AnalyticsBroker analytics = new AnalyticsBroker();
            analytics.Initialize(manager);
            analytics.StartRecording();
            try
            {
                // The dump is non-zero once recording has started; the channels are checked
                // against this value.
                Assert.NotEqual(0L, analytics.Dump);
                i_body(manager, analytics);
            }
            finally
            {
                // Recording is stopped before the manager it was initialised with is terminated.
                analytics.StopRecording();
                manager.Terminate();
            }
        }

        [Fact]
        public void AClientWithAnotherGuidFindsNoChannelAndAChannelOpensOnlyOnce()
        {
            using (LauncherKTagIPCChannelHost launcher = new LauncherKTagIPCChannelHost())
            using (LauncherKTagIPCChannelHost tool = new LauncherKTagIPCChannelHost())
            {
                launcher.Open(Guid.NewGuid());

                // The channel's mutex is named after its GUID: another GUID finds none.
                Assert.Throws<WaitHandleCannotBeOpenedException>(() => tool.ConnectTo(Guid.NewGuid()));
                // A channel host opens only once; a second Open throws even with a new GUID.
                Assert.Throws<InvalidOperationException>(() => launcher.Open(Guid.NewGuid()));
            }
        }
    }

    public class VersionUtilityTests
    {
        [Fact]
        public void VersionsCompareByNumberAndADownloadedFileIsFetchedUnlessItsMD5Matches()
        {
            // Segments compare as numbers: 10 beats 9, where a string comparison would rank "3.9"
            // higher.
            Assert.True(VersionUtility.IsVersionHigherThan("3.10.0", "3.9.5"));
            Assert.False(VersionUtility.IsVersionHigherThan("3.9", "3.10"));
            // Leading zeros in a segment do not count, but the number of segments does: "1.2" and
            // "1.2.0" differ.
            Assert.True(VersionUtility.IsSameVersionAs("1.02", "1.2"));
            Assert.False(VersionUtility.IsSameVersionAs("1.2", "1.2.0"));
            Assert.Equal(0, VersionUtility.ConvertVersionToCheckDownload("0320", "3.20.5"));

            string folder = TestFolders.NewTemp();
            File.WriteAllText(Path.Combine(folder, "KTagFamTable.dll"), "abc");
            // MD5 of "abc", a published test vector.
            s_UPDFILEINFO file = new s_UPDFILEINFO { Folder = folder, PathFileName = "KTagFamTable.dll", MD5 = "900150983CD24FB0D6963F7D28E17F72" };
            // False means the file on disk already matches the MD5, so no download is needed.
            Assert.False(VersionUtility.VerifyingMD5ToCheckDownload(file));
            file.MD5 = "00000000000000000000000000000000";
            Assert.True(VersionUtility.VerifyingMD5ToCheckDownload(file));
            file.PathFileName = "Missing.dll";
            // A missing file is always fetched.
            Assert.True(VersionUtility.VerifyingMD5ToCheckDownload(file));
        }

        [Fact]
        public void OnlySharedSegmentsCountAndSameVersionNeedsTheFlag()
        {
            // Only the two shared segments are compared; they are equal, so the result is not
            // higher unless the flag counts equal as higher.
            Assert.False(VersionUtility.IsVersionHigherThan("1.2", "1.2.5"));
            Assert.True(VersionUtility.IsVersionHigherThan("1.2", "1.2.5", true));
        }
    }

    public class LoggerTests
    {
        [Fact]
        public void LoggerWritesThroughLog4netFromItsMinimumSeverityWhileEnabled()
        {
            MemoryAppender appender = new MemoryAppender();
            BasicConfigurator.Configure(appender);
            // Below Info is dropped; Log writes at Warn, as the levels asserted below show.
            Logger.MinimumSeverity = Logger.LogSeverity.Info;
            try
            {
                Logger.Debug("dropped");
                Logger.Info("kept {0}", 1);
                Logger.Log("warned");
                Logger.Error("failed", new InvalidOperationException("cause"));
                // A message with braces and no arguments is logged as written, not treated as a
                // format string.
                Logger.Log("{ \"text\": 1 }");
                // Once disabled, even Critical is dropped.
                Logger.Enabled = false;
                Logger.Critical("dropped");

                LoggingEvent[] events = appender.GetEvents();
                Assert.Equal(new[] { Level.Info, Level.Warn, Level.Error, Level.Warn }, events.Select(e => e.Level));
                Assert.StartsWith("[Info][", events[0].RenderedMessage);
                Assert.EndsWith("] kept 1", events[0].RenderedMessage);
                Assert.IsType<InvalidOperationException>(events[2].ExceptionObject);
                Assert.EndsWith("] { \"text\": 1 }", events[3].RenderedMessage);
            }
            finally
            {
                // The logger settings are static, so they are put back for the other tests, and
                // the log4net configuration is reset.
                Logger.Enabled = true;
                Logger.MinimumSeverity = Logger.LogSeverity.Error;
                LogManager.ResetConfiguration();
            }
        }
    }

    public class WindowSizeResourceTests
    {
        [Fact]
        public void LayoutFilesSetAnImageFromABitmap()
        {
            string folder = TestFolders.NewTemp();
            Directory.CreateDirectory(Path.Combine(folder, "resx"));
            // The layout file is looked up under "resx" in the current directory, so the test
            // points the current directory at its own temp folder.
            using (ResXResourceWriter writer = new ResXResourceWriter(Path.Combine(folder, "resx", "Form_Small.resx")))
                writer.AddResource("$this.BackgroundImage", new Bitmap(4, 3));
            string currentDirectory = Environment.CurrentDirectory;
            try
            {
                Environment.CurrentDirectory = folder;
                using (Form form = new Form())
                {
                    new WindowSizeResourceManager(form, WindowSizeManager.Size.Small).ApplyResources(form);
                    Assert.Equal(new Size(4, 3), form.BackgroundImage.Size);
                }
            }
            finally
            {
                // The current directory is process-wide, so it is restored even when an assertion
                // fails.
                Environment.CurrentDirectory = currentDirectory;
            }
        }
    }

    public class ArchiveTests
    {
        [Fact]
        public void ArchiveKeepsTheLastFiveFilesNamedByTheirProtocol()
        {
            // Where ArchiveFile puts it (MONO_IOMAP=all reads the backslashes).
            string archive = Application.StartupPath + "\\res\\file\\LastFiles.dev";
            // The archive sits in the shared startup folder, so it is removed before and after.
            File.Delete(archive);
            string folder = TestFolders.NewTemp();
            try
            {
                for (int protocol = 1; protocol <= 6; protocol++)
                {
                    // Six files go in and only five are kept: the first is dropped. Each entry is
                    // named by its stem plus the protocol as three digits, e.g. dump2.bin with
                    // protocol 2 becomes dump2.002.
                    KSuiteStaticGlobals.ArchiveFile(new byte[] { (byte)protocol }, Path.Combine(folder, "dump" + protocol + ".bin"), protocol, null);
                    Thread.Sleep(20);
                }

                using (ZipFile zip = ZipFile.Read(archive))
                    Assert.Equal(new[] { "dump2.002", "dump3.003", "dump4.004", "dump5.005", "dump6.006" }, zip.EntryFileNames.OrderBy(n => n));
            }
            finally
            {
                File.Delete(archive);
            }
        }

        [Fact]
        public void ZipFileReplacesAnEntryOfTheSameNameAndEncryptsItWithAPassword()
        {
            string zipName = Path.Combine(TestFolders.NewTemp(), "data.zip");
            KSuiteStaticGlobals.ZipFile(new byte[] { 1 }, zipName, "report.txt", "");
            // The same entry name replaces the first entry, and a non-empty password encrypts it
            // with WinZip AES-256.
            KSuiteStaticGlobals.ZipFile(new byte[] { 2, 2 }, zipName, "report.txt", "secret");

            using (ZipFile zip = ZipFile.Read(zipName))
            {
                ZipEntry entry = zip.Single();
                Assert.Equal(EncryptionAlgorithm.WinZipAes256, entry.Encryption);
                // Without the password the entry cannot be extracted.
                Assert.ThrowsAny<Exception>(() => entry.Extract(new MemoryStream()));
                MemoryStream data = new MemoryStream();
                entry.ExtractWithPassword(data, "secret");
                Assert.Equal(new byte[] { 2, 2 }, data.ToArray());
            }
        }
    }

    public class ImageAndFontTests
    {
        [Fact]
        public void ImagesAndTheFontComeFromTheWorkingFolderAndAbsentImagesGiveNull()
        {
            string folder = TestFolders.NewWorkingFolder();
            try
            {
                using (Image file = Image.FromFile(Path.Combine(folder, "Res", "img", KSuiteStaticGlobals.IMG_SPLASH_KESS)))
                    Assert.Equal(file.Size, KSuiteStaticGlobals.SetImage(KSuiteStaticGlobals.IMG_SPLASH_KESS).Size);
                // A missing file and a null name both give null instead of throwing.
                Assert.Null(KSuiteStaticGlobals.SetImage("C_Missing.gif"));
                Assert.Null(KSuiteStaticGlobals.SetImage(null));
                Assert.Null(KSuiteStaticGlobals.SetImageBin(KSuiteStaticGlobals.IMG_KSUITE_FORM_LOGO));
                Assert.Null(KSuiteStaticGlobals.SetImageBin(""));

                KSuiteStaticGlobals.LoadCustomFont();
                Assert.Equal("Lato", KSuiteStaticGlobals.FontRegularSize13.FontFamily.Name);

                // The small layout moves the form logo to (45, 8).
                KSuiteStaticGlobals.SetGraphicConstantValues(WindowSizeManager.Size.Small);
                Assert.Equal(new Point(45, 8), new Point(KSuiteStaticGlobals.FORM_LOGO_IMAGE_X, KSuiteStaticGlobals.FORM_LOGO_IMAGE_Y));
            }
            finally
            {
                // The large layout, at (64, 12), is restored for the other tests, which rely on
                // it.
                KSuiteStaticGlobals.SetGraphicConstantValues(WindowSizeManager.Size.Large);
            }
            Assert.Equal(new Point(64, 12), new Point(KSuiteStaticGlobals.FORM_LOGO_IMAGE_X, KSuiteStaticGlobals.FORM_LOGO_IMAGE_Y));
        }
    }

    public class BrandingTests
    {
        private static Customizations.s_Attributes Attribute(int i_id, object i_value)
        {
            return new Customizations.s_Attributes { AttributeID = i_id, Value = i_value };
        }

        [Fact]
        public void BrandingSetsTheSelectedLookOnTheDirectControlsOfOpenForms()
        {
            // The first look has no forms; only the look selected below is applied.
            Customizations.s_Custom[] customs =
            {
                new Customizations.s_Custom { ID = KSuiteStaticGlobals.ID_CUSTOM_OBNOVEL, Forms = new Customizations.s_Form[0] },
                new Customizations.s_Custom
                {
                    ID = KSuiteStaticGlobals.ID_CUSTOM_LORRILIA,
                    Forms = new[]
                    {
                        new Customizations.s_Form
                        {
                            // Attribute ids as these assertions use them: 0 size, 1 location, 2
                            // visibility, 3 fore colour.
                            FormName = "BrandedForm",
                            Controls = new[]
                            {
                                new Customizations.s_Control { ControlName = "Logo", Attributes = new[] { Attribute(0, new Size(40, 30)), Attribute(1, new Point(7, 9)), Attribute(3, Color.Red) } },
                                new Customizations.s_Control { ControlName = "Help", Attributes = new[] { Attribute(2, false) } },
                                new Customizations.s_Control { ControlName = "Nested", Attributes = new[] { Attribute(2, false) } }
                            }
                        }
                    }
                }
            };

            using (Form form = new Form { Name = "BrandedForm" })
            {
                Label logo = new Label { Name = "Logo" };
                Button help = new Button { Name = "Help" };
                Panel panel = new Panel { Name = "Panel" };
                Label nested = new Label { Name = "Nested" };
                panel.Controls.Add(nested);
                form.Controls.AddRange(new Control[] { logo, help, panel });
                // Looks are applied to forms that are open, so the form is shown first.
                WindowTestSupport.Show(form);

                KSuiteStaticGlobals.CustomizeGraphics.GetCustomInterface(customs, KSuiteStaticGlobals.ID_CUSTOM_LORRILIA);
                // The first call selects the look; this call applies it to the open forms.
                KSuiteStaticGlobals.CustomizeGraphics.GetCustomInterface();

                Assert.Equal(new Size(40, 30), logo.Size);
                Assert.Equal(new Point(7, 9), logo.Location);
                Assert.Equal(Color.Red, logo.ForeColor);
                Assert.False(help.Visible);
                // The nested label lies inside the panel, not directly on the form, so it is left
                // visible.
                Assert.True(nested.Visible);
                // An id with no entry in the array throws.
                Assert.Throws<InvalidOperationException>(() => KSuiteStaticGlobals.CustomizeGraphics.GetCustomInterface(customs, KSuiteStaticGlobals.ID_CUSTOM_CELESTE));
            }
        }
    }

    public class WorkingFolderTests
    {
        [Fact]
        public void WorkingFolderIsAcceptedOnlyWithItsDatabaseAndThenGetsItsFolders()
        {
            string empty = TestFolders.NewTemp();
            // A folder without the system database is rejected, and no subfolders are created in
            // it.
            KSuiteStaticGlobals.SetWorkingFolder(empty);
            Assert.False(KSuiteStaticGlobals.VerifyWorkingFolder());
            Assert.Empty(Directory.GetDirectories(empty));

            string folder = TestFolders.NewWorkingFolder();
            Assert.Equal(Path.Combine(folder, "Res", "data", "SystemData.s3d"), KSuiteStaticGlobals.SystemDatabasePath);
            Assert.True(KSuiteStaticGlobals.VerifyWorkingFolder());
            // The subfolders are created only once the folder is accepted; ordinal sorting keeps
            // the order fixed.
            Assert.Equal(new[] { "Dll", "Help", "Res", "Update", "WebTmp" }, Directory.GetDirectories(folder).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
        }

        [Fact]
        public void ProcessAlreadyRunningIsTrueOnlyForExactlyOneInstance()
        {
            // A uniquely named copy of sleep stands for a tool program.
            string name = "ksp" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string program = Path.Combine(TestFolders.NewTemp(), name);
            File.Copy("/bin/sleep", program);
            Process.Start("chmod", "+x " + program).WaitForExit();

            // The ".exe" suffix is accepted, although the copy has none.
            Assert.False(KSuiteStaticGlobals.ProcessAlreadyRunning(name + ".exe"));
            Process first = Process.Start(program, "30");
            Process second = null;
            try
            {
                // Waits up to 3 seconds for the process to show up before checking.
                WindowTestSupport.Pump(() => Process.GetProcessesByName(name).Length == 1, 3000);
                Assert.True(KSuiteStaticGlobals.ProcessAlreadyRunning(name + ".exe"));
                second = Process.Start(program, "30");
                WindowTestSupport.Pump(() => Process.GetProcessesByName(name).Length == 2, 3000);
                // Two running copies give false: the check holds only for exactly one instance.
                Assert.False(KSuiteStaticGlobals.ProcessAlreadyRunning(name + ".exe"));
            }
            finally
            {
                first.Kill();
                first.WaitForExit();
                if (second != null)
                {
                    second.Kill();
                    second.WaitForExit();
                }
            }
        }

        [Fact]
        public void FormHelpersCentreAndMoveWindows()
        {
            WindowTestSupport.NewWorkingFolderWithFont();
            using (Form owner = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(100, 80), Size = new Size(600, 400) })
            using (Form dialog = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), Size = new Size(200, 100), FormBorderStyle = FormBorderStyle.None })
            {
                Button anchor = new Button { Name = "Anchor", Location = new Point(30, 20), Size = new Size(100, 40) };
                owner.Controls.Add(anchor);
                WindowTestSupport.Show(owner);
                dialog.Owner = owner;
                WindowTestSupport.Show(dialog);

                KSuiteStaticGlobals.CenterInParent(anchor);
                // The anchor is centred in the owner's client area: (width - 100) / 2, (height -
                // 40) / 2.
                Assert.Equal(new Point((owner.ClientSize.Width - 100) / 2, (owner.ClientSize.Height - 40) / 2), anchor.Location);

                KSuiteStaticGlobals.CenterInOwner(dialog);
                Assert.Equal(new Point(owner.Left + (owner.ClientSize.Width - 200) / 2, owner.Top + (owner.ClientSize.Height - 100) / 2), dialog.Location);

                dialog.Location = new Point(400, 300);
                // The owner moves so that the anchor lands at the dialog's location: the dialog's
                // location minus the anchor's place in the owner, which is the centred one from
                // above.
                KSuiteStaticGlobals.MoveOwnerFromModal(dialog, "Anchor");
                Assert.Equal(new Point(400 - anchor.Left, 300 - anchor.Top), owner.Location);
            }
        }
    }
}
