/*
 * Wraps one SOAP proxy (Wbs) behind several service interfaces and turns its calls into integer
 * results: 0 for success, a KV2WBSERR value, or the code the service itself returned. A session
 * holds state across calls. The serial and package category come from the constructors, Init or
 * the setters. m_Signature is stored once SendKessSign succeeds, and GetKessOTP writes a token
 * into m_OTP that most list, version and download calls send along. Update info is fetched as text
 * and parsed line by line into FilesList. CheckUpd then marks entries against local files, and
 * files are downloaded in segments with a hash check per segment and a bounded retry count.
 * User-data and subscription queries need the stored signature and throw on nonzero service codes
 * instead of returning them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using KSuiteService.Data;
using KSuiteService.KV2Services;
using MD5COMPUTE;

namespace KSuiteService
{
    /// <summary>
    /// An instance carries one device session: setters and successful calls overwrite m_SN,
    /// m_PrdCat, m_Signature, m_OTP and FilesList, and each later call reads whatever they hold at
    /// that moment.
    /// </summary>
    public class KSuiteKessServices : IDisposable, ISecureDownload, IUserRegistrationCheck, IEmailCheckWebService, ISubscriptionInfoService, IProductHandler, ISecurityService, IInternetAvailableCheck
    {

        #region Constants
        /// <summary>
        /// 240,000 ms is four minutes. It is set on the proxy by the constructor and on the probe
        /// request in CreateWebRequest, while SetTimeout can later replace only the proxy's value.
        /// </summary>
        private const int SRV_TIMEOUT_ms = 240000;
        /// <summary>
        /// It could not be less than 64 Kb, since this was its original value in kess v2, and a shorter one could
        /// cause some problems on the webdevices.
        /// </summary>
        private const int DWL_SEGMENT_SIZE = 65536;
        #endregion

        #region Auxiliar Classes
        /// <summary>
        /// WBS error codes
        /// </summary>
        public enum KV2WBSERR
        {
            /// <summary>
            /// Methods return these negatives mixed with codes passed straight through from the
            /// service; most caught WebExceptions become KV2_ERR_WBS (-200), and DownloadVagFile
            /// compares against KV2_ERR_ABB_SCAD and KV2_ERR_FILE_VAG_NOT_EXIST.
            /// </summary>
            [System.ComponentModel.Description("KV2_ERR_OPEN_UPD")]
            KV2_ERR_OPEN_UPD = -102,
            [System.ComponentModel.Description("KV2_ERR_UPD_LOCKED")]
            KV2_ERR_UPD_LOCKED = -105,
            [System.ComponentModel.Description("KV2_ERR_UPD_EMPTY")]
            KV2_ERR_UPD_EMPTY = -112,
            [System.ComponentModel.Description("KV2_ERR_WBS")]
            KV2_ERR_WBS = -200,
            [System.ComponentModel.Description("KV2_ERR_ABB_SCAD")]
            KV2_ERR_ABB_SCAD = -2,
            [System.ComponentModel.Description("KV2_ERR_FILE_VAG_NOT_EXIST")]
            KV2_ERR_FILE_VAG_NOT_EXIST = -22
        };
        #endregion



        #region Members

        /// <summary>
        /// Every service call in the class goes through this one proxy, and only the Dispose(true)
        /// path disposes it.
        /// </summary>
        private KSuiteService.KV2Services.kessv2 Wbs = new KSuiteService.KV2Services.kessv2();

        /// <summary>
        /// Sent with almost every call. It stays empty until a serial-taking constructor, Init or
        /// SetProductID runs, and the user-data and subscription methods throw while it is empty.
        /// </summary>
        private string m_SN = string.Empty;
        private string m_PrdCat = string.Empty;
        private string m_Version = string.Empty;
        private string m_PrgPath = string.Empty;
        /// <summary>
        /// Set by a PROD line of parsed update info and kept across later parses; while it starts
        /// with SP_, file lines are split into a language part and a file name.
        /// </summary>
        private string m_Prod = string.Empty;
        /// <summary>
        /// Filled only through the ref argument in GetKessOTP; calls made before that send an empty
        /// string.
        /// </summary>
        private string m_OTP = string.Empty;
        /// <summary>
        /// Null until SendKessSign gets a 0 result. The stored array is a copy, so later changes to
        /// the caller's array do not reach it. HasSignature and the user-data methods test it for
        /// null.
        /// </summary>
        private byte[] m_Signature;
        private IntPtr m_MessageHandle = IntPtr.Zero;
        /// <summary>
        /// Set only by DownloadVagFile, after each accepted segment, to the bytes copied so far; it
        /// is not reset when a new download starts.
        /// </summary>
        public int DownloadedSize { get; set; }
        #endregion

        #region Download Members
        /// <summary>
        /// Shared by both update-info parsers, CheckUpd and GetDownloadList; being a public field,
        /// it can also be edited or replaced from outside.
        /// </summary>
        public List<s_UPDFILEINFO> FilesList = new List<s_UPDFILEINFO>();
        #endregion


        #region Constructor + IDisposable stuff
        /// <summary>
        /// Only the proxy timeout is set here; serial and category stay empty until Init or the
        /// setters run.
        /// </summary>
        public KSuiteKessServices()
        {
            Wbs.Timeout = SRV_TIMEOUT_ms;
        }

        /// <summary>
        /// createWebRequest: Performs the .net tricks to allow big data transfers on one single request without exception being thrown.
        /// Copy pasted in every KSuiteService to reduce as much as possible the diferences between the three projects for the recovery of past work
        /// </summary>
        /// <returns>A web request ready to perform a big data transfer, copied from the base </returns>
        private HttpWebRequest CreateWebRequest()
        {
            // Only scheme, host and port of the proxy's Url are kept, so its path and query are
            // dropped; for an https Url with no explicit port, Uri reports 443.
            Uri uri = new Uri(this.Wbs.Url);
            string uriWithoutPath = uri.Scheme + Uri.SchemeDelimiter + uri.Host + ":" + uri.Port;
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(new Uri(uriWithoutPath));
            webRequest.Timeout = SRV_TIMEOUT_ms;
            // The default network credentials are attached, and the next setting lets
            // authenticated connections be shared between requests; IsInternetAvailable is the
            // only caller.
            webRequest.Credentials = CredentialCache.DefaultNetworkCredentials;
            webRequest.UnsafeAuthenticatedConnectionSharing = true;
            return webRequest;
        }

        /// <summary>
        /// Same as the parameterless constructor followed by Init.
        /// </summary>
        public KSuiteKessServices(string id_sn, string cat_prd)
            : this()
        {
            Init(id_sn, cat_prd);
        }

        /// <summary>
        /// Leaves the package category empty, so calls that send m_PrdCat need SetPackageID or Init
        /// later.
        /// </summary>
        public KSuiteKessServices(string id_sn)
            : this()
        {
            m_SN = id_sn;
        }

        public void Init(string id_sn, string cat_prd)
        {
            m_SN = id_sn;
            m_PrdCat = cat_prd;
        }

        public void SetProductID(string id_sn)
        {
            m_SN = id_sn;
        }

        public void SetPackageID(string cat_prd)
        {
            m_PrdCat = cat_prd;
        }

        /// <summary>
        /// Replaces only the proxy timeout; as a UInt16 the argument can hold at most 65,535 ms,
        /// far below the four-minute default.
        /// </summary>
        public void SetTimeout(UInt16 Timeout)
        {
            Wbs.Timeout = Timeout;
        }

        public void SetMessageHandle(IntPtr Handle)
        {
            m_MessageHandle = Handle;
        }

        /// <summary>
        /// The finalizer takes the non-disposing path and leaves the SOAP proxy to its own
        /// finalizer.
        /// </summary>
        ~KSuiteKessServices()
        {
            Dispose(false);
            GC.SuppressFinalize(this);
        }

        public void Dispose()
        {
            // Suppressing finalization after the disposing pass keeps the finalizer from running
            // Dispose(false) later.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool disposed;
        private void Dispose(bool disposing)
        {
            // The flag turns repeated Dispose calls into no-ops.
            if (!disposed)
            {
                if (disposing)
                {
                    Wbs.Dispose();
                }
                disposed = true;
            }
        }

        /// <summary>
        /// Allow to retrieve the last signature sent by SendKessSign
        /// </summary>
        /// <returns></returns>
        public byte[] GetSignature() { return m_Signature; }
        #endregion

        #region Devices stuff
        /// <summary>
        /// Seed is written through ref only when the call succeeds; on a WebException it keeps its
        /// previous value and KV2_ERR_WBS is returned. Other exception types propagate.
        /// </summary>
        private int GetKessSeed(ref long Seed)
        {
            try
            {
                Seed = Wbs.getseed();
            }
            catch (WebException e)
            {
                string exbla = e.Message;
                return (int)KV2WBSERR.KV2_ERR_WBS;
            }
            return 0;
        }
        /// <summary>
        /// The service's code is returned unchanged, and only a 0 result stores the signature, so a
        /// rejected signature leaves any earlier accepted one in place.
        /// </summary>
        private int SendKessSign(byte[] Sign)
        {
            int ret;

            try
            {
                ret = Wbs.auth(m_SN, m_PrdCat, Sign);
            }
            catch (WebException e)
            {
                string exbla = e.Message;
                return (int)KV2WBSERR.KV2_ERR_WBS;
            }

            if (ret == 0)
            {
                m_Signature = new byte[Sign.Length];
                Array.Copy(Sign, 0, m_Signature, 0, Sign.Length);
            }
            return ret;
        }

        /// <summary>
        /// Unlike its neighbours this catches every exception type, not only WebException. It
        /// stores nothing, and sends the session's m_SN along with the second serial.
        /// </summary>
        private int SendXCoreSign(string snXCore, string prdCat, byte[] sign)
        {
            int ret = 0;

            try
            {
                ret = Wbs.authxcore(m_SN, snXCore, prdCat, sign);
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return (int)KV2WBSERR.KV2_ERR_WBS;
            }

            return ret;

        }

        /// <summary>
        /// Returns the service's registration code as is, or KV2_ERR_WBS on a transport failure.
        /// </summary>
        public int CheckKessPrd()
        {
            int ret = 0;
            try
            {
                ret = Wbs.usr_registered(m_SN);
            }
            catch (WebException)
            {
                return (int)KV2WBSERR.KV2_ERR_WBS;
            }
            return ret;
        }

        /// <summary>
        /// Sends m_Signature, so without an accepted SendKessSign it sends null. The logo bytes are
        /// null when RegisterUser found no file.
        /// </summary>
        public int RegKessUser(ref s_DATA UserData, byte[] i_logoImage)
        {
            int ret;
            try
            {
                ret = Wbs.register_user(m_SN, m_Signature, UserData.Name, UserData.Email, UserData.Phone, UserData.CellPhone,
                    "", UserData.Address1, "", UserData.CAP, UserData.City, UserData.Provincia, UserData.Nation, UserData.Language,
                    0, UserData.FirstName, UserData.LastName, UserData.Email2, UserData.Website, UserData.CodiceFiscale, UserData.VATIN, i_logoImage);
            }
            catch (WebException)
            {
                return (int)KV2WBSERR.KV2_ERR_WBS;
            }
            return ret;
        }

        /// <summary>
        /// Uses the signature passed in rather than m_Signature. It returns 0 whatever the service
        /// writes into Date; only a WebException yields an error code.
        /// </summary>
        public int GetKessAbb(byte[] Sign, ref string Date)
        {
            try
            {
                Date = Wbs.get_abb(m_SN, Sign);
            }
            catch (WebException e)
            {
                string exbla = e.Message;
                return (int)KV2WBSERR.KV2_ERR_WBS;
            }

            return 0;
        }
        
        public int HasAbb()
        {
            return HasKessAbb();
        }

        /// <summary>
        /// Sends m_OTP, so it depends on a prior GetKessOTP, and returns the service's integer
        /// unchanged.
        /// </summary>
        public int HasKessAbb()
        {
            int ret = 0;
            try
            {
                ret = Wbs.has_kess_abb(m_SN, m_OTP);
            }
            catch (WebException e)
            {
                string exbla = e.Message;
                return (int)KV2WBSERR.KV2_ERR_WBS;
            }
            return ret;
        }

        /// <summary>
        /// This and the following send methods pass the service code through and map only
        /// WebException to KV2_ERR_WBS.
        /// </summary>
        public int SendKessCID(byte[] CID)
        {
            int ret;
            try
            {
                ret = Wbs.sendata1(m_SN, CID);
            }
            catch (WebException e)
            {
                string exbla = e.Message;
                return (int)KV2WBSERR.KV2_ERR_WBS;
            }
            return ret;
        }

        public int SendKessFTDI(string FTDI)
        {
            int ret;
            try
            {
                ret = Wbs.sendata2(m_SN, FTDI);
            }
            catch (WebException e)
            {
                string exbla = e.Message;
                return (int)KV2WBSERR.KV2_ERR_WBS;
            }
            return ret;
        }

        public int UpdateKessDatabankVer(string VerInfo)
        {
            int ret;
            try
            {
                ret = Wbs.sendverinfo(m_SN, VerInfo, m_OTP);
            }
            catch (WebException)
            {
                return (int)KV2WBSERR.KV2_ERR_WBS;
            }
            return ret;
        }

        /// <summary>
        /// Uses the serial and signature given by the caller, not the session's own.
        /// </summary>
        public int UpdateXCoreDatabankVer(string SNXcore, string VerInfo, byte[] Sign)
        {
            int ret;
            try
            {
                ret = Wbs.sendverinfoxcore(SNXcore, VerInfo, Sign);
            }
            catch (WebException e)
            {
                string exbla = e.Message;
                return (int)KV2WBSERR.KV2_ERR_WBS;
            }
            return ret;
        }

        public int SendKessDatabankInfo(string LogCode, string LogText)
        {
            int ret;
            try
            {
                ret = Wbs.sendsetuplog(m_SN, LogCode, LogText);
            }
            catch (WebException)
            {
                return (int)KV2WBSERR.KV2_ERR_WBS;
            }
            return ret;
        }

        /// <summary>
        /// Fetches the update-info length, then the content, and parses each line into FilesList.
        /// Callers clear FilesList beforehand.
        /// </summary>
        private int load_kess_updfile()
        {
            long kess_updinfofilelen = 0;
            int ret = 0;


            try
            {
                // A transport failure becomes -10000 here. That value, like a zero or negative
                // length from the service, is returned directly as the result code.
                kess_updinfofilelen = Wbs.getinfofilelength(m_SN, m_PrdCat, m_OTP);
            }
            catch (WebException)
            {
                kess_updinfofilelen = -10000;
            }

            if (kess_updinfofilelen <= 0)
                return (int)kess_updinfofilelen;


            byte[] kess_updinfo = new byte[kess_updinfofilelen];
            try
            {
                kess_updinfo = Wbs.getupdinfo(m_SN, m_PrdCat, m_OTP);
            }
            catch (WebException)
            {
                return (int)KV2WBSERR.KV2_ERR_WBS;
            }
            // A one-byte reply is a status, not content: 5 maps to KV2_ERR_UPD_LOCKED, 2 to
            // KV2_ERR_OPEN_UPD and 1 to KV2_ERR_WBS. Any other single byte leaves ret at 0 and
            // returns with FilesList untouched.
            if (kess_updinfo.Length == 1)
            {
                switch (kess_updinfo[0])
                {
                    case 5:
                        ret = (int)KV2WBSERR.KV2_ERR_UPD_LOCKED;
                        break;
                    case 2:
                        ret = (int)KV2WBSERR.KV2_ERR_OPEN_UPD;
                        break;
                    case 1:
                        ret = (int)KV2WBSERR.KV2_ERR_WBS;
                        break;
                }

                return ret;
            }

            // ASCII decoding turns any byte above 127 into '?', so paths in the list are read with
            // that substitution.
            var kess_updinfostream = new MemoryStream(kess_updinfo, 0, kess_updinfo.Length);
            var sr = new StreamReader(kess_updinfostream, Encoding.ASCII);

            // Each line is parsed on its own. Entries are appended to FilesList, so calling this
            // again without clearing the list accumulates duplicates (its callers clear it
            // first).
            while (!sr.EndOfStream)
                parse_data(sr.ReadLine());

            //close all files
            sr.Close();
            kess_updinfostream.Close();

            // Success needs at least one file line. A list of only comments and a PROD line
            // reports KV2_ERR_UPD_EMPTY, though m_Prod and m_Version were still updated.
            if (FilesList.Count > 0)
                return 0;
            else
                return (int)KV2WBSERR.KV2_ERR_UPD_EMPTY;
        }

        /// <summary>
        /// Each line is split on ';'. A PROD line sets product and version; any other first field
        /// is taken as a file entry of that type and appended to FilesList.
        /// </summary>
        private void parse_data(string LineToParse)
        {
            if (string.IsNullOrEmpty(LineToParse))
                return;

            // Lines starting with '#' are comments. Lines with fewer fields than their kind needs
            // (three for PROD, five for a file) are ignored.
            if (LineToParse.StartsWith("#"))
                return;


            var fields = LineToParse.Split(';');
            // The minimum depends on the first field: "PROD;p;v" is enough for a product line,
            // while "X;a;m;10" has only four fields and is dropped.
            if (fields.Length < (fields[0].Equals("PROD") ? 3 : 5)) return;
            if (fields[0].Equals("PROD"))
            {
                m_Prod = fields[1];
                m_Version = fields[2];
            }
            else
            {
                var value = new s_UPDFILEINFO();

                value.Type = fields[0];
                // m_Prod comes from an earlier PROD line, so line order matters. With an SP_
                // product, "xx\file.bin" gives Lang "xx" and PathFileName "file.bin"; otherwise
                // the whole field is the path.
                if (m_Prod.StartsWith("SP_"))
                {
                    value.Lang = fields[1].Split('\\')[0];
                    value.PathFileName = fields[1].Split('\\')[1];
                }
                else
                {
                    value.PathFileName = fields[1];
                }
                value.MD5 = fields[2];
                // Size is decimal and CRC32 hexadecimal after trimming, so " 1234" gives 1,234
                // bytes and "1A2B3C4D" gives 0x1A2B3C4D. A field that does not parse throws
                // FormatException out of the whole load.
                value.Size = Convert.ToInt32(fields[3].Trim(), 10);
                // Entries start unmarked; only CheckUpd sets Update.
                value.Update = false;
                value.CRC32 = Convert.ToUInt32(fields[4].Trim(), 16);

                FilesList.Add(value); // add the details to the file list.
            }
        }

        /// <summary>
        /// Clears the list so each call yields a fresh one; Version gets "-" whenever the load
        /// result is nonzero. It sends whatever m_OTP holds, because GetKessOTP is not called here.
        /// </summary>
        public int GetKessVersion(ref string Version)
        {
            FilesList.Clear();
            int ret = load_kess_updfile();
            Version = (ret == 0) ? m_Version.Trim() : "-";

            return ret;
        }

        /// <summary>
        /// Sends the signature kept by SendKessSign; the service writes the token straight into
        /// m_OTP through ref.
        /// </summary>
        private int GetKessOTP()
        {
            int ret;

            try
            {
                ret = Wbs.gpt(m_SN, m_PrdCat, m_Signature, ref m_OTP);
            }
            catch (WebException e)
            {
                string exbla = e.Message;
                return (int)KV2WBSERR.KV2_ERR_WBS;
            }

            return ret;
        }

        public string GetOTP() { return m_OTP; }

        /// <summary>
        /// The serial comes from the argument, but category and m_OTP come from the session. Zero
        /// and negative results both give false, any positive one gives true, and exceptions are
        /// not caught.
        /// </summary>
        public bool IsGOSDownloadEnabled(string i_serialNumber)
        {
            long ret = Wbs.isgosdownloadenabled(i_serialNumber, m_PrdCat, m_OTP);

            if (ret < 0)
                return false;
            else
                return (ret == 0 ? false : true);
        }

        /// <summary>
        /// Fills the caller's dlFile in segments of up to 512 KB, verifying each segment against
        /// the hash the service returns for it.
        /// </summary>
        public int DownloadKessFile(string Section, string PathFileName, int Size, ref byte[] dlFile, int idFile)
        {
            byte[] file;
            int err = 0;
            int dwLen = 0;
            int dwSize = 0x80000; //512kb
            string md5 = string.Empty;

            MD5Comp md5Comp = new MD5Comp();

            // Segments are cut so the last one fits exactly: with Size 1,200,000 the requests are
            // 524,288, 524,288 and 151,424 bytes at offsets 0, 524,288 and 1,048,576.
            while (dwLen < Size)
            {
                if (dwLen + dwSize > Size)
                    dwSize = Size - dwLen;
                file = new byte[dwSize];
                try
                {
                    file = Wbs.getfile(Section, PathFileName, dwSize, dwLen, ref md5, Size, m_SN, m_PrdCat, m_OTP);
                    // A one-byte reply is treated as a service error and ends the download.
                    if (file.Length == 1)
                        return (int)KV2WBSERR.KV2_ERR_WBS;

                    // getfile fills md5 through ref for this segment. A false result from Compare
                    // lets the segment through; any other result counts as a retry, so the fourth
                    // consecutive rejection aborts. err is reset after each accepted segment.
                    if (!md5Comp.Compare(file, md5))
                    {
                        // dlFile must already hold at least Size bytes, since it is filled here
                        // but never allocated.
                        Array.Copy(file, 0, dlFile, dwLen, file.Length);
                        err = 0;
                        dwLen += dwSize;
                    }
                    else
                        if (++err > 3)
                            return (int)KV2WBSERR.KV2_ERR_WBS;
                }
                catch (WebException)
                {
                    return (int)KV2WBSERR.KV2_ERR_WBS;
                }
            }

            return 0;
        }
        #endregion

        #region Vag zone (abb only)
        /// <summary>
        /// Refreshes m_OTP first, and any failure there becomes KV2_ERR_WBS. Otherwise the
        /// service's value is returned as is, which may be a negative code that DownloadVagFile
        /// sorts out.
        /// </summary>
        private int GetVagFileLength(string ID, string Protocol)
        {
            int ret = 0;

            ret = GetKessOTP();
            if (ret != 0)
            {
                return (int)KV2WBSERR.KV2_ERR_WBS;
            }

            int dwLen;
            try
            {
                dwLen = (int)Wbs.getvagfilelenabb(ID, Protocol, m_SN, m_PrdCat, m_OTP);
            }
            catch (WebException e)
            {
                string exbla = e.Message;
                return (int)KV2WBSERR.KV2_ERR_WBS;
            }

            return dwLen;
        }
        /// <summary>
        /// Same segment-and-hash loop as DownloadKessFile, but with 64 KB segments, a length
        /// fetched from the service, and an internal buffer that is copied into OriFile only when
        /// the whole file has arrived.
        /// </summary>
        public int DownloadVagFile(string ID, string Protocol, ref MemoryStream OriFile)
        {
            byte[] file, pFile;
            int err = 0;
            int posFile = 0;
            int dwSize = DWL_SEGMENT_SIZE;
            int dwLen = 0;
            string md5 = string.Empty;

            MD5Comp md5Comp = new MD5Comp();

            dwLen = GetVagFileLength(ID, Protocol);
            // KV2_ERR_ABB_SCAD and KV2_ERR_FILE_VAG_NOT_EXIST pass through unchanged; any other
            // zero or negative value collapses into KV2_ERR_WBS.
            if (dwLen == (int)KV2WBSERR.KV2_ERR_ABB_SCAD)
                return (int)KV2WBSERR.KV2_ERR_ABB_SCAD;
            if (dwLen == (int)KV2WBSERR.KV2_ERR_FILE_VAG_NOT_EXIST)
                return (int)KV2WBSERR.KV2_ERR_FILE_VAG_NOT_EXIST;
            if (dwLen <= 0)
                return (int)KV2WBSERR.KV2_ERR_WBS;

            pFile = new byte[dwLen];

            // For 150,000 bytes the segments are 65,536, 65,536 and 18,928, leaving posFile at
            // 131,072 before the last one.
            while (posFile < dwLen)
            {
                if (posFile + dwSize > dwLen)
                    dwSize = dwLen - posFile;
                file = new byte[dwSize];
                try
                {
                    file = Wbs.getvagfileabb(ID, Protocol, m_SN, m_PrdCat, dwSize, posFile, ref md5, dwLen, m_OTP);
                    if (file.Length == 1)
                        return (int)KV2WBSERR.KV2_ERR_WBS;

                    // The same rule as in DownloadKessFile applies: false from Compare accepts the
                    // segment, and a fourth consecutive rejection returns KV2_ERR_WBS.
                    if (!md5Comp.Compare(file, md5))
                    {
                        Array.Copy(file, 0, pFile, posFile, file.Length);
                        err = 0;
                        posFile += dwSize;                        
                        DownloadedSize = posFile;
                    }
                    else
                        if (++err > 3)
                            return (int)KV2WBSERR.KV2_ERR_WBS;
                }
                catch (WebException e)
                {
                    string exbla = e.Message;
                    return (int)KV2WBSERR.KV2_ERR_WBS;
                }
            }

            // Because of the buffering, OriFile receives nothing when the download fails. Writing
            // starts at the stream's current position, and the stream is then rewound to 0.
            OriFile.Write(pFile, 0, pFile.Length);
            OriFile.Position = 0;
            return 0;
        }

        /// <summary>
        /// Refreshes m_OTP, then returns the service's code as is. VRfile, VRName and Family are
        /// filled by the service through ref, and exceptions from that call are not caught.
        /// </summary>
        public int DownloadVRFile(byte[] IDfile, ref byte[] VRfile, ref string VRName, ref int Family)
        {
            int ret = 0;

            ret = GetKessOTP();
            if (ret != 0)
            {
                return (int)KV2WBSERR.KV2_ERR_WBS;
            }

            ret = Wbs.getVRfileabb(m_SN, m_PrdCat, m_OTP, IDfile, ref VRfile, ref VRName, ref Family);
            return ret;
        }
        #endregion
        /// <summary>
        ///  Marks the files of the list that need to be updated
        /// </summary>
        /// <param name="FullDestPath"></param>
        /// <returns>The total size of the files to update</returns>
        public int CheckUpd(string FullDestPath)
        {
            // An entry is marked when its file is missing, or when Compare returns true for the
            // local bytes, the same result the download loops reject. Each marked entry adds its
            // listed Size: two missing files of 1,000 and 2,500 bytes give 3,500.
            byte[] file = null;
            int totalToUpdate = 0;
            var afile = new s_UPDFILEINFO();
            MD5Comp md5Comp = new MD5Comp();

            for (int idx = 0; idx < FilesList.Count; ++idx) // loop for all the items in the list.
            {
                // get the current file in processing.
                afile = FilesList[idx];
                string fullPath = System.IO.Path.Combine(FullDestPath, afile.PathFileName);
                // Path.Combine returns the second path when it is rooted, and ".." segments
                // resolve upward. So with base C:\dest, an entry "..\x" resolves to C:\x and is
                // left unmarked rather than read or counted.
                if (!IsInsideFolder(FullDestPath, fullPath)) // outside the destination folder.
                {
                    afile.Update = false;
                }
                else if (!System.IO.File.Exists(fullPath)) // if it does not exist yet.
                {
                    afile.Update = true;
                    totalToUpdate += afile.Size;
                }
                else
                {
                    // The whole local file is loaded into memory for the comparison.
                    file = System.IO.File.ReadAllBytes(fullPath);
                    if (md5Comp.Compare(file, afile.MD5))
                    {
                        afile.Update = true;
                        totalToUpdate += afile.Size;
                    }
                    else
                        afile.Update = false;
                }

                // The modified entry is written back so the flag lands in the list itself.
                FilesList[idx] = afile; // set back the current item.
            }

            return totalToUpdate;
        }

        /// <summary>
        /// Both paths are made absolute, and the root gets a trailing separator so a sibling such
        /// as C:\dest2 does not pass as inside C:\dest. Case is ignored, and an empty base means
        /// the current directory.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string fullPath)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;
            string target = Path.GetFullPath(fullPath);
            return target.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        public int GetABL(ref MemoryStream Abl) { return GetKessABL(ref Abl); }
        private int GetKessABL(ref MemoryStream Abl)
        {
            int ret = 0;
            byte[] temp;
            byte[] cfgdata;
            int dwLen = 0;
            int dwSize = 4096;
            int dwFile = 0;
            // Replace removes every "K", not only a leading one: "K12345" becomes "12345" and
            // "K1K2" becomes "12".
            string SerNoKess = m_SN.StartsWith("K") ? m_SN.Replace("K", "") : m_SN;

            try
            {
                // checkcfg gives the size of the pending data; zero or less skips the transfer,
                // but remcfg still runs below.
                dwFile = (int)Wbs.checkcfg(SerNoKess, m_Signature);
            }
            catch (WebException e)
            {
                string exbln = e.Message;
                return (int)KV2WBSERR.KV2_ERR_WBS;
            }


            if (dwFile > 0)
            {
                cfgdata = new byte[dwFile];

                // Chunks of 4096 bytes are requested with offsets and sizes sent as strings;
                // 10,000 bytes take 4096, 4096 and 1808.
                while (dwLen < dwFile)
                {
                    if (dwLen + dwSize > dwFile)
                        dwSize = dwFile - dwLen;
                    try
                    {
                        temp = Wbs.getcfg(SerNoKess, dwSize.ToString(), dwLen.ToString(), dwFile.ToString(), m_Signature);
                    }
                    catch (WebException e)
                    {
                        string exbln = e.Message;
                        ret = (int)KV2WBSERR.KV2_ERR_WBS;
                        break;
                    }

                    Array.Copy(temp, 0, cfgdata, dwLen, temp.Length);
                    dwLen += dwSize;
                }

                // Writes at the stream's current position, then rewinds to 0 for the caller.
                Abl.Write(cfgdata, 0, cfgdata.Length);
                Abl.Position = 0;
            }

            try
            {
                // remcfg runs whether or not data was fetched, and its code is what the method
                // returns.
                ret = Wbs.remcfg(SerNoKess, m_Signature);
            }
            catch (WebException e)
            {
                string exbln = e.Message;
                return (int)KV2WBSERR.KV2_ERR_WBS;
            }

            return ret;
        }

        /// <summary>
        /// Same three steps as GetKessABL, with a caller-supplied serial and signature. The data is
        /// copied into the caller's array, which must be at least as long as the size checkcfgxcore
        /// reports.
        /// </summary>
        public int GetXCoreABL(string XCoreSN, ref byte[] Abl, byte[] sign)
        {
            int ret = 0;
            byte[] temp;
            byte[] cfgdata;
            int dwLen = 0;
            int dwSize = 4096;
            int dwFile = 0;

            try
            {
                dwFile = (int)Wbs.checkcfgxcore(XCoreSN, sign);
            }
            catch (WebException e)
            {
                string exbln = e.Message;
                return (int)KV2WBSERR.KV2_ERR_WBS;
            }

            if (dwFile > 0)
            {
                cfgdata = new byte[dwFile];
                while (dwLen < dwFile)
                {
                    if (dwLen + dwSize > dwFile)
                        dwSize = dwFile - dwLen;
                    try
                    {
                        temp = Wbs.getcfgxcore(XCoreSN, dwSize.ToString(), dwLen.ToString(), dwFile.ToString(), sign);
                    }
                    catch (WebException e)
                    {
                        string exbln = e.Message;
                        ret = (int)KV2WBSERR.KV2_ERR_WBS;
                        break;
                    }
                    Array.Copy(temp, 0, cfgdata, dwLen, temp.Length);
                    dwLen += dwSize;
                }
                Array.Copy(cfgdata, 0, Abl, 0, cfgdata.Length);
            }

            try
            {
                ret = Wbs.remcfgxcore(XCoreSN, sign);
            }
            catch (WebException e)
            {
                string exbln = e.Message;
                return (int)KV2WBSERR.KV2_ERR_WBS;
            }

            return ret;
        }

        /// <summary>
        /// ToArray copies the whole buffer regardless of Position, so the full log is sent even
        /// after the stream has been read.
        /// </summary>
        public int SendLog(ref MemoryStream Log)
        {
            try
            {
                return Wbs.slf(m_SN, m_OTP, Log.ToArray());
            }
            catch (WebException)
            {
                return (int)KV2WBSERR.KV2_ERR_WBS;
            }
        }

        public int SendBoot(byte[] Data)
        {
            try
            {
                return Wbs.sendata3(m_SN, Data);
            }
            catch (WebException e)
            {
                string exbla = e.Message;
                return (int)KV2WBSERR.KV2_ERR_WBS;
            }
        }

        #region KSuite zone
        /// <summary>
        /// Parses the KSuite info file into the same FilesList as load_kess_updfile, which it
        /// clears first.
        /// </summary>
        public int KSuiteUpdInfo(ref string Version)
        {
            long kess_updinfofilelen = 0;
            int ret = 0;
            FilesList.Clear();


            try
            {
                // Sends only m_SN, with no category or m_OTP; the length and single-byte status
                // rules match load_kess_updfile.
                kess_updinfofilelen = Wbs.getksuiteinfofilelength(m_SN);
            }
            catch (WebException)
            {
                kess_updinfofilelen = -10000;
            }

            if (kess_updinfofilelen <= 0)
                return (int)kess_updinfofilelen;


            byte[] kess_updinfo = new byte[kess_updinfofilelen];
            try
            {
                kess_updinfo = Wbs.getksuiteupdinfo(m_SN);
            }
            catch (WebException)
            {
                return (int)KV2WBSERR.KV2_ERR_WBS;
            }
            if (kess_updinfo.Length == 1)
            {
                switch (kess_updinfo[0])
                {
                    case 5:
                        ret = (int)KV2WBSERR.KV2_ERR_UPD_LOCKED;
                        break;
                    case 2:
                        ret = (int)KV2WBSERR.KV2_ERR_OPEN_UPD;
                        break;
                    case 1:
                        ret = (int)KV2WBSERR.KV2_ERR_WBS;
                        break;
                }

                return ret;
            }

            var kess_updinfostream = new MemoryStream(kess_updinfo, 0, kess_updinfo.Length);
            var sr = new StreamReader(kess_updinfostream, Encoding.ASCII);

            while (!sr.EndOfStream)
                parse_data(sr.ReadLine());

            //close all files
            sr.Close();
            kess_updinfostream.Close();

            if (FilesList.Count > 0)
            {
                // m_Version holds whatever the last PROD line set, which can come from an earlier
                // parse when this list has none.
                Version = m_Version.Trim(); // return the products version also.
                return 0;
            }
            else
            {
                Version = "-";
                return (int)KV2WBSERR.KV2_ERR_UPD_EMPTY;
            }
        }
        #endregion

        #region Download functionality
        //Get the download file list obtained from load_kess_updfile
        public List<s_UPDFILEINFO> GetDownloadList()
        {
            // Returns the live list, not a copy, so CheckUpd marks and later parses show through
            // it.
            return FilesList;
        }
        #endregion

        #region IInternetAvailableCheck Members

        /// <summary>
        /// Only a 200 answer from the service's root counts. GetResponse throws WebException for
        /// error statuses and unreachable hosts, which yields false.
        /// </summary>
        public bool IsInternetAvailable()
        {
            bool ret;

            try
            {
                HttpWebRequest webRequest = CreateWebRequest();
                HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();
                ret = (webResponse.StatusCode == System.Net.HttpStatusCode.OK);
                webResponse.Close();
            }
            catch (WebException)
            {
                ret = false;
            }

            return ret;
        }

        #endregion

        #region IProductHandler Members

        /// <summary>
        /// Alias used by IProductHandler.
        /// </summary>
        public int CheckProduct()
        {
            return CheckKessPrd();
        }

        #endregion

        #region IUserRegistrationCheck Members

        /// <summary>
        /// Any image Bitmap can read is re-encoded as JPEG bytes; a blank or missing path sends no
        /// logo. An unreadable image file makes Bitmap throw out of this method.
        /// </summary>
        public int RegisterUser(ref s_DATA UserData, string i_imageLogoFilePath)
        {
            byte[] fileData = null;
            if (!string.IsNullOrWhiteSpace(i_imageLogoFilePath) && File.Exists(i_imageLogoFilePath))
            {
                using (Bitmap image = new Bitmap(i_imageLogoFilePath))
                using (var ms = new MemoryStream())
                {
                    image.Save(ms, ImageFormat.Jpeg);
                    fileData = ms.ToArray();
                }
            }

            return RegKessUser(ref UserData, fileData);
        }

        /// <summary>
        /// Two lookups: serial and signature yield a user id, and the id yields the user's data.
        /// Nonzero codes throw through CheckWebMethodReturnCode and null results throw as well, so
        /// the method either returns data or throws.
        /// </summary>
        public s_DATA GetRegisteredUserInfo()
        {
            if (m_SN == "")
                throw new InvalidOperationException("No serial number set.");
            if (m_Signature == null)
                throw new InvalidOperationException("No signature found.");

            string userId;
            int errorCode = Wbs.get_registered_user_id_by_device_sn(m_SN, m_Signature, out userId);
            CheckWebMethodReturnCode(errorCode, "get_registered_user_id_by_device_sn");
            if (userId == null)
                throw new InvalidOperationException(string.Format("No customer matches the '{0}' product.", m_SN));


            KSuiteService.KV2Services.UserData userInfo = null;
            errorCode = Wbs.get_registered_user_data(userId, m_SN, m_Signature, out userInfo);
            CheckWebMethodReturnCode(errorCode, "get_registered_user_data");
            if (userInfo == null)
                throw new InvalidOperationException(string.Format("No user info found for username '{0}'.", userId));

            // Fields are copied one to one under other names, for example CAP from ZIPCode, Nation
            // from Country and Provincia from Province.
            return new s_DATA()
            {
                Address1 = userInfo.Address,
                Address2 = userInfo.SecondaryAddress,
                CAP = userInfo.ZIPCode,
                CellPhone = userInfo.MobilePhoneNumber,
                City = userInfo.City,
                CodiceFiscale = userInfo.CodiceFiscale,
                Email = userInfo.Email,
                Email2 = userInfo.SecondaryEmailAddress,
                Fax = userInfo.Fax,
                FirstName = userInfo.FirstName,
                Language = userInfo.Language,
                LastName = userInfo.LastName,
                Name = userInfo.Name,
                Nation = userInfo.Country,
                Phone = userInfo.PhoneNumber,
                Provincia = userInfo.Province,
                VATIN = userInfo.VATIN,
                Website = userInfo.WebsiteURL
            };
        }

        /// <summary>
        /// Uses the same id lookup as GetRegisteredUserInfo, then writes any logo bytes to a temp
        /// file and returns that path.
        /// </summary>
        public string GetRegisteredUserLogoImage()
        {
            if (m_SN == "")
                throw new InvalidOperationException("No serial number set.");
            if (m_Signature == null)
                throw new InvalidOperationException("No signature found.");

            string userId;
            int errorCode = Wbs.get_registered_user_id_by_device_sn(m_SN, m_Signature, out userId);
            CheckWebMethodReturnCode(errorCode, "get_registered_user_id_by_device_sn");
            if (userId == null)
                throw new InvalidOperationException(string.Format("No customer matches the '{0}' product.", m_SN));

            string tempFilePath = "";
            byte[] imageData = null;
            errorCode = Wbs.get_registered_user_logo_image(userId, m_SN, m_Signature, out imageData);
            CheckWebMethodReturnCode(errorCode, "get_registered_user_logo_image");
            // if no image data is found, then the file path returned will be empty.
            if (imageData != null)
            {
                // The name is the user id followed by UserLogo.jpg. An id that resolves outside
                // the temp folder throws instead of writing, and an existing file of that name is
                // overwritten.
                tempFilePath = Path.Combine(Path.GetTempPath(), string.Format("{0}UserLogo.jpg", userId));
                if (!IsInsideFolder(Path.GetTempPath(), tempFilePath))
                    throw new InvalidOperationException(string.Format("Invalid user id '{0}'.", userId));
                using (FileStream fileImage = new FileStream(tempFilePath, FileMode.Create, FileAccess.ReadWrite))
                {
                    fileImage.Write(imageData, 0, imageData.Length);
                }
            }

            return tempFilePath;
        }

        /// <summary>
        /// Turns any nonzero service code into an InvalidOperationException naming the web method
        /// and the code.
        /// </summary>
        private void CheckWebMethodReturnCode(int i_returnCode, string i_webMethodName)
        {
            if (i_returnCode != 0)
                throw new InvalidOperationException(string.Format("The webservice method {0} returned the failure code {1}.", i_webMethodName, i_returnCode));
        }

        #endregion

        #region ISecureDownload Members

        /// <summary>
        /// The list is cleared first so that repeated checks do not pile up entries. Version gets
        /// the listed version, or "-" when the list did not load.
        /// </summary>
        public int SecureUpdInfo(ref string Version)
        {
            // GetKessVersion clears the list again, so the result matches calling it alone.
            FilesList.Clear();
            return GetKessVersion(ref Version);
        }

        public int SecureDownloadFile(string Section, string PathFileName, int Size, ref byte[] dlFile, int idFile)
        {
            return DownloadKessFile(Section, PathFileName, Size, ref dlFile, idFile);
        }

        public int GetDeviceOTP()
        {
            return GetKessOTP();
        }

        #endregion

        #region ISecurityService Members

        public int GetDeviceSeed(ref long i_seed)
        {
            return GetKessSeed(ref i_seed);
        }

        public int SendDeviceSignature(byte[] io_signature)
        {
            return SendKessSign(io_signature);
        }

        public bool HasSignature()
        {
            // True once any signature has been accepted; no later call resets it.
            return (m_Signature != null);
        }

        public int SendOfflineKeySign(string snXCore, string prdCat, byte[] sign)
        {
            return SendXCoreSign(snXCore, prdCat, sign);
        }

        /// <summary>
        /// Sends the session serial and stored signature with the input. The service fills data_out
        /// through ref, its code is returned, and exceptions are not caught.
        /// </summary>
        public int SeedAndKey(byte[] data_in, ref byte[] data_out)
        {
            return Wbs.seed_key(m_SN, m_Signature, data_in, ref data_out);
        }

        /// <summary>
        /// Passes both strings straight to the service; nothing comes back to the caller, and
        /// exceptions propagate.
        /// </summary>
        public void Sfbk(string SN, string Ccd)
        {
            Wbs.sfbk(SN, Ccd);
        }

        #endregion

        #region IEmailCheckWebService Members

        /// <summary>
        /// Only a 0 code counts as a valid address; exceptions propagate.
        /// </summary>
        public bool CheckEmail(string i_email)
        {
            return (Wbs.check_email(i_email) == 0 ? true : false);
        }

        #endregion

        #region ISubscriptionInfoService Members

        /// <summary>
        /// Needs a serial and an accepted signature; the service code is checked before any result
        /// is read, so a failure throws rather than returning an empty overview.
        /// </summary>
        public KSuiteService.Data.DeviceSubscriptionInfoOverview GetDevicesSubscriptionInfoByCustomerID(string i_preferredKTagDeviceSerialNumber, string i_preferredKESSDeviceSerialNumber)
        {
            if (m_SN == "")
                throw new InvalidOperationException("No serial number set.");
            if (m_Signature == null)
                throw new InvalidOperationException("No signature found.");

            DeviceSubscriptionInfo[] wsSubscriptionsInfo;
            int errorCode = Wbs.get_subscription_info(m_SN, m_Signature, i_preferredKTagDeviceSerialNumber, i_preferredKESSDeviceSerialNumber, out wsSubscriptionsInfo);
            CheckWebMethodReturnCode(errorCode, "get_subscription_info");

            DeviceSubscriptionInfoOverview resultInfo = new DeviceSubscriptionInfoOverview();
            // When the service lists two devices of one type, the later one replaces the earlier
            // in resultInfo; device types other than the three cases below are skipped.
            foreach (DeviceSubscriptionInfo subscriptionInfo in wsSubscriptionsInfo)
            {
                switch (subscriptionInfo.DeviceType)
                {
                    case DeviceType.ECM:
                        // The ECM entry keeps only the first package's end date, or
                        // DateTime.MinValue when the device has no packages.
                        resultInfo.ECMSubscription = new ECMSubscriptionInfo()
                        {
                            SerialNumber = subscriptionInfo.SerialNumber,
                            ClientID = subscriptionInfo.CustomerID,
                            ExpirationDate = (subscriptionInfo.Packages.Count() > 0 ? subscriptionInfo.Packages[0].EndDate : DateTime.MinValue),
                            CreditsAvailable = subscriptionInfo.CreditsAvailable
                        };
                        break;
                    case DeviceType.KESSV2:
                        // KESSV2 and KTag entries copy every package with its name, end date and
                        // active and expiring flags into a new list.
                        resultInfo.KessV2Subscription = new KessV2SubscriptionInfo()
                        {
                            SerialNumber = subscriptionInfo.SerialNumber,
                            ClientID = subscriptionInfo.CustomerID,
                            IsMaster = subscriptionInfo.IsMaster,
                            MasterCustomerCode = subscriptionInfo.MasterSerialNumber,
                            Packages = new List<PackageSubscriptionInfo>()
                        };
                        foreach (KSuiteService.KV2Services.DeviceSubscriptionPackageInfo package in subscriptionInfo.Packages)
                        {
                            resultInfo.KessV2Subscription.Packages.Add(new PackageSubscriptionInfo()
                                {
                                    Name = package.Name,
                                    ExpirationDate = package.EndDate,
                                    IsActive = package.IsActive,
                                    IsExpiring = package.IsExpiring
                                });
                        }
                        break;
                    case DeviceType.KTag:
                        resultInfo.KTagSubscription = new KTagSubscriptionInfo()
                        {
                            SerialNumber = subscriptionInfo.SerialNumber,
                            ClientID = subscriptionInfo.CustomerID,
                            IsMaster = subscriptionInfo.IsMaster,
                            MasterCustomerCode = subscriptionInfo.MasterSerialNumber,
                            Packages = new List<PackageSubscriptionInfo>()
                        };
                        foreach (KSuiteService.KV2Services.DeviceSubscriptionPackageInfo package in subscriptionInfo.Packages)
                        {
                            resultInfo.KTagSubscription.Packages.Add(new PackageSubscriptionInfo()
                                {
                                    Name = package.Name,
                                    ExpirationDate = package.EndDate,
                                    IsActive = package.IsActive,
                                    IsExpiring = package.IsExpiring
                                });
                        }
                        break;
                }
            }

            return resultInfo;
        }

        #endregion

    }
}
