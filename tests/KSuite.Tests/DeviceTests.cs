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
                manager.Resume();
                Assert.False(manager.HasDevices());
                Assert.Null(manager.MainDevice);
                Assert.False(kess.CheckConnection());

                DeviceTestSupport.Plug("ktag");
                manager.SearchForConnectedDevices(true);
                KTagDevice ktag = Assert.IsType<KTagDevice>(manager.MainDevice);
                Assert.Equal("L0002345A", ktag.SerialNumber);
                Assert.Equal(0x2345Au, ktag.SerialNumberInteger);
                Assert.Equal("10.012", ktag.TosVersion.TrimEnd('\0'));
                Assert.True(ktag.Connect(true));
                ktag.SetTimeDate();
                ktag.Reset();
                Assert.True(ktag.CheckConnection());
                Assert.True(ktag.Disconnect());

                Assert.Equal(new[] { 2, 1, 3 }, new[] { registered, unregistered, completed });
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
            foreach (string[] tool in new[] { new[] { "kess", "F0301.FMW", "debug:KESSV2DeviceClass.MakeSignature() returned -1" },
                                              new[] { "ktag", "L0301.prt", "debug:KTagDeviceClass.LoaderMakeSign() returned -1" } })
            {
                RecordingStatusMonitor monitor = new RecordingStatusMonitor();
                DeviceTestSupport.Plug(tool[0]);
                DeviceManager manager = DeviceTestSupport.NewManager(monitor);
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
                    manager.CheckDownloadDll("KSuiteDeviceDll", files, device.SecureDownloadWebService, device.SecurityWebService);
                    device.DisposeWebService();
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
            using (ServiceSettings.Override("KSuiteService_KV2Services_kessv2", "http://127.0.0.1:1/ksuite/kessv2.asmx"))
            {
                manager.SearchForConnectedDevices(false);
            }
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
            manager.RegisterDevice(new KESSV2Device(0x1011, kessInfo, manager, manager), true);
            manager.RegisterDevice(new KTagDevice(0x1021, ktagInfo, manager, manager), true);
            Assert.False(manager.HasDevices());
            Assert.Equal(new[] { "warning:IDS_CONTACT_SUPPORT_UNSUPPORTED_VERSION", "warning:IDS_CONTACT_SUPPORT_UNSUPPORTED_VERSION" }, monitor.Messages);
        }

        // C10: the wake-up threads keep the tool busy while a certificate or a key is pending
        [Fact]
        public void WakeUpThreadsCountWhileAnExchangeIsPendingAndStopOnRequest()
        {
            KESSWakeUpThread kess = new KESSWakeUpThread();
            LoaderWakeUpThread loader = new LoaderWakeUpThread();
            XCoreThread xcore = new XCoreThread();
            kess.SetCertPresent(true);
            loader.SetSeedKeyPresent(true);
            xcore.SetCertPresent(true);
            DateTime end = DateTime.Now.AddSeconds(10);
            while ((kess.GetTimeout() < 2 || loader.GetTimeout() < 2 || xcore.GetXCorePresent() == 0) && DateTime.Now < end)
                Thread.Sleep(100);
            kess.RequestStop();
            loader.RequestStop();
            xcore.RequestStop();
            Assert.True(kess.GetTimeout() >= 2);
            Assert.True(loader.GetTimeout() >= 2);
            // 1: no xCore key answers.
            Assert.Equal(1, xcore.GetXCorePresent());
        }

        // C12
        [Fact]
        public void LoadABLSetsTheVehicleClassesOfTheDeviceLicence()
        {
            foreach (string plugged in new[] { "kess", "ktag" })
            {
                RecordingStatusMonitor monitor = new RecordingStatusMonitor();
                DeviceManager manager = DeviceTestSupport.Found(plugged, monitor);
                try
                {
                    IDevice device = manager.MainDevice;
                    device.CheckAndUpdateABL(device.SubscriptionService);
                    device.DeviceClass.SetDBFamTableDataPath(manager.ApplicationStartupDirectory);
                    Assert.True(device.LoadABL());
                    KESSV2Device kess = device as KESSV2Device;
                    KTagDevice ktag = device as KTagDevice;
                    bool[] flags = kess != null
                        ? new[] { kess.IsCarPresent, kess.IsBikePresent, kess.IsTruckPresent, kess.IsTractorPresent, kess.IsBoatPresent }
                        : new[] { ktag.IsCarPresent, ktag.IsBikePresent, ktag.IsTruckPresent, ktag.IsTractorPresent, ktag.IsBoatPresent };
                    Assert.Equal(new[] { true, false, false, false, false }, flags);
                    Assert.DoesNotContain(monitor.Messages, m => m.StartsWith("error:") || m.StartsWith("warning:"));
                }
                finally
                {
                    manager.Terminate();
                }
            }
        }

        [Fact]
        public void LoadABLRefusesALockedDeviceAndWarnsWhenItsUsesRunLow()
        {
            try
            {
                foreach (string plugged in new[] { "kess", "ktag" })
                {
                    RecordingStatusMonitor monitor = new RecordingStatusMonitor();
                    DeviceManager manager = DeviceTestSupport.Found(plugged, monitor);
                    try
                    {
                        Environment.SetEnvironmentVariable("KSUITE_STUB_COUNTER", "5");
                        Assert.True(manager.MainDevice.LoadABL());
                        Environment.SetEnvironmentVariable("KSUITE_STUB_COUNTER", "0");
                        Assert.False(manager.MainDevice.LoadABL());
                        Assert.Equal(new[] { "warning:IDS_EXPIRATION_DATE", "error:IDS_DEVICE_LOCKED" },
                            monitor.Messages.Where(m => m.StartsWith("error:") || m.StartsWith("warning:")));
                    }
                    finally
                    {
                        manager.Terminate();
                    }
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("KSUITE_STUB_COUNTER", null);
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
                    Assert.False(kess.GetDeviceSignature(ws));
                    Assert.False(kess.GetDeviceOTP(ws));
                    Assert.Null(kess.GetDeviceFirmwareVersion(ws));
                    // The server refuses (-1); logging that refusal needs the signature that the
                    // refused login never gave, so the KESS code throws there.
                    Assert.Throws<NullReferenceException>(() => kess.SeedAndKey(ws));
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
                File.WriteAllBytes(backup, new byte[16]);

                // The stand-in's ECU holds the plugin numbered 0.
                Assert.True(ktag.SetPlugin(3, 0));
                ktag.LoadMicroLib();
                Assert.True(ktag.IdentifyECU(3, 0, ref idFile, ref micro));
                Assert.True(ktag.ReadECU(3, 0, ref micro, ref flash));
                Assert.True(ktag.WriteECU(3, 0, ref micro, ref flash));
                Assert.True(ktag.PatchECU(3, 0, backup, ref micro));
                ktag.DisconnectECU();
                // The family function does not start acquiring (status 85), so no password.
                Assert.Equal(2, ktag.GetLoaderPassword(IntPtr.Zero, 1, null));
                Assert.Equal(4, identified);
                Assert.Equal(new[] { "IDS_ECU_IDENTIFY", "IDS_READ_INFO", "IDS_ECU_IDENTIFY", "IDS_ECU_IDENTIFY", "IDS_ECU_IDENTIFY" }, ecuMessages);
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
                Assert.False(ktag.IdentifyECU(3, 5, ref idFile, ref micro));
                Assert.Equal(new[] { "IDS_ECU_IDENTIFY ", "IDS_PLUGIN_FOUND  (P0)", "IDS_PLUGIN_EXPECTED  (P5)" }, ecuMessages);
            }
            finally
            {
                manager.Terminate();
            }
        }

        // C15
        [Fact]
        public void FamilyTablesAnswerTheDeviceClassesLookups()
        {
            RecordingStatusMonitor monitor = new RecordingStatusMonitor();
            DeviceTestSupport.Plug("none");
            DeviceManager manager = DeviceTestSupport.NewManager(monitor);
            manager.GetDeviceClass<KESSV2DeviceClass>().SetDBFamTableDataPath(manager.ApplicationStartupDirectory);
            manager.GetDeviceClass<KTagDeviceClass>().SetDBFamTableDataPath(manager.ApplicationStartupDirectory);
            KESSV2DeviceClass.SetDLLPath_DS(manager.ApplicationStartupDirectory);

            // The stand-in's tables are loaded and empty.
            Assert.Equal(0, KESSV2DeviceClass.LoadTables(false, "100"));
            KESSV2DeviceClass.SetFamABL(new bool[1024]);
            Assert.Equal(0, KESSV2DeviceClass.ModeOfKessFam(1));
            Assert.Equal(0, KESSV2DeviceClass.GeniusFamFromKessFam(1, 1));
            KESSDefs.s_KF famTable = new KESSDefs.s_KF();
            KESSDefs.s_KB blockTable = new KESSDefs.s_KB();
            Assert.Equal(0, KESSV2DeviceClass.SearchFamTable(1, ref famTable));
            Assert.Equal(0, KESSV2DeviceClass.SearchBlockTable(1, ref blockTable));
            Assert.Equal(100, blockTable.BlockTable.Length);
            byte[] result;
            Assert.Equal(0, KESSV2DeviceClass.Export(famTable, blockTable, 0, new byte[4], 4, out result));
            Assert.Empty(result);
            Assert.Equal(0, KESSV2DeviceClass.Import(famTable, blockTable, 0, new byte[4], 4, new byte[4], 4, out result));
            Assert.Empty(result);
            Assert.Equal(0, KESSV2DeviceClass.CheckNeedOri(1, new byte[4], 4));
            KessFamTable kessTable = new KessFamTable();
            Assert.Equal(0, kessTable.KESSGetCount(1));
            Assert.False(kessTable.KESSIsProtocolEnabled(1, 1));
            s_K_TABLEDATA kessData = new s_K_TABLEDATA();
            kessTable.KESSGetData(1, 0, ref kessData);

            Assert.Equal(0, KTagDeviceClass.LoadTable(1, 0, "100"));
            LoaderDefs.s_LF loaderFam = new LoaderDefs.s_LF();
            Assert.Equal(0, KTagDeviceClass.SearchFamTable(2, 1, ref loaderFam));
            int[] plugins = null;
            Assert.Equal(0, KTagDeviceClass.GetPluginByHardware(2, 1, 1, ref plugins));
            Assert.Null(plugins);
            s_L_TABLEDATA loaderData = new s_L_TABLEDATA();
            KTagDeviceClass.GetDataByPlugin(2, 1, ref loaderData);
            Assert.Equal("", KTagDeviceClass.GetDescriptionOfProtocol(2, 1));
            int microSize = -1, flashSize = -1, eepromSize = -1;
            KTagDeviceClass.GetSizeOfChips(ref loaderFam, ref microSize, ref flashSize, ref eepromSize);
            string microDesc = null, flashDesc = null, eepromDesc = null;
            KTagDeviceClass.GetDescriptionOfChips(ref loaderFam, ref microDesc, ref flashDesc, ref eepromDesc);
            Assert.Equal(new[] { "", "", "" }, new[] { microDesc, flashDesc, eepromDesc });
            byte[] mod = new byte[8];
            Assert.Equal(0, KTagDeviceClass.CalcolaChecksum(mod, mod, mod.Length, true, loaderFam, false));
            Assert.Equal(0, KTagDeviceClass.CalcolaRSA(mod, mod.Length, true, ref loaderFam));
            Assert.Equal(0, KTagDeviceClass.CheckNeedOri(1, mod, mod.Length));
            Assert.Equal(0, KTagDeviceClass.PatchEDC17Volvo(mod, mod.Length));
            LoaderFamTable loaderTable = new LoaderFamTable();
            Assert.Equal(0, loaderTable.LOADERGetCount(2));
            Assert.Equal(0, loaderTable.LOADERGetPlugInList(2, out plugins));
            Assert.False(loaderTable.LOADERToolsPresent());
        }

        // C16
        [Fact]
        public void RawCommandsReachTheTools()
        {
            DeviceTestSupport.Plug("both");
            string folder = TestFolders.NewTemp();

            KESSCommunication.KESSCommunication kess = new KESSCommunication.KESSCommunication();
            Assert.Equal(0, kess.KESSConnect());
            float volt = 0;
            Assert.Equal(0, kess.KESSGetVoltage(ref volt));
            KESSCommunication.KESSCommunication.stAlienStatus status = new KESSCommunication.KESSCommunication.stAlienStatus();
            Assert.Equal(0, kess.KESSGetStatus(ref status));
            ushort type = 0, code = 0;
            string text1 = null, text2 = null;
            Assert.Equal(0, kess.KESSGetElement(0, 0, ref type, ref code, ref text1, ref text2));
            Assert.Equal("", text1.TrimEnd('\0'));
            Assert.Equal(0, kess.KESSSetCommand(KESSCommunication.KESSCommunication.BTN_OK, 0, 0));
            Assert.Equal(0, kess.KESSStartProtocol(1));
            // Files on the device card: the record and system files are handed over and removed
            // here; the stand-in's card is empty, so nothing comes back.
            File.WriteAllText(Path.Combine(folder, "A.REC"), "record");
            File.WriteAllText(Path.Combine(folder, "FLASH_ID.CFG"), "config");
            File.WriteAllText(Path.Combine(folder, "FL0148.csv"), "csv");
            kess.KESSUpdateRecFiles(folder);
            kess.KESSUpdateSystemFiles(folder);
            kess.KESSUpdateCsvFiles(folder);
            Assert.Empty(Directory.GetFiles(folder));
            kess.KESSDownloadRecFiles(folder);
            Assert.Empty(Directory.GetFiles(folder));
            // Logs and reports.
            MemoryStream log = new MemoryStream();
            Assert.False(kess.KESSReadLog(0, ref log));
            Assert.False(kess.KESSReadInfoLog(0, ref log));
            kess.KESSDownloadLogFiles(ref log);
            Assert.Equal(0, log.Length);
            Assert.Equal(0, kess.KESSGetLastLogNum());
            Assert.True(kess.KESSIsFlashLogSaved());
            Assert.True(kess.KESSSaveFlashLog());
            List<string> report = new List<string>();
            kess.KESSDownloadReport(ref report);
            Assert.Empty(report);
            Assert.Equal("F0301.FMW", kess.KessNameToAlienName("FL0301.prt"));
            // Scrambled files and exchanged files.
            MemoryStream data = new MemoryStream(new byte[] { 1, 2, 3 });
            kess.KESSDescramble(ref data, 7);
            Assert.Equal(new byte[] { 1, 2, 3 }, data.ToArray());
            kess.KESSScramble(new byte[] { 1, 2, 3 }, 7);
            byte[] exported;
            uint size = 5;
            kess.KESSExportFile(out exported, ref size);
            Assert.Null(exported);
            Assert.Equal(0u, size);
            kess.KESSImportFile(new MemoryStream(new byte[] { 1 }));
            kess.KESSImportFileEx(new byte[] { 1 }, "FILE.BIN");
            Assert.Equal("", kess.KESSGetFileID(1));
            MemoryStream abl = new MemoryStream();
            Assert.Equal(1, kess.KESSDownloadAbl(ref abl));
            ushort ticket = 0;
            Assert.Equal(0, kess.KESSGetTicketABL(ref ticket));
            // Genius containers.
            kess.GeniusInitialize();
            Assert.True(kess.GeniusAddItem(0, "item"));
            Assert.True(kess.GeniusSetData(new byte[] { 1 }, 1));
            Assert.True(kess.GeniusCheckData());
            Assert.Equal(0u, kess.GeniusGetNumberOfItems());
            Assert.Equal("", kess.GeniusGetItem(0));
            Assert.Equal(0, kess.GeniusLoadFile(new byte[] { 1 }, 1));
            Assert.True(kess.GeniusSaveFile(new byte[kess.GeniusGetFileSize()]));
            Assert.Equal(0, kess.KESSDisconnect());

            KTAGCommunication.KTAGCommunication ktag = new KTAGCommunication.KTAGCommunication();
            Assert.Equal(0, ktag.LoaderConnect());
            Assert.Equal(0, ktag.LoaderInfo());
            Assert.Equal(0x2345Au, ktag.DeviceInfo.LoaderSerialNumber);
            File.WriteAllText(Path.Combine(folder, "DEVICE.TOS"), "firmware");
            File.WriteAllText(Path.Combine(folder, "L0301.PRT"), "protocol");
            Assert.Equal(0, ktag.LOADERUpdateTOS(folder));
            Assert.True(ktag.LOADERUpdateProtocol(folder, new RecordingStatusMonitor()));
            Assert.Empty(Directory.GetFiles(folder));
            ktag.LOADERDownloadReport(ref report);
            Assert.Empty(report);
            byte[] section;
            uint sectionSize = 0;
            Assert.Equal(0, ktag.LOADERDLExportSection(1, out section, ref sectionSize));
            Assert.Null(section);
            Assert.Equal(0, ktag.LoaderDisconnect());

            // No xCore key is plugged in: every key command fails and leaves its outputs alone.
            XCORECommunication.XCORECommunication xcore = new XCORECommunication.XCORECommunication();
            string keySerial = "none";
            Assert.Equal(-1, xcore.XCore_OpenSession());
            Assert.Equal(-1, xcore.XCore_GetKeySerialNumber(ref keySerial));
            Assert.Equal("none", keySerial);
            XCORECommunication.XCORECommunication.XCORE_ABL_DATA keyAbl = new XCORECommunication.XCORECommunication.XCORE_ABL_DATA { CodCli = new char[6] };
            Assert.Equal(-1, xcore.XCore_GetInfoABL(ref keyAbl));
            Assert.Equal(-1, xcore.XCore_ExportReport(ref report));
            Assert.Empty(report);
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
                USBNotificationBackgroundMessagePumpPlugin plugin = new USBNotificationBackgroundMessagePumpPlugin(manager, null);
                pump.AddPlugin(plugin);
                Message message = Message.Create(IntPtr.Zero, NativeConstants.WM_DEVICECHANGE, (IntPtr)NativeConstants.DBT_DEVICEARRIVAL, IntPtr.Zero);
                plugin.OnMessage(ref message);
            }
            Assert.Equal(1, completed);
        }
    }
}
