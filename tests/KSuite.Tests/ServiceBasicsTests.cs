using System;
using System.IO;
using System.Security.Cryptography;
using KSuiteService;
using MD5COMPUTE;
using Xunit;

namespace KSuite.Tests
{
    public class MD5CompTests
    {
        // MD5 of the ASCII text "abc", a published test vector.
        private const string AbcMD5 = "900150983CD24FB0D6963F7D28E17F72";

        [Fact]
        public void CompareSaysFalseOnAMatchAndTrueOtherwise()
        {
            byte[] abc = System.Text.Encoding.ASCII.GetBytes("abc");
            MD5Comp md5 = new MD5Comp();
            Assert.False(md5.Compare(abc, AbcMD5));
            Assert.True(md5.Compare(abc, AbcMD5.ToLower()));
            Assert.True(md5.Compare(abc, new byte[16]));
        }

        [Fact]
        public void FileAndAreasAreHashed()
        {
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, System.Text.Encoding.ASCII.GetBytes("xxabcyy"));
            byte[] hash = null;
            new MD5Comp().Calculate(new MemoryStream(File.ReadAllBytes(path)), new[] { new MD5Area { Start = 2, Size = 2 }, new MD5Area { Start = 4, Size = 1 } }, ref hash);
            Assert.Equal(AbcMD5, BitConverter.ToString(hash).Replace("-", ""));
            File.Delete(path);
        }
    }

    public class ConnectivityProbeTests
    {
        [Fact]
        public void ProbeSaysTrueWhileTheServerRunsAndFalseWhereNothingListens()
        {
            using (KSuiteKtagServices ktag = new KSuiteKtagServices())
                Assert.True(ktag.IsInternetAvailable());
            using (ServiceSettings.Override("KSuiteService_KTAGServices_ktag", "http://127.0.0.1:1/ksuite/ktag.asmx"))
            using (KSuiteKtagServices ktag = new KSuiteKtagServices())
                Assert.False(ktag.IsInternetAvailable());
        }
    }
}
