using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using KSuiteCommon;
using KSuiteCommon.Devices;
using KSuiteCommon.Devices.Kess;
using KSuiteCommon.Devices.KTag;
using KSuiteGlobals;
using KSuiteService;
using Xunit;

namespace KSuite.Tests
{
    /// <summary>
    /// The device jobs (C10-C17) on the device stand-in, through a DeviceManager with both device
    /// classes registered; the web calls go to the web-services stand-in, whose licence server
    /// refuses every device login.
    /// </summary>
    public class DeviceTests
    {
        // C10
        [Fact]
        public void SearchRegistersThePluggedToolAndManagesItsConnection()
        {
            // The tool is plugged before the manager is built, so the first search already sees a
            // KESS.
            RecordingStatusMonitor monitor = new RecordingStatusMonitor();
            DeviceTestSupport.Plug("kess");
            DeviceManager manager = DeviceTestSupport.NewManager(monitor);
            int registered = 0, unregistered = 0, completed = 0;
            manager.DeviceRegistered += (s, e) => registered++;
            manager.DeviceUnregistered += (s, e) => unregistered++;
            manager.ConnectedDevicesSearchCompleted += (s, e) => completed++;
            try
            {
                manager.SearchForConnectedDevices(true);
                KESSV2Device kess = Assert.IsType<KESSV2Device>(manager.MainDevice);
                Assert.Equal("K00012345", kess.SerialNumber);
                // The version comes from a fixed-size char array padded with NULs (as in
                // "5.999\0\0\0" further down), so the padding is trimmed before comparing.
                Assert.Equal("6.012", kess.GosVersion.TrimEnd('\0'));
                Assert.True(kess.Connect(true));
                kess.SetTimeDate();
                kess.Reset();
                Assert.True(kess.CheckConnection());
                Assert.True(kess.Disconnect());

                // Suspended, the manager does not see the tool go; resumed, it searches again.
                manager.Suspend();
                DeviceTestSupport.Plug("none");
                manager.SearchForConnectedDevices(true);
                Assert.True(manager.HasDevices());
                // Resuming searches again, so the tool unplugged during the suspension is
                // unregistered now.
                manager.Resume();
                Assert.False(manager.HasDevices());
                Assert.Null(manager.MainDevice);
                // The device object kept from before no longer reaches a tool once it is
                // unplugged.
                Assert.False(kess.CheckConnection());

                DeviceTestSupport.Plug("ktag");
                manager.SearchForConnectedDevices(true);
                KTagDevice ktag = Assert.IsType<KTagDevice>(manager.MainDevice);
                Assert.Equal("L0002345A", ktag.SerialNumber);
                // The integer is the hex digits after the letter: "0002345A" read as hex is
                // 0x2345A.
                Assert.Equal(0x2345Au, ktag.SerialNumberInteger);
                Assert.Equal("10.012", ktag.TosVersion.TrimEnd('\0'));
                Assert.True(ktag.Connect(true));
                ktag.SetTimeDate();
                ktag.Reset();
                Assert.True(ktag.CheckConnection());
                Assert.True(ktag.Disconnect());

                // Two registrations (KESS, then K-TAG), one unregistration (the KESS on resume)
                // and three completed searches.
                Assert.Equal(new[] { 2, 1, 3 }, new[] { registered, unregistered, completed });
                // A run where every step succeeds reports nothing to the status monitor.
                Assert.Empty(monitor.Messages);
            }
            finally
            {
                manager.Terminate();
            }
        }

