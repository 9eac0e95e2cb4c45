using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using KSuiteCommon;
using KSuiteCommon.Devices;
using KSuiteService;
using Xunit;

namespace KSuite.Tests
{
    internal static class ServiceTestSetup
    {
        public static string UniqueSerial()
        {
            // This is "K" plus the first ten hex digits of a new GUID, uppercased: eleven
            // characters in all. A fresh serial per test keeps what the server holds for a serial,
            // such as a registration, from carrying over between tests or runs.
            return "K" + Guid.NewGuid().ToString("N").Substring(0, 10).ToUpperInvariant();
        }

        /// <summary>
        /// A package folder of the web-services stand-in with the given files (name, content).
        /// </summary>
        public static string NewPackage(string i_package, params object[] i_nameAndContent)
        {
            string dir = Path.Combine(TestFolders.WebServicesFiles, i_package);
            // A folder left by an earlier run is removed first, so only the given files are
            // listed.
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            // Arguments alternate a name (string) and its content (byte[]). An odd count throws at
            // i + 1.
            for (int i = 0; i < i_nameAndContent.Length; i += 2)
                File.WriteAllBytes(Path.Combine(dir, (string)i_nameAndContent[i]), (byte[])i_nameAndContent[i + 1]);
            return dir;
        }
    }

    /// <summary>
    /// A web server that is not the stand-in: it answers every SOAP call with the inner XML that
    /// the test gives for the operation and the call's number, so a test can serve what the
    /// stand-in never does (a damaged chunk, a hand-written update list). A null answer fails the
    /// call with HTTP 503, a network failure on the way.
    /// </summary>
    internal sealed class FakeUpdatesServer : IDisposable
    {
        private readonly HttpListener m_listener = new HttpListener();
        private readonly Func<string, int, string> m_answer;
        public int Calls;
        public readonly string Url;

        public FakeUpdatesServer(Func<string, int, string> i_answer)
        {
            // Port 0 lets the system pick a free port. It is read back and released so
            // HttpListener can bind it.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            Url = "http://127.0.0.1:" + port + "/ksuite/updates.asmx";
            m_answer = i_answer;
            // HttpListener needs a prefix ending in "/". The whole host is claimed, so every path
            // reaches Serve.
            m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            m_listener.Start();
            // The thread is a background thread, so a GetContext still blocked at exit does not
            // keep the test process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext ctx;
                // GetContext throws once Dispose closes the listener, and that ends the loop.
                try { ctx = m_listener.GetContext(); }
                catch (Exception) { return; }
                // The operation is the first child of the envelope's last child, the Body. Last is
                // used because any Header comes before the Body.
                XElement op = XDocument.Load(ctx.Request.InputStream).Root.Elements().Last().Elements().First();
                string name = op.Name.LocalName;
                // Calls counts from 1 and is read by the test thread, hence Interlocked.
                string answer = m_answer(name, Interlocked.Increment(ref Calls));
                if (answer == null)
                {
                    // No body is sent, so the client sees the call fail at the HTTP level.
                    ctx.Response.StatusCode = 503;
                    ctx.Response.Close();
                    continue;
                }
                // The answer goes in unescaped, so it must be well-formed XML. The wrapper's name
                // and namespace must match what the client expects for the operation's response.
                string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><"
                    + name + "Response xmlns=\"http://obnovel.to/\">" + answer + "</" + name + "Response></soap:Body></soap:Envelope>";
                byte[] body = Encoding.UTF8.GetBytes(xml);
                ctx.Response.ContentType = "text/xml; charset=utf-8";
                // The length is set before the body is written.
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
        }

        public void Dispose()
        {
            m_listener.Close();
        }
    }

    public class SuiteUpdateTests
    {
        /// <summary>
        /// Uppercase hex without dashes, the same form as the hash constants the tests compare.
        /// </summary>
        private static string Md5Hex(byte[] i_data)
        {
            return BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(i_data)).Replace("-", "");
        }

