using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using KSuiteService;
using MD5COMPUTE;
using Xunit;

namespace KSuite.Tests
{
    /// <summary>
    /// Tests MD5Comp on its own, with no server involved.
    /// </summary>
    public class MD5CompTests
    {
        // MD5 of the ASCII text "abc", a published test vector.
        private const string AbcMD5 = "900150983CD24FB0D6963F7D28E17F72";

        [Fact]
        public void CompareSaysFalseOnAMatchAndTrueOtherwise()
        {
            byte[] abc = System.Text.Encoding.ASCII.GetBytes("abc");
            MD5Comp md5 = new MD5Comp();
            // Compare reports a difference: false when the data hashes to the given value, true
            // when it does not.
            Assert.False(md5.Compare(abc, AbcMD5));
            // The hex text is compared case-sensitively, so the lowercase form of the matching
            // hash counts as a difference.
            Assert.True(md5.Compare(abc, AbcMD5.ToLower()));
            // The byte-array overload takes a raw 16-byte digest instead of hex text.
            Assert.True(md5.Compare(abc, new byte[16]));
        }

        [Fact]
        public void StreamAreasAreHashed()
        {
            byte[] hash = null;
            // Areas are hashed in order and joined. From "xxabcyy", Start 2 Size 2 gives "ab" and
            // Start 4 Size 1 gives "c", so the result is the MD5 of "abc". The null hash is filled
            // in through ref.
            new MD5Comp().Calculate(new MemoryStream(System.Text.Encoding.ASCII.GetBytes("xxabcyy")), new[] { new MD5Area { Start = 2, Size = 2 }, new MD5Area { Start = 4, Size = 1 } }, ref hash);
            // BitConverter gives uppercase pairs joined by dashes, so dropping the dashes yields
            // the constant's format.
            Assert.Equal(AbcMD5, BitConverter.ToString(hash).Replace("-", ""));
        }
    }

    public class ConnectivityProbeTests
    {
        /// <summary>
        /// The first half needs the default service URLs to answer. The second half relies on
        /// nothing listening on port 1 of loopback.
        /// </summary>
        [Fact]
        public void ProbeSaysTrueWhileTheServerRunsAndFalseWhereNothingListens()
        {
            using (KSuiteKtagServices ktag = new KSuiteKtagServices())
            using (KSuiteKessServices kess = new KSuiteKessServices())
            using (KSuiteLauncherServices launcher = new KSuiteLauncherServices())
            {
                Assert.True(ktag.IsInternetAvailable());
                Assert.True(kess.IsInternetAvailable());
                Assert.True(launcher.InternetAvailable());
            }
            // The overrides are opened before the services and disposed after them. The services
            // are built while the redirected URLs are in place, and later tests get the defaults
            // back.
            using (ServiceSettings.Override("KSuiteService_KTAGServices_ktag", "http://127.0.0.1:1/ksuite/ktag.asmx"))
            using (ServiceSettings.Override("KSuiteService_KV2Services_kessv2", "http://127.0.0.1:1/ksuite/kessv2.asmx"))
            using (ServiceSettings.Override("KSuiteService_UpdatesServices_updates", "http://127.0.0.1:1/ksuite/updates.asmx"))
            using (KSuiteKtagServices ktag = new KSuiteKtagServices())
            using (KSuiteKessServices kess = new KSuiteKessServices())
            using (KSuiteLauncherServices launcher = new KSuiteLauncherServices())
            {
                Assert.False(ktag.IsInternetAvailable());
                Assert.False(kess.IsInternetAvailable());
                Assert.False(launcher.InternetAvailable());
            }
        }

        [Fact]
        public void AServerThatIsNotThereGivesEachCallsErrorCode()
        {
            using (ServiceSettings.Override("KSuiteService_KTAGServices_ktag", "http://127.0.0.1:1/ksuite/ktag.asmx"))
            using (ServiceSettings.Override("KSuiteService_KV2Services_kessv2", "http://127.0.0.1:1/ksuite/kessv2.asmx"))
            using (ServiceSettings.Override("KSuiteService_UpdatesServices_updates", "http://127.0.0.1:1/ksuite/updates.asmx"))
            using (ServiceSettings.Override("KSuiteService_ProtServices_prot", "http://127.0.0.1:1/ksuite/prot.asmx"))
            {
                using (KSuiteLauncherServices launcher = new KSuiteLauncherServices("K1", "KSUITE"))
                {
                    string version = "";
                    // The update-info calls give -10000 here, not a member of their own error
                    // enum.
                    Assert.Equal(-10000, launcher.KSuiteUpdInfo(ref version));
                    byte[] buffer = new byte[4];
                    // DownloadKsuiteFile reports the same failure as its enum's LAUN_ERR_WBS.
                    Assert.Equal((int)KSuiteLauncherServices.LAUNCHERWBSERR.LAUN_ERR_WBS, launcher.DownloadKsuiteFile("F", "a.bin", 4, ref buffer));
                }
                using (KSuiteKessServices kess = new KSuiteKessServices("K1", "KSUITE"))
                using (KSuiteKtagServices ktag = new KSuiteKtagServices("K1", "KSUITE"))
                {
                    string version = "";
                    Assert.Equal(-10000, kess.SecureUpdInfo(ref version));
                    Assert.Equal(-10000, ktag.KSuiteUpdInfo(ref version));
                    long seed = 0;
                    Assert.Equal((int)KSuiteKessServices.KV2WBSERR.KV2_ERR_WBS, kess.GetDeviceSeed(ref seed));
                    Assert.Equal((int)KSuiteKtagServices.LOADERWBSERR.L_ERR_WBS, ktag.CheckProduct());
                    // With the server unreachable, the registration check returns false rather
                    // than throwing.
                    Assert.False(new KSuiteCommon.UserRegistrationController().CheckUserRegistration(kess, "K1", null, null));
                }
                using (KSuiteProtServices prot = new KSuiteProtServices("K1"))
                {
                    Assert.Equal((int)KSuiteProtServices.PROTWBSERR.P_ERR_WBS, prot.SendSetupLog("100", "setup done"));
                    byte[] s1 = null;
                    // SendPCKD1 is the one call here that throws: a plain Exception wrapping the
                    // WebException, where the other calls return an error code.
                    Assert.IsType<WebException>(Assert.Throws<Exception>(() => prot.SendPCKD1(new byte[32], 1, ref s1)).InnerException);
                }
                // Offline, the analytics calls open nothing and don't complain.
                using (AnalyticsServices analytics = new AnalyticsServices())
                {
                    analytics.StartSession("Linux", 1920, 1080, 1366, 768, "1.00.0.0");
                    // Dump stays 0, meaning no session was opened.
                    Assert.Equal(0, analytics.Dump);
                    analytics.EndSession();
                }
            }
        }
    }
}