        // C10, C11: not skipping the updates, through the web-services stand-in
        [Fact]
        public void SearchWithUpdatesRegistersTheUserInstallsWhatIsOnDiskAndStopsAtTheRefusedDeviceLogin()
        {
            // Each entry is the plug name, the update file the manager should install, and the
            // debug line the refused device login leaves.
            foreach (string[] tool in new[] { new[] { "kess", "F0301.FMW", "debug:KESSV2DeviceClass.MakeSignature() returned -1" },
                                              new[] { "ktag", "L0301.prt", "debug:KTagDeviceClass.LoaderMakeSign() returned -1" } })
            {
                RecordingStatusMonitor monitor = new RecordingStatusMonitor();
                DeviceTestSupport.Plug(tool[0]);
                DeviceManager manager = DeviceTestSupport.NewManager(monitor);
                // The file is put in the update folder before the search, which is expected to
                // install it and empty the folder.
                File.WriteAllText(Path.Combine(manager.UpdateDirectory, tool[1]), "protocol");
                try
                {
                    manager.SearchForConnectedDevices(false);
                    IDevice device = manager.MainDevice;
                    Assert.Equal(0, device.UserRegistrationWebService.CheckProduct());
                    Assert.Empty(Directory.GetFiles(manager.UpdateDirectory));
                    // -1 is the licence server's refusal (no connection would give another code).
                    Assert.Contains(tool[2], monitor.Messages);

                    List<s_UPDFILEINFO> files = new List<s_UPDFILEINFO>();
                    // The device's web services are still open here; they are disposed only after
                    // this check.
                    manager.CheckDownloadDll("KSuiteDeviceDll", files, device.SecureDownloadWebService, device.SecurityWebService);
                    device.DisposeWebService();
                    // With the device login refused, no device DLL is listed for download.
                    Assert.Empty(files);
                }
                finally
                {
                    manager.Terminate();
                }
            }
        }

        [Fact]
        public void SearchWithUpdatesAndNoConnectionReportsItAndRegistersNothing()
        {
            RecordingStatusMonitor monitor = new RecordingStatusMonitor();
            DeviceTestSupport.Plug("kess");
            DeviceManager manager = DeviceTestSupport.NewManager(monitor);
            // Nothing answers at port 1 on loopback, so the device service cannot be reached; the
            // override lasts only for the using block.
            using (ServiceSettings.Override("KSuiteService_KV2Services_kessv2", "http://127.0.0.1:1/ksuite/kessv2.asmx"))
            {
                manager.SearchForConnectedDevices(false);
            }
            // A search that cannot reach the web registers no tool, and reports one no-connection
            // message.
            Assert.False(manager.HasDevices());
            Assert.Equal(new[] { "message:IDS_NO_INTERNET_CONNECTION" }, monitor.Messages);
        }

        [Fact]
        public void OnlyOneToolIsRegisteredWhenBothArePlugged()
        {
            RecordingStatusMonitor monitor = new RecordingStatusMonitor();
            DeviceManager manager = DeviceTestSupport.Found("both", monitor);
            try
            {
                // With one KESS and one K-TAG plugged, only the KESS is kept, and a warning is
                // raised.
                Assert.IsType<KESSV2Device>(manager.GetDevices().Single());
                Assert.Equal(new[] { "warning:IDS_ONLY_ONE_DEVICE_ALLOWED" }, monitor.Messages);
            }
            finally
            {
                manager.Terminate();
            }
        }

        [Fact]
        public void TwoToolsOfOneKindAreRefused()
        {
            foreach (string plugged in new[] { "kess,kess", "ktag,ktag" })
            {
                RecordingStatusMonitor monitor = new RecordingStatusMonitor();
                DeviceManager manager = DeviceTestSupport.Found(plugged, monitor);
                // Two tools of the same kind are refused outright: neither one is registered.
                Assert.False(manager.HasDevices());
                Assert.Equal(new[] { "error:IDS_TOO_MANY_DEVICES_CONNECTED_CLASS" }, monitor.Messages);
            }
        }

        [Fact]
        public void ToolsWithUnsupportedFirmwareAreNotRegistered()
        {
            RecordingStatusMonitor monitor = new RecordingStatusMonitor();
            DeviceTestSupport.Plug("none");
            DeviceManager manager = DeviceTestSupport.NewManager(monitor);
            KESSCommunication.KESSCommunication.s_DeviceInfo kessInfo = new KESSCommunication.KESSCommunication.s_DeviceInfo { GosVersion = "5.999\0\0\0".ToCharArray(), KessSerialNumber = 1 };
            KTAGCommunication.KTAGCommunication.s_DeviceInfo ktagInfo = new KTAGCommunication.KTAGCommunication.s_DeviceInfo { TosVersion = "9.999\0\0\0".ToCharArray(), LoaderSerialNumber = 2 };
            // True has the manager check the firmware on registration, so both devices are turned
            // away with one warning each.
            manager.RegisterDevice(new KESSV2Device(0x1011, kessInfo, manager, manager), true);
            manager.RegisterDevice(new KTagDevice(0x1021, ktagInfo, manager, manager), true);
            Assert.False(manager.HasDevices());
            Assert.Equal(new[] { "warning:IDS_CONTACT_SUPPORT_UNSUPPORTED_VERSION", "warning:IDS_CONTACT_SUPPORT_UNSUPPORTED_VERSION" }, monitor.Messages);
        }