        [Fact]
        public void SuiteFilesAreListedAndDownloadedChunkByChunkIntoTheGivenFolder()
        {
            // The 2,500,000 bytes split into 1 MiB chunks: 1048576 + 1048576 + 402848. Seed 1
            // keeps the content the same on every run.
            byte[] exe = new byte[2500000];
            new Random(1).NextBytes(exe);
            byte[] check = Encoding.ASCII.GetBytes("123456789");
            string package = ServiceTestSetup.NewPackage("SvcSuiteUpdate", "KSuite.exe", exe, "check.txt", check);
            string dest = TestFolders.NewTemp();
            using (KSuiteLauncherServices launcher = new KSuiteLauncherServices(ServiceTestSetup.UniqueSerial(), "SvcSuiteUpdate"))
            {
                string version = "";
                Assert.Equal(0, launcher.KSuiteUpdInfo(ref version));
                List<s_UPDFILEINFO> list = launcher.GetDownloadList();
                Assert.Equal(new[] { "KSuite.exe", "check.txt" }, list.Select(f => f.PathFileName));

                for (int i = 0; i < list.Count; i++)
                {
                    s_UPDFILEINFO file = list[i];
                    // The entry is written back through list[i], so the change sticks even if
                    // s_UPDFILEINFO is a value type.
                    file.PackageID = "SvcSuiteUpdate";
                    // An empty folder puts the first file straight under Temp. The second file
                    // lands under Temp\Data.
                    file.Folder = i == 0 ? "" : "Data";
                    list[i] = file;
                }
                List<int> packets = new List<int>();
                launcher.PacketDownload += (s, e) => packets.Add(e.PacketSize);
                List<string> completed = new List<string>();
                FileListDownloader downloader = new FileListDownloader();
                downloader.FileDownloadCompleted += (s, e) => completed.Add(e.FileInfo.PathFileName);
                downloader.DownloadFiles(list, launcher, dest, "Temp");

                Assert.Equal(new[] { "KSuite.exe", "check.txt" }, completed);
                // PacketDownload fires once per chunk. The 1 MiB cap splits the executable into
                // three chunks, and the 9-byte check file comes in one.
                Assert.Equal(new[] { 1048576, 1048576, 402848, 9 }, packets);
                Assert.Equal(exe, File.ReadAllBytes(Path.Combine(dest, "Temp", "KSuite.exe")));
                Assert.Equal(check, File.ReadAllBytes(Path.Combine(dest, "Temp", "Data", "check.txt")));

                launcher.SetPackageID("SvcNoSuchPackage");
                // An unknown package gives LAUN_ERR_OPEN_UPD rather than an empty list.
                Assert.Equal((int)KSuiteLauncherServices.LAUNCHERWBSERR.LAUN_ERR_OPEN_UPD, launcher.KSuiteUpdInfo(ref version));
            }
            Directory.Delete(package, true);

            // KTAG's suite list: ktag.asmx answers with the KSuiteKTag package.
            string ktagPackage = Path.Combine(TestFolders.WebServicesFiles, "KSuiteKTag");
            // The KSuiteKTag folder may already hold other files. Cleanup removes only this file,
            // and removes the folder only when it is left empty.
            Directory.CreateDirectory(ktagPackage);
            File.WriteAllBytes(Path.Combine(ktagPackage, "SvcKTagSuite.txt"), check);
            try
            {
                using (KSuiteKtagServices ktag = new KSuiteKtagServices(ServiceTestSetup.UniqueSerial()))
                {
                    string version = "";
                    Assert.Equal(0, ktag.KSuiteUpdInfo(ref version));
                    s_UPDFILEINFO entry = ktag.GetDownloadList().Single(f => f.PathFileName == "SvcKTagSuite.txt");
                    // The list's MD5 is uppercase hex with no separators.
                    Assert.Equal("25F9E794323B453885F5181F1B624D0B", entry.MD5);
                }
            }
            finally
            {
                File.Delete(Path.Combine(ktagPackage, "SvcKTagSuite.txt"));
                if (!Directory.EnumerateFileSystemEntries(ktagPackage).Any())
                    Directory.Delete(ktagPackage);
            }
        }