        [Fact]
        public void AFailedDeviceListingFindsNoTool()
        {
            RecordingStatusMonitor monitor = new RecordingStatusMonitor();
            // A failed listing is treated as no tool plugged, with no message.
            DeviceManager manager = DeviceTestSupport.Found("unlisted", monitor);
            Assert.False(manager.HasDevices());
            Assert.Empty(monitor.Messages);
        }

        // C10: the wake-up threads keep the tool busy while a certificate or a key is pending
        [Fact]
        public void WakeUpThreadsCountWhileAnExchangeIsPendingAndStopOnRequest()
        {
            KESSWakeUpThread kess = new KESSWakeUpThread();
            LoaderWakeUpThread loader = new LoaderWakeUpThread();
            // The timeouts count only while a certificate or a seed-key exchange is marked
            // pending.
            kess.SetCertPresent(true);
            loader.SetSeedKeyPresent(true);
            DateTime end = DateTime.Now.AddSeconds(10);
            // Polls every 100 ms until both counts reach 2, giving up after 10 seconds.
            while ((kess.GetTimeout() < 2 || loader.GetTimeout() < 2) && DateTime.Now < end)
                Thread.Sleep(100);
            // Stopped before asserting, so the threads do not outlive the test if an assertion
            // fails.
            kess.RequestStop();
            loader.RequestStop();
            Assert.True(kess.GetTimeout() >= 2);
            Assert.True(loader.GetTimeout() >= 2);
        }

        // C12: the tools answer unpaid, whatever licence is uploaded; only the test's own call pays
        [Fact]
        public void LoadABLLocksAnUnpaidToolAndSetsTheVehicleClassesOfAPaidOne()
        {
            foreach (string plugged in new[] { "kess", "ktag" })
            {
                RecordingStatusMonitor monitor = new RecordingStatusMonitor();
                DeviceManager manager = DeviceTestSupport.Found(plugged, monitor);
                try
                {
                    IDevice device = manager.MainDevice;
                    // The licence is checked and uploaded first, then the family-table path is
                    // set, before LoadABL reads either.
                    device.CheckAndUpdateABL(device.SubscriptionService);
                    device.DeviceClass.SetDBFamTableDataPath(manager.ApplicationStartupDirectory);
                    Assert.False(device.LoadABL());
                    // Paid for cars, with 5 uses left of 100: the tool works and warns.
                    DeviceTestSupport.SetPaidLicence(5);
                    Assert.True(device.LoadABL());
                    KESSV2Device kess = device as KESSV2Device;
                    KTagDevice ktag = device as KTagDevice;
                    bool[] flags = kess != null
                        ? new[] { kess.IsCarPresent, kess.IsBikePresent, kess.IsTruckPresent, kess.IsTractorPresent, kess.IsBoatPresent }
                        : new[] { ktag.IsCarPresent, ktag.IsBikePresent, ktag.IsTruckPresent, ktag.IsTractorPresent, ktag.IsBoatPresent };
                    Assert.Equal(new[] { true, false, false, false, false }, flags);
                    // Status lines are filtered to errors and warnings only; the lock comes from
                    // the first load and the expiry warning from the second.
                    Assert.Equal(new[] { "error:IDS_DEVICE_LOCKED", "warning:IDS_EXPIRATION_DATE" },
                        monitor.Messages.Where(m => m.StartsWith("error:") || m.StartsWith("warning:")));
                }
                finally
                {
                    // The paid licence is reset to 0 so the next tool, and later tests, start
                    // unpaid.
                    DeviceTestSupport.SetPaidLicence(0);
                    manager.Terminate();
                }
            }
        }

        // C13
        [Fact]
        public void SecurityRelayStopsAtTheRefusedDeviceLogin()
        {
            RecordingStatusMonitor monitor = new RecordingStatusMonitor();
            DeviceManager manager = DeviceTestSupport.Found("kess", monitor);
            try
            {
                KESSV2Device kess = (KESSV2Device)manager.MainDevice;
                using (KSuiteKessServices ws = new KSuiteKessServices(kess.SerialNumber))
                {
                    // The refused login gives no signature, no one-time password and no firmware
                    // version.
                    Assert.False(kess.GetDeviceSignature(ws));
                    Assert.False(kess.GetDeviceOTP(ws));
                    Assert.Null(kess.GetDeviceFirmwareVersion(ws));
                    // The server refuses (-1); the refusal is logged without the signature that
                    // the refused login never gave.
                    Assert.Equal(-1, kess.SeedAndKey(ws));
                    kess.Sbfk(ws);
                    Assert.Equal(-1, kess.GetKessCert("FL0301", "R", 0, ws));
                }
                // Offline the xCore key stands in for the server, and none is plugged in.
                Assert.False(KSuiteStaticGlobals.XCmd.IsXCorePluggedIn("xCore K"));
                Assert.False(KSuiteStaticGlobals.XCmd.IsXCoreAvailable("xCore K"));
                Assert.Equal(-1, kess.GetKessCertOffline("FL0301", 0));
            }
            finally
            {
                manager.Terminate();
            }

            monitor = new RecordingStatusMonitor();
            manager = DeviceTestSupport.Found("ktag", monitor);
            try
            {
                KTagDevice ktag = (KTagDevice)manager.MainDevice;
                using (KSuiteKtagServices ws = new KSuiteKtagServices(ktag.SerialNumber))
                {
                    Assert.False(ktag.GetDeviceOTP(ws));
                    Assert.Null(ktag.GetDeviceFirmwareVersion(ws));
                    Assert.Equal(-1, ktag.SeedAndKey(ws));
                    ktag.Sbfk(ws);
                    Assert.Equal(-1, ktag.GetLoaderCert(0, "R", 0, ws));
                }
                // The K-TAG reports the refusal as a wrong serial number for the seed-key
                // exchange.
                Assert.Contains("warning:IDS_SEEDKEY_SN_WRONG", monitor.Messages);
            }
            finally
            {
                manager.Terminate();
            }
        }

        // C14
        [Fact]
        public void KTagIdentifiesReadsWritesAndPatchesTheECU()
        {
            RecordingStatusMonitor monitor = new RecordingStatusMonitor();
            DeviceManager manager = DeviceTestSupport.Found("ktag", monitor);
            try
            {
                KTagDevice ktag = (KTagDevice)manager.MainDevice;
                List<string> ecuMessages = new List<string>();
                ktag.ECUMessageFired += (s, e) => ecuMessages.Add(e.IDSMessage);
                int identified = 0;
                ktag.PluginIdentified += (s, e) => identified++;
                KTAGCommunication.KTAGCommunication.s_LOADER_IDFILE idFile = new KTAGCommunication.KTAGCommunication.s_LOADER_IDFILE();
                KTAGCommunication.KTAGCommunication.TD_MICRO_INFO micro = new KTAGCommunication.KTAGCommunication.TD_MICRO_INFO();
                KTAGCommunication.KTAGCommunication.TD_EXTFLASH_INFO flash = new KTAGCommunication.KTAGCommunication.TD_EXTFLASH_INFO();
                string backup = Path.Combine(TestFolders.NewTemp(), "backup.bin");
                // These four bytes are the backup patched in; section 1 is expected to hold them
                // afterwards.
                File.WriteAllBytes(backup, new byte[] { 1, 2, 3, 4 });

                // The plugin set is the one identified; the backup patched in is read back.
                Assert.True(ktag.SetPlugin(3, 7));
                ktag.LoadMicroLib();
                Assert.True(ktag.IdentifyECU(3, 7, ref idFile, ref micro));
                Assert.True(ktag.ReadECU(3, 7, ref micro, ref flash));
                Assert.True(ktag.WriteECU(3, 7, ref micro, ref flash));
                Assert.True(ktag.PatchECU(3, 7, backup, ref micro));
                byte[] section;
                uint sectionSize = 0;
                // A new communication object still reads the section, so the patched data is held
                // on the tool and not in the object.
                new KTAGCommunication.KTAGCommunication().LOADERDLExportSection(1, out section, ref sectionSize);
                Assert.Equal(new byte[] { 1, 2, 3, 4 }, section);
                ktag.DisconnectECU();
                // The family function does not start acquiring (status 85), so no password.
                Assert.Equal(2, ktag.GetLoaderPassword(IntPtr.Zero, 1, null));
                // Four plugin identifications and five ECU messages across the identify, read,
                // write and patch steps.
                Assert.Equal(4, identified);
                Assert.Equal(new[] { "IDS_ECU_IDENTIFY", "IDS_READ_INFO", "IDS_ECU_IDENTIFY", "IDS_ECU_IDENTIFY", "IDS_ECU_IDENTIFY" }, ecuMessages);
            }
            finally
            {
                manager.Terminate();
            }
        }