        [Fact]
        public void AChunkWhoseMD5DoesNotMatchIsFetchedAgainAndTheFourthMismatchFailsTheFile()
        {
            byte[] data = Encoding.ASCII.GetBytes("0123456789");
            // Both hashes are uppercase hex, and "bad" only has to differ from "good".
            string good = Md5Hex(data);
            string bad = Md5Hex(Encoding.ASCII.GetBytes("something else"));
            string dest = TestFolders.NewTemp();
            FileListDownloader downloader = new FileListDownloader();
            s_UPDFILEINFO file = new s_UPDFILEINFO { Type = "F", PathFileName = "a.bin", Size = data.Length, PackageID = "SvcFake", Folder = "" };

            // Three damaged answers, then a good one: the file arrives.
            using (FakeUpdatesServer server = new FakeUpdatesServer((op, n) =>
                "<getfileResult>" + Convert.ToBase64String(data) + "</getfileResult><md5>" + (n <= 3 ? bad : good) + "</md5>"))
            using (ServiceSettings.Override("KSuiteService_UpdatesServices_updates", server.Url))
            using (KSuiteLauncherServices launcher = new KSuiteLauncherServices())
            {
                // The first three answers carry the wrong MD5, so the chunk is fetched four times
                // before it is accepted.
                downloader.DownloadSingleFile(file, launcher, dest, "ok");
                Assert.Equal(4, server.Calls);
                Assert.Equal(data, File.ReadAllBytes(Path.Combine(dest, "ok", "a.bin")));
            }

            // Four damaged answers: the download gives up and writes nothing.
            using (FakeUpdatesServer server = new FakeUpdatesServer((op, n) =>
                "<getfileResult>" + Convert.ToBase64String(data) + "</getfileResult><md5>" + bad + "</md5>"))
            using (ServiceSettings.Override("KSuiteService_UpdatesServices_updates", server.Url))
            using (KSuiteLauncherServices launcher = new KSuiteLauncherServices())
            {
                byte[] buffer = new byte[data.Length];
                // Four mismatches in a row end the download with LAUN_ERR_WBS, and no fifth call
                // is made.
                Assert.Equal((int)KSuiteLauncherServices.LAUNCHERWBSERR.LAUN_ERR_WBS, launcher.DownloadKsuiteFile("F", "a.bin", data.Length, ref buffer));
                Assert.Equal(4, server.Calls);
                // A failed file leaves no folder behind, so nothing partial is written.
                downloader.DownloadSingleFile(file, launcher, dest, "failed");
                Assert.False(Directory.Exists(Path.Combine(dest, "failed")));
            }
        }