        [Fact]
        public void WithoutInternetTheECUIsNotIdentified()
        {
            RecordingStatusMonitor monitor = new RecordingStatusMonitor();
            DeviceManager manager = DeviceTestSupport.Found("ktag", monitor);
            try
            {
                KTagDevice ktag = (KTagDevice)manager.MainDevice;
                KTAGCommunication.KTAGCommunication.s_LOADER_IDFILE idFile = new KTAGCommunication.KTAGCommunication.s_LOADER_IDFILE();
                KTAGCommunication.KTAGCommunication.TD_MICRO_INFO micro = new KTAGCommunication.KTAGCommunication.TD_MICRO_INFO();
                Assert.True(ktag.SetPlugin(3, 7));
                // Only the K-TAG service is sent to an address where nothing answers; setting the
                // plugin above did not need the web.
                using (ServiceSettings.Override("KSuiteService_KTAGServices_ktag", "http://127.0.0.1:1/ksuite/ktag.asmx"))
                {
                    Assert.False(ktag.IdentifyECU(3, 7, ref idFile, ref micro));
                }
                Assert.Equal(new[] { "message:IDS_NO_INTERNET_CONNECTION" }, monitor.Messages);
            }
            finally
            {
                manager.Terminate();
            }
        }

        [Fact]
        public void IdentifyingAnotherPluginThanTheOneAskedForFails()
        {
            RecordingStatusMonitor monitor = new RecordingStatusMonitor();
            DeviceManager manager = DeviceTestSupport.Found("ktag", monitor);
            try
            {
                KTagDevice ktag = (KTagDevice)manager.MainDevice;
                List<string> ecuMessages = new List<string>();
                ktag.ECUMessageFired += (s, e) => ecuMessages.Add(e.IDSMessage + " " + string.Join(" ", e.Parameters));
                KTAGCommunication.KTAGCommunication.s_LOADER_IDFILE idFile = new KTAGCommunication.KTAGCommunication.s_LOADER_IDFILE();
                KTAGCommunication.KTAGCommunication.TD_MICRO_INFO micro = new KTAGCommunication.KTAGCommunication.TD_MICRO_INFO();
                // Plugin 2 is set but plugin 5 is asked for, so the identification fails and names
                // both.
                Assert.True(ktag.SetPlugin(3, 2));
                Assert.False(ktag.IdentifyECU(3, 5, ref idFile, ref micro));
                Assert.Equal(new[] { "IDS_ECU_IDENTIFY ", "IDS_PLUGIN_FOUND  (P2)", "IDS_PLUGIN_EXPECTED  (P5)" }, ecuMessages);
            }
            finally
            {
                manager.Terminate();
            }
        }

        // C15: the tables load empty (their rows are the maker's data, not here)
        [Fact]
        public void AFileConvertedThroughTheKessFamilyTablesComesBack()
        {
            RecordingStatusMonitor monitor = new RecordingStatusMonitor();
            DeviceTestSupport.Plug("none");
            DeviceManager manager = DeviceTestSupport.NewManager(monitor);
            // Both device classes are pointed at the startup folder before any table is loaded.
            manager.GetDeviceClass<KESSV2DeviceClass>().SetDBFamTableDataPath(manager.ApplicationStartupDirectory);
            manager.GetDeviceClass<KTagDeviceClass>().SetDBFamTableDataPath(manager.ApplicationStartupDirectory);
            KESSV2DeviceClass.SetDLLPath_DS(manager.ApplicationStartupDirectory);

            // The tables load empty, so the searches below find only default records.
            Assert.Equal(0, KESSV2DeviceClass.LoadTables(false, "100"));
            KESSDefs.s_KF famTable = new KESSDefs.s_KF();
            KESSDefs.s_KB blockTable = new KESSDefs.s_KB();
            Assert.Equal(0, KESSV2DeviceClass.SearchFamTable(1, ref famTable));
            Assert.Equal(0, KESSV2DeviceClass.SearchBlockTable(1, ref blockTable));
            byte[] file = { 1, 2, 3, 4 }, exported, imported;
            Assert.Equal(0, KESSV2DeviceClass.Export(famTable, blockTable, 0, file, file.Length, out exported));
            // Export then import with the same tables and the same file gives the file back
            // unchanged.
            Assert.Equal(0, KESSV2DeviceClass.Import(famTable, blockTable, 0, exported, exported.Length, file, file.Length, out imported));
            Assert.Equal(file, imported);

            // No plugin matches the hardware: the lookup gives no list.
            Assert.Equal(0, KTagDeviceClass.LoadTable(1, 0, "100"));
            // The one-element array is passed by ref and is replaced by null when no plugin
            // matches.
            int[] plugins = new int[1];
            Assert.Equal(0, KTagDeviceClass.GetPluginByHardware(2, 1, 1, ref plugins));
            Assert.Null(plugins);
        }

        // C16: what the code hands the tools comes back where it reads it
        [Fact]
        public void WhatTheCodeHandsTheToolsComesBackWhereItReadsIt()
        {
            // Both tools are plugged, so the KESS and the K-TAG communication objects both
            // connect.
            DeviceTestSupport.Plug("both");
            string folder = TestFolders.NewTemp();
            List<string> report = new List<string>();

            KESSCommunication.KESSCommunication kess = new KESSCommunication.KESSCommunication();
            Assert.Equal(0, kess.KESSConnect());
            // A record file goes to the card, its local copy is removed, and it comes back.
            File.WriteAllText(Path.Combine(folder, "A.REC"), "record");
            // Sending the record files removes their local copies; downloading brings them back
            // into the folder.
            kess.KESSUpdateRecFiles(folder);
            Assert.Empty(Directory.GetFiles(folder));
            kess.KESSDownloadRecFiles(folder);
            Assert.Equal("record", File.ReadAllText(Path.Combine(folder, "A.REC")));
            // A protocol sent is in the report with its CRC-32 ("123456789" gives CBF43926).
            File.WriteAllText(Path.Combine(folder, "F0301.FMW"), "123456789");
            Assert.True(kess.KESSUpdateProtocol(folder, new RecordingStatusMonitor()));
            kess.KESSDownloadReport(ref report);
            // A report line is the path on the card, a semicolon, and the CRC-32 in upper-case
            // hex.
            Assert.Contains(@"\System\Protocol\F0301.FMW;CBF43926", report);
            // An empty protocol file is not sent, so it is no update; a line with no CRC names no file.
            File.WriteAllText(Path.Combine(folder, "F0302.FMW"), "");
            Assert.False(kess.KESSUpdateProtocol(folder, new RecordingStatusMonitor()));
            string kessName = null, alienName = null;
            uint kessCrc = 0;
            // A line with no semicolon holds no file name and no CRC, so it is not parsed.
            Assert.False(kess.KESSReportLineData("KESS report", ref kessName, ref alienName, ref kessCrc));
            // The "FL" prefix becomes "F" and ".prt" becomes ".FMW"; a name without "FL" keeps its
            // stem.
            Assert.Equal("F0301.FMW", kess.KessNameToAlienName("FL0301.prt"));
            Assert.Equal("P0310.FMW", kess.KessNameToAlienName("P0310.prt"));
            // Logs, the exchanged file, a scrambled file and the Genius data.
            MemoryStream log = new MemoryStream(new byte[] { 1, 2, 3 });
            kess.KESSUpdateLogFiles(ref log);
            MemoryStream read = new MemoryStream();
            // The download and then ReadLog both write into the same stream, so the 3 logged bytes
            // appear twice: 1,2,3,1,2,3.
            kess.KESSDownloadLogFiles(ref read);
            Assert.True(kess.KESSReadLog(kess.KESSGetLastLogNum(), ref read));
            Assert.Equal(new byte[] { 1, 2, 3, 1, 2, 3 }, read.ToArray());
            kess.KESSImportFileEx(new byte[] { 4, 5 }, "FILE.BIN");
            byte[] exported;
            uint size = 0;
            kess.KESSExportFile(out exported, ref size);
            Assert.Equal(new byte[] { 4, 5 }, exported);
            byte[] scrambled = { 1, 2, 3 };
            // Scrambling works in place; descrambling with the same key (7) restores the 3 bytes.
            kess.KESSScramble(scrambled, 7);
            MemoryStream data = new MemoryStream(scrambled);
            kess.KESSDescramble(ref data, 7);
            Assert.Equal(new byte[] { 1, 2, 3 }, data.ToArray());
            kess.GeniusInitialize();
            Assert.True(kess.GeniusSetData(new byte[] { 6, 7 }, 2));
            // The buffer is sized from the tool's count, 2 bytes after the two set above.
            byte[] genius = new byte[kess.GeniusGetDataSize()];
            Assert.True(kess.GeniusSaveData(genius));
            Assert.Equal(new byte[] { 6, 7 }, genius);
            Assert.Equal(0, kess.KESSDisconnect());

            KTAGCommunication.KTAGCommunication ktag = new KTAGCommunication.KTAGCommunication();
            Assert.Equal(0, ktag.LoaderConnect());
            File.WriteAllText(Path.Combine(folder, "L0301.PRT"), "123456789");
            Assert.True(ktag.LOADERUpdateProtocol(folder, new RecordingStatusMonitor()));
            report.Clear();
            ktag.LOADERDownloadReport(ref report);
            string name = null;
            uint crc = 0;
            // The K-TAG report keeps the PRT name, and the same CRC-32 check value as the KESS
            // protocol above.
            Assert.Contains(report, line => ktag.LOADERReportLineData(line, ref name, ref crc) && name == "L0301.PRT" && crc == 0xCBF43926u);
            File.WriteAllText(Path.Combine(folder, "L0302.PRT"), "");
            Assert.False(ktag.LOADERUpdateProtocol(folder, new RecordingStatusMonitor()));
            // What is written to the ECU's flash is the section read back.
            Assert.Equal(0, ktag.LOADERWriteFlash(new byte[] { 8, 9 }, 2));
            byte[] section;
            uint sectionSize = 0;
            Assert.Equal(0, ktag.LOADERDLExportSection(2, out section, ref sectionSize));
            Assert.Equal(new byte[] { 8, 9 }, section);
            Assert.Equal(0, ktag.LoaderDisconnect());

            // No xCore key is plugged in: every key command fails and leaves its outputs alone.
            XCORECommunication.XCORECommunication xcore = new XCORECommunication.XCORECommunication();
            string keySerial = "none";
            Assert.Equal(-1, xcore.XCore_OpenSession());
            Assert.Equal(-1, xcore.XCore_GetKeySerialNumber(ref keySerial));
            // A failed key command leaves the ref output as it was.
            Assert.Equal("none", keySerial);
            // CodCli is allocated before the call; the failed read leaves the struct alone.
            XCORECommunication.XCORECommunication.XCORE_ABL_DATA keyAbl = new XCORECommunication.XCORECommunication.XCORE_ABL_DATA { CodCli = new char[6] };
            Assert.Equal(-1, xcore.XCore_GetInfoABL(ref keyAbl));
            List<string> keyReport = new List<string>();
            Assert.Equal(-1, xcore.XCore_ExportReport(ref keyReport));
            Assert.Empty(keyReport);
            Assert.Equal(-1, xcore.XCore_ImportFile(new byte[] { 1 }, "DIR", "FILE", 1));
            Assert.Equal(-1, xcore.XCore_UpdateABL(new byte[] { 1 }));
            Assert.Equal(-1, xcore.XCore_CloseSession());
        }

        // C17
        [Fact]
        public void ADeviceArrivalMessageStartsASearch()
        {
            RecordingStatusMonitor monitor = new RecordingStatusMonitor();
            DeviceTestSupport.Plug("none");
            DeviceManager manager = DeviceTestSupport.NewManager(monitor);
            int completed = 0;
            manager.ConnectedDevicesSearchCompleted += (s, e) => completed++;
            using (BackgroundMessagePump pump = new BackgroundMessagePump())
            {
                // The plugin is fed the message directly, with no window; the null second argument
                // is part of this setup.
                USBNotificationBackgroundMessagePumpPlugin plugin = new USBNotificationBackgroundMessagePumpPlugin(manager, null);
                pump.AddPlugin(plugin);
                // A device-change message carrying a device arrival is what starts the search.
                Message message = Message.Create(IntPtr.Zero, NativeConstants.WM_DEVICECHANGE, (IntPtr)NativeConstants.DBT_DEVICEARRIVAL, IntPtr.Zero);
                plugin.OnMessage(ref message);
            }
            // Checked after the pump is disposed: one arrival message, one completed search.
            Assert.Equal(1, completed);
        }
    }
}