        [Fact]
        public void TheListParserSkipsCommentsBlankAndShortLinesSplitsLanguagesAndNeedsAFileLine()
        {
            string list = null;
            // The lambda reads list when each call arrives, so changing list between launchers
            // changes the answer. The length answer is list.Length, and with ASCII that equals the
            // byte count.
            using (FakeUpdatesServer server = new FakeUpdatesServer((op, n) => op == "getinfofilelength"
                ? "<getinfofilelengthResult>" + list.Length + "</getinfofilelengthResult>"
                : "<getupdinfoResult>" + Convert.ToBase64String(Encoding.ASCII.GetBytes(list)) + "</getupdinfoResult>"))
            using (ServiceSettings.Override("KSuiteService_UpdatesServices_updates", server.Url))
            {
                // Expected parse: the '#' comment, the blank line and "noise" (too few fields) are
                // skipped. The trailing space after the version is trimmed, and "it\" before the
                // file name becomes Lang. " 10" is read as 10, and the CRC "0000001f" is hex for
                // 31.
                list = "# suite list\r\n\r\nPROD;SP_KSUITE;2.01.00 \r\nnoise\r\nF;it\\manual.pdf;0123456789ABCDEF0123456789ABCDEF; 10;0000001f\r\n";
                using (KSuiteLauncherServices launcher = new KSuiteLauncherServices("SN", "SP_KSUITE"))
                {
                    string version = "";
                    Assert.Equal(0, launcher.KSuiteUpdInfo(ref version));
                    Assert.Equal("2.01.00", version);
                    s_UPDFILEINFO file = launcher.GetDownloadList().Single();
                    Assert.Equal("F", file.Type);
                    Assert.Equal("it", file.Lang);
                    Assert.Equal("manual.pdf", file.PathFileName);
                    Assert.Equal("0123456789ABCDEF0123456789ABCDEF", file.MD5);
                    Assert.Equal(10, file.Size);
                    Assert.Equal(31u, file.CRC32);
                }

                // A list with a product line but no file line gives LAUN_ERR_UPD_EMPTY and version
                // "-".
                list = "PROD;KSUITE;2.01.00\r\n";
                using (KSuiteLauncherServices launcher = new KSuiteLauncherServices("SN", "KSUITE"))
                {
                    string version = "";
                    Assert.Equal((int)KSuiteLauncherServices.LAUNCHERWBSERR.LAUN_ERR_UPD_EMPTY, launcher.KSuiteUpdInfo(ref version));
                    Assert.Equal("-", version);
                }
            }
        }

        [Fact]
        public void ASuiteListThatBreaksOffAfterItsLengthIsAServiceError()
        {
            // Each service gets the length, then its next call gets 503. All three map that to
            // their own WBS error.
            using (FakeUpdatesServer server = DeviceServiceTests.ListLengthThenDrop())
            using (ServiceSettings.Override("KSuiteService_UpdatesServices_updates", server.Url))
            using (ServiceSettings.Override("KSuiteService_KV2Services_kessv2", server.Url))
            using (ServiceSettings.Override("KSuiteService_KTAGServices_ktag", server.Url))
            using (KSuiteLauncherServices launcher = new KSuiteLauncherServices("K1", "SvcFake"))
            using (KSuiteKessServices kess = new KSuiteKessServices("K1"))
            using (KSuiteKtagServices ktag = new KSuiteKtagServices("K1"))
            {
                string version = "";
                Assert.Equal((int)KSuiteLauncherServices.LAUNCHERWBSERR.LAUN_ERR_WBS, launcher.KSuiteUpdInfo(ref version));
                Assert.Equal((int)KSuiteKessServices.KV2WBSERR.KV2_ERR_WBS, kess.KSuiteUpdInfo(ref version));
                Assert.Equal((int)KSuiteKtagServices.LOADERWBSERR.L_ERR_WBS, ktag.KSuiteUpdInfo(ref version));
            }
        }
    }

    public class DeviceServiceTests
    {
        /// <summary>
        /// A server that gives an update list's length and then drops the connection.
        /// </summary>
        internal static FakeUpdatesServer ListLengthThenDrop()
        {
            // Only operations whose name ends in "length" get an answer, the value 10. Every other
            // call gets 503.
            return new FakeUpdatesServer((op, n) => op.EndsWith("length") ? "<" + op + "Result>10</" + op + "Result>" : null);
        }

        [Fact]
        public void ADevicePackageListThatBreaksOffAfterItsLengthIsAServiceError()
        {
            using (FakeUpdatesServer server = ListLengthThenDrop())
            using (ServiceSettings.Override("KSuiteService_KV2Services_kessv2", server.Url))
            using (ServiceSettings.Override("KSuiteService_KTAGServices_ktag", server.Url))
            using (KSuiteKessServices kess = new KSuiteKessServices("K1", "SvcFake"))
            using (KSuiteKtagServices ktag = new KSuiteKtagServices("K1", "SvcFake"))
            {
                string version = "";
                Assert.Equal((int)KSuiteKessServices.KV2WBSERR.KV2_ERR_WBS, kess.SecureUpdInfo(ref version));
                Assert.Equal((int)KSuiteKtagServices.LOADERWBSERR.L_ERR_WBS, ktag.SecureUpdInfo(ref version));
            }
        }

        [Fact]
        public void DevicePackagesAreRefusedWithoutADeviceLogin()
        {
            // The content does not matter, because every download of the package is refused.
            byte[] dll = Encoding.ASCII.GetBytes("not a real dll");
            string package = ServiceTestSetup.NewPackage("SvcDevicePackage", "KessCommand.dll", dll);
            string dest = TestFolders.NewTemp();
            string serial = ServiceTestSetup.UniqueSerial();
            List<s_UPDFILEINFO> files = new List<s_UPDFILEINFO>
            {
                new s_UPDFILEINFO { Type = "F", PathFileName = "KessCommand.dll", Size = dll.Length, PackageID = "SvcDevicePackage", Folder = "" }
            };
            using (KSuiteKessServices kess = new KSuiteKessServices(serial, "SvcDevicePackage"))
            using (KSuiteKtagServices ktag = new KSuiteKtagServices(serial, "SvcDevicePackage"))
            {
                string version = "";
                // Without a device login the OTP is -1 and the package is locked, so its download
                // list stays empty.
                Assert.Equal(-1, kess.GetDeviceOTP());
                Assert.Equal((int)KSuiteKessServices.KV2WBSERR.KV2_ERR_UPD_LOCKED, kess.SecureUpdInfo(ref version));
                Assert.Empty(kess.GetDownloadList());
                Assert.False(kess.IsGOSDownloadEnabled(serial));
                Assert.Equal(-1, ktag.GetDeviceOTP());
                Assert.Equal((int)KSuiteKtagServices.LOADERWBSERR.L_ERR_UPD_LOCKED, ktag.SecureUpdInfo(ref version));
                Assert.Empty(ktag.GetDownloadList());
                Assert.False(ktag.IsTOSDownloadEnabled(serial));

                byte[] buffer = new byte[dll.Length];
                Assert.Equal((int)KSuiteKessServices.KV2WBSERR.KV2_ERR_WBS, kess.SecureDownloadFile("F", "KessCommand.dll", dll.Length, ref buffer, 0));
                // Both secure downloads write nothing, not even the Temp folder.
                new FileListDownloader().SecureDownloadFiles(files, kess, dest, "Temp");
                new FileListDownloader().SecureDownloadFiles(files, ktag, dest, "Temp");
                Assert.False(Directory.Exists(Path.Combine(dest, "Temp")));
            }
            Directory.Delete(package, true);
        }

        [Fact]
        public void DeviceLoginGivesASeedAndRefusesTheSignatureAndTheOTP()
        {
            foreach (ISecurityService service in new ISecurityService[] { new KSuiteKessServices(ServiceTestSetup.UniqueSerial(), "KSUITE"), new KSuiteKtagServices(ServiceTestSetup.UniqueSerial(), "KSUITE") })
            {
                long seed = 0;
                // The seed call succeeds with a positive seed. The signature sent after it is
                // refused, so neither a stored signature nor an OTP follows.
                Assert.Equal(0, service.GetDeviceSeed(ref seed));
                Assert.True(seed > 0);
                Assert.Equal(-1, service.SendDeviceSignature(new byte[128]));
                Assert.False(service.HasSignature());
                Assert.Null(service.GetSignature());
                Assert.Equal(-1, service.GetDeviceOTP());
                ((IDisposable)service).Dispose();
            }
        }

        [Fact]
        public void LicenceFileAndSubscriptionsAreRefusedOrUnpaid()
        {
            string serial = ServiceTestSetup.UniqueSerial();
            using (KSuiteKessServices kess = new KSuiteKessServices(serial, "KSUITE"))
            using (KSuiteKtagServices ktag = new KSuiteKtagServices(serial, "KSUITE"))
            {
                foreach (ISubscriptionInfoService service in new ISubscriptionInfoService[] { kess, ktag })
                {
                    MemoryStream abl = new MemoryStream();
                    // The refused licence call leaves the given stream empty.
                    Assert.Equal(-1, service.GetABL(ref abl));
                    Assert.Equal(0, abl.Length);
                    // Subscription info throws rather than returning an error code.
                    Assert.Throws<InvalidOperationException>(() => service.GetDevicesSubscriptionInfoByCustomerID("", serial));
                }
                byte[] xcoreAbl = new byte[16];
                // The refused XCore call leaves the buffer as it was passed in.
                Assert.Equal(-1, kess.GetXCoreABL("X" + serial, ref xcoreAbl, new byte[128]));
                Assert.Equal(new byte[16], xcoreAbl);

                string date = null;
                // Both subscription-date calls succeed with an empty date, while HasAbb answers
                // KV2_ERR_ABB_SCAD.
                Assert.Equal(0, kess.GetKessAbb(new byte[128], ref date));
                Assert.Equal("", date);
                date = null;
                Assert.Equal(0, ktag.GetLoaderAbb(ref date));
                Assert.Equal("", date);
                Assert.Equal((int)KSuiteKessServices.KV2WBSERR.KV2_ERR_ABB_SCAD, kess.HasAbb());

                MemoryStream ori = new MemoryStream();
                // The VAG and VR downloads fail as service errors and leave their output empty.
                Assert.Equal((int)KSuiteKessServices.KV2WBSERR.KV2_ERR_WBS, kess.DownloadVagFile("1", "PRT", ref ori));
                Assert.Equal(0, ori.Length);
                byte[] vrFile = null;
                string vrName = null;
                int family = 0;
                Assert.Equal((int)KSuiteKessServices.KV2WBSERR.KV2_ERR_WBS, kess.DownloadVRFile(new byte[4], ref vrFile, ref vrName, ref family));
            }
        }

        [Fact]
        public void SeedAndKeyIsRefused()
        {
            foreach (ISecurityService service in new ISecurityService[] { new KSuiteKessServices(ServiceTestSetup.UniqueSerial(), "KSUITE"), new KSuiteKtagServices(ServiceTestSetup.UniqueSerial(), "KSUITE") })
            {
                byte[] key = null;
                Assert.Equal(-1, service.SeedAndKey(new byte[] { 1, 2, 3, 4 }, ref key));
                ((IDisposable)service).Dispose();
            }
        }
    }

    public class ReportServiceTests
    {
        [Fact]
        public void DeviceReportsAreAccepted()
        {
            string serial = ServiceTestSetup.UniqueSerial();
            // The same log stream is sent by both services.
            MemoryStream log = new MemoryStream(Encoding.ASCII.GetBytes("log line"));
            using (KSuiteKessServices kess = new KSuiteKessServices(serial, "KSUITE"))
            {
                Assert.Equal(0, kess.SendKessCID(new byte[16]));
                Assert.Equal(0, kess.SendKessFTDI("FT123456"));
                Assert.Equal(0, kess.UpdateKessDatabankVer("1.00"));
                Assert.Equal(0, kess.UpdateXCoreDatabankVer("X" + serial, "1.00", new byte[128]));
                Assert.Equal(0, kess.SendKessDatabankInfo("100", "setup done"));
                Assert.Equal(0, kess.SendLog(ref log));
                Assert.Equal(0, kess.SendBoot(new byte[] { 1, 2, 3 }));
            }
            using (KSuiteKtagServices ktag = new KSuiteKtagServices(serial, "KSUITE"))
            {
                Assert.Equal(0, ktag.SendLoaderCID(new byte[16]));
                Assert.Equal(0, ktag.SendLoaderFTDI("FT123456"));
                Assert.Equal(0, ktag.UpdateLoaderDatabankVer("1.00"));
                Assert.Equal(0, ktag.SendLoaderDatabankInfo("100", "setup done"));
                Assert.Equal(0, ktag.SendLog(ref log));
                Assert.Equal(0, ktag.SendBoot(new byte[] { 1, 2, 3 }));
            }
        }

        [Fact]
        public void ProtocolCertificatesAreRefusedAndSetupLogsAccepted()
        {
            string serial = ServiceTestSetup.UniqueSerial();
            using (KSuiteProtServices prot = new KSuiteProtServices())
            {
                prot.SetSN(serial);
                prot.SetSignature(new byte[64]);
                byte[] s1 = null, s2 = null;
                // Refused certificates come back as -1 here. Against an unreachable server,
                // SendPCKD1 throws instead.
                Assert.Equal(-1, prot.SendPCKD1(new byte[32], 1, ref s1));
                Assert.Equal(-1, prot.SendPCKD2(new byte[32], ref s2));
                Assert.Equal(0, prot.SendSetupLog("100", "setup done"));
            }
            using (KSuiteKV2ProtServices prot = new KSuiteKV2ProtServices())
            {
                prot.SetSN(serial);
                prot.SetSignature(new byte[64]);
                byte[] s1 = null, s2 = null;
                Assert.Equal(-1, prot.SendPCKD1(new byte[32], ref s1));
                Assert.Equal(-1, prot.SendPCKD2(new byte[32], ref s2, new byte[4]));
                Assert.Equal(0, prot.SendSetupLog("100", "setup done"));
            }
        }
    }

    public class UserRegistrationTests
    {
        [Fact]
        public void AUserIsRegisteredOnceAndTheRegisteredUserIsRefusedWithoutASignature()
        {
            // A real 4x4 PNG serves as the logo file that RegisterUser takes.
            string logo = Path.Combine(TestFolders.NewTemp(), "logo.png");
            using (Bitmap bitmap = new Bitmap(4, 4))
                bitmap.Save(logo, ImageFormat.Png);
            foreach (IUserRegistrationCheck service in new IUserRegistrationCheck[] { new KSuiteKessServices(), new KSuiteKtagServices() })
            {
                service.SetProductID(ServiceTestSetup.UniqueSerial());
                // CheckProduct gives 1 for a serial nobody has registered and 0 once one has been
                // registered.
                Assert.Equal(1, service.CheckProduct());
                s_DATA user = new s_DATA { Name = "Test Garage", FirstName = "Ada", LastName = "Test", Email = "ada@example.org", Nation = "IT", Language = "en" };
                Assert.Equal(0, service.RegisterUser(ref user, logo));
                Assert.Equal(0, service.CheckProduct());
                // Reading the registered user back needs a signature, so both readers throw.
                Assert.Throws<InvalidOperationException>(() => service.GetRegisteredUserInfo());
                Assert.Throws<InvalidOperationException>(() => service.GetRegisteredUserLogoImage());
                IEmailCheckWebService email = (IEmailCheckWebService)service;
                Assert.True(email.CheckEmail("ada@example.org"));
                ((IDisposable)service).Dispose();
            }
        }

        [Fact]
        public void RegistrationControllerAsksForTheUserOnceAndRegistersThroughTheDevice()
        {
            RecordingStatusMonitor monitor = new RecordingStatusMonitor();
            DeviceManager manager = DeviceTestSupport.Found("kess", monitor);
            try
            {
                IDevice kess = manager.MainDevice;
                Assert.IsType<KESSV2Device>(kess);
                string serial = ServiceTestSetup.UniqueSerial();
                UserRegistrationController controller = new UserRegistrationController();
                using (KSuiteKessServices service = new KSuiteKessServices())
                {
                    // Registration is needed and nobody gives the user's details.
                    Assert.False(controller.CheckUserRegistration(service, serial, kess, manager, monitor));

                    // Once the handler fills in UserInfo, the check registers the serial through
                    // the device and shows IDS_CONFIRM_REG.
                    List<UserRegistrationNeededEventArgs> asked = new List<UserRegistrationNeededEventArgs>();
                    controller.UserRegistrationNeeded += (sender, e) =>
                    {
                        asked.Add(e);
                        e.UserInfo = new s_DATA { Name = "Test Garage", Email = "ada@example.org" };
                    };
                    Assert.True(controller.CheckUserRegistration(service, serial, kess, manager, monitor));
                    Assert.Equal(serial, asked.Single().DeviceSerialNumber);
                    Assert.Contains("message:IDS_CONFIRM_REG", monitor.Messages);

                    // The serial is now registered, so the handler is not asked again.
                    Assert.True(controller.CheckUserRegistration(service, serial, kess, manager, monitor));
                    Assert.Single(asked);
                }

                // The device's signature is refused, so there is no registered user to read.
                Assert.Null(new ReturnUserDataFromDevice(manager).UserDataFromDevice().Name);
            }
            finally
            {
                // Terminate runs even when an assert fails, so the device manager never outlives
                // the test.
                manager.Terminate();
            }
        }
    }

    public class AnalyticsTests
    {
        [Fact]
        public void AnalyticsSessionStartsRecordsAndEnds()
        {
            using (AnalyticsServices analytics = new AnalyticsServices())
            {
                // Dump is the session number, and 0 means no session is open. Recording with no
                // open session throws.
                Assert.Equal(0, analytics.Dump);
                Assert.Throws<AnalyticsException>(() => analytics.RecordDeviceAction("12345", "Read", null, false));
                analytics.StartSession("Linux", 1920, 1080, 1366, 768, "1.00.0.0");
                long session = analytics.Dump;
                Assert.True(session > 0);
                analytics.RecordDeviceAction("12345", "Read", 7, false);
                analytics.EndSession();
                Assert.Equal(0, analytics.Dump);
                // A new session gets a larger number than the one that ended.
                analytics.StartSession("Linux", 1920, 1080, 1366, 768, "1.00.0.0");
                Assert.True(analytics.Dump > session);

                using (AnalyticsServices next = new AnalyticsServices())
                {
                    // Ending a session that was never started throws.
                    Assert.Throws<AnalyticsException>(() => next.EndSession());
                    next.StartSession("Linux", 1920, 1080, 1366, 768, "1.00.0.0");
                    Assert.True(next.Dump > session);
                    // Initialize adopts an existing session number, replacing the one just
                    // started.
                    next.Initialize(session);
                    Assert.Equal(session, next.Dump);
                }
            }
        }

        [Fact]
        public void AnalyticsBrokerRecordsTheDevicesOfItsManagerAndHandsItsSessionOn()
        {
            RecordingStatusMonitor monitor = new RecordingStatusMonitor();
            // The device is plugged before the manager is created, and the search after
            // StartRecording finds it.
            DeviceTestSupport.Plug("kess");
            DeviceManager manager = DeviceTestSupport.NewManager(monitor);
            try
            {
                AnalyticsBroker broker = new AnalyticsBroker();
                broker.Initialize(manager);
                broker.StartRecording();
                Assert.True(broker.Dump > 0);
                manager.SearchForConnectedDevices(true);
                Assert.IsType<KESSV2Device>(manager.MainDevice);

                AnalyticsBroker tool = new AnalyticsBroker();
                // A second broker given the first broker's Dump joins the same session instead of
                // opening its own.
                tool.Initialize(manager, broker.Dump);
                Assert.Equal(broker.Dump, tool.Dump);
                tool.StopRecording();
            }
            finally
            {
                manager.Terminate();
            }
        }
    }
}
