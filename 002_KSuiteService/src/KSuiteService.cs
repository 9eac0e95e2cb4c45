/*
 * Wraps a SOAP web-service proxy (Wbs) behind the device, update and subscription interfaces,
 * turning network failures into the negative LOADERWBSERR codes and passing any other server
 * return code through unchanged, with 0 meaning success. State is shared across calls: m_SN and
 * m_PrdCat identify the device and package, m_Signature is stored only after the server accepts a
 * signature, and m_OTP is filled by GetDeviceOTP. Update flows run in order: an info call clears
 * FilesList and fills it by parsing the server's manifest, CheckUpd marks the entries whose local
 * copy needs replacing, then each file is fetched in verified chunks. Most user-data and
 * subscription calls throw InvalidOperationException instead of returning codes. The settings
 * class supplies the service URLs, and a small helper builds a reachability request like the one
 * the constructor makes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.IO;
using System.IO.Compression;
using System.Net;
using System.Xml.Serialization;


using System.ComponentModel;

using System.Security.Cryptography;
using System.Drawing;
using System.Diagnostics;
using System.Threading;

namespace KSuiteService
{
    /// <summary>
    /// One instance keeps the serial number, signature and one-time code between calls, so later
    /// calls depend on what earlier ones stored.
    /// </summary>
    public class KSuiteKtagServices : IDisposable, ISecureDownload, IUserRegistrationCheck, IEmailCheckWebService, ISubscriptionInfoService, IProductHandler, ISecurityService, IInternetAvailableCheck
    {
        /// <summary>
        /// 120000 ms is two minutes. The constructor applies it to both the proxy and the
        /// reachability request.
        /// </summary>
        private const int SRV_TIMEOUT_ms = 120000;
        /// <summary>
        /// Download chunks are 8 × 65536 = 524288 bytes, as DownloadLoaderFile computes.
        /// </summary>
        private const int DWL_SEGMENT_SIZE = 65536;

        /// <summary>
        /// Local failure codes are all negative, so they stay distinct from 0 (success) and from
        /// the codes the server returns. Each Description attribute holds the member's own name.
        /// </summary>
        public enum LOADERWBSERR
        {
            [Description("L_ERR_OPEN_UPD")]
            L_ERR_OPEN_UPD = -102,
            [Description("L_ERR_UPD_LOCKED")]
            L_ERR_UPD_LOCKED = -105,
            [Description("L_ERR_UPD_EMPTY")]
            L_ERR_UPD_EMPTY = -112,
            [Description("L_ERR_WBS")]
            L_ERR_WBS = -200,
        };

        /// <summary>
        /// Every remote call in the class goes through this single proxy instance. Dispose(true)
        /// disposes it.
        /// </summary>
        private KSuiteService.KTAGServices.ktag Wbs = new KSuiteService.KTAGServices.ktag();
        /// <summary>
        /// Stays null until SendLoaderSign gets a 0 from the server or SetSignature is called.
        /// HasSignature and several methods that throw test this null.
        /// </summary>
        private byte[] m_Signature;

        private string m_SN = string.Empty;
        private string m_PrdCat = string.Empty;
        private string m_Version = string.Empty;
        private string m_PrgPath = string.Empty;
        private string m_Prod = string.Empty;
        /// <summary>
        /// Holds the one-time code that GetLoaderOTP gets from the server. It stays empty until
        /// that call succeeds, and the manifest, download, version-report and log calls send it as
        /// it is.
        /// </summary>
        private string m_OTP = string.Empty;

        /// <summary>
        /// Built once in the constructor and reused by IsInternetAvailable for every reachability
        /// check.
        /// </summary>
        private HttpWebRequest m_webRequest;

        /// <summary>
        /// Receives the manifest entries that parse_data appends. The info methods clear it first
        /// so that entries from an earlier manifest do not pile up.
        /// </summary>
        public List<s_UPDFILEINFO> FilesList = new List<s_UPDFILEINFO>();
        /// <summary>
        /// Holds the count of bytes received so far by the chunked downloads, so another thread can
        /// read it to show progress.
        /// </summary>
        public int DownloadedSize { get; set; }

        private IntPtr m_MessageHandle = IntPtr.Zero;

        private bool disposed = false;

        public KSuiteKtagServices()
        {
            Wbs.Timeout = SRV_TIMEOUT_ms;
            Uri uri = new Uri(Wbs.Url);
            string webAddress = uri.Scheme + Uri.SchemeDelimiter + uri.Host + ":" + uri.Port;
            m_webRequest = (HttpWebRequest)HttpWebRequest.Create(new Uri(webAddress));
            m_webRequest.Timeout = SRV_TIMEOUT_ms;
            m_webRequest.Credentials = CredentialCache.DefaultNetworkCredentials;
            m_webRequest.UnsafeAuthenticatedConnectionSharing = true;
        }
        /// <summary>
        /// Chains to the parameterless constructor so the timeout and reachability request are set
        /// up before the identity is stored.
        /// </summary>
        public KSuiteKtagServices(string id_sn, string cat_prd)
            : this()
        {
            this.Init(id_sn, cat_prd);
        }

        public KSuiteKtagServices(string id_sn)
            : this()
        {
            m_SN = id_sn;
        }

        public void Init(string id_sn, string cat_prd)
        {
            m_SN = id_sn;

            this.m_PrdCat = cat_prd;
        }

        //FssProtocol
        public void SetProductID(string id_sn)
        {
            m_SN = id_sn;
        }
        public void SetPackageID(string cat_prd)
        {
            this.m_PrdCat = cat_prd;
        }

        /// <summary>
        /// A ushort caps the value at 65535 ms. Once this has been called, the two-minute default
        /// cannot be set again through this method.
        /// </summary>
        public void SetTimeout(ushort Timeout)
        {
            Wbs.Timeout = Timeout;
        }

        public void SetMessageHandle(IntPtr Handle)
        {
            m_MessageHandle = Handle;
        }

        /// <summary>
        /// Passing false skips disposing the proxy, because another finalizable object may already
        /// have been finalized.
        /// </summary>
        ~KSuiteKtagServices()
        {
            this.Dispose(false);
            GC.SuppressFinalize(this);
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes repeated Dispose calls harmless.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.Wbs.Dispose();
                }
                disposed = true;
            }
        }

        /// <summary>
        /// On a WebException the caller's Seed is left unchanged and L_ERR_WBS is returned.
        /// Otherwise it returns 0.
        /// </summary>
        private int GetLoaderSeed(ref long Seed)
        {
            try
            {
                Seed = Wbs.getseed();
            }
            catch (WebException we)
            {
                string m = we.Message;
                return (int)LOADERWBSERR.L_ERR_WBS;
            }
            return 0;
        }

        public byte[] GetSignature()
        {
            return this.m_Signature;
        }

        public void SetSignature(byte[] i_signature)
        {
            this.m_Signature = i_signature;
        }

        /// <summary>
        /// The signature is kept only when the server returns 0. Copying it into a new array means
        /// that later changes to the caller's array do not affect m_Signature.
        /// </summary>
        private int SendLoaderSign(byte[] Sign)
        {
            int ret;
            try
            {
                ret = Wbs.auth(m_SN, m_PrdCat, Sign);
            }
            catch (WebException we)
            {
                string msg = we.Message;
                return (int)LOADERWBSERR.L_ERR_WBS;
            }

            if (ret == 0)
            {
                m_Signature = new byte[Sign.Length];
                System.Array.Copy(Sign, 0, m_Signature, 0, Sign.Length);
            }

            return ret;
        }

        /// <summary>
        /// Returns the server's code unchanged, or L_ERR_WBS if the request fails on the network.
        /// </summary>
        public int CheckLoaderPrd()
        {
            int ret = 0;

            try
            {
                ret = Wbs.usr_registered(m_SN);
            }
            catch (WebException)
            {
                return (int)LOADERWBSERR.L_ERR_WBS;
            }
            return ret;
        }

        /// <summary>
        /// Sends m_Signature with the user fields, so it depends on a signature stored earlier.
        /// Some positional arguments are fixed as empty strings and 0, and i_logoImageBytes may be
        /// null.
        /// </summary>
        public int RegLoaderUser(ref s_DATA UserData, byte[] i_logoImageBytes)
        {
            int ret;
            try
            {
                ret = Wbs.register_user(m_SN, m_Signature,
                      UserData.Name,
                      UserData.Email, UserData.Phone,
                      UserData.CellPhone, string.Empty, UserData.Address1,
                      string.Empty,
                      UserData.CAP, UserData.City, UserData.Provincia, UserData.Nation, UserData.Language, 0,
                      UserData.FirstName,
                      UserData.LastName,
                      UserData.Email2,
                      UserData.Website,
                      UserData.CodiceFiscale,
                      UserData.VATIN,
                      i_logoImageBytes);
            }
            catch (WebException)
            {
                return (int)LOADERWBSERR.L_ERR_WBS;
            }
            return ret;
        }

        /// <summary>
        /// On success Date receives the server's string as it is, with no parsing. On a
        /// WebException, Date is left unchanged.
        /// </summary>
        public int GetLoaderAbb(ref string Date)
        {
            try
            {
                Date = Wbs.get_abb(m_SN, m_Signature);
            }
            catch (WebException we)
            {
                string msg = we.Message;
                return (int)LOADERWBSERR.L_ERR_WBS;
            }

            return 0;
        }

        public int SendLoaderCID(byte[] CID)
        {
            int ret = 0;
            try
            {
                ret = Wbs.sendata1(m_SN, CID);
            }
            catch (WebException we)
            {
                string Msg = we.Message;
                return (int)LOADERWBSERR.L_ERR_WBS;
            }
            return ret;
        }

        public int SendLoaderFTDI(string FTDI)
        {
            int ret = 0;
            try
            {
                ret = Wbs.sendata2(m_SN, FTDI);
            }
            catch (WebException we)
            {
                string Msg = we.Message;
                return (int)LOADERWBSERR.L_ERR_WBS;
            }
            return ret;
        }

        /// <summary>
        /// Sends m_OTP, which means GetDeviceOTP should have succeeded first.
        /// </summary>
        public int UpdateLoaderDatabankVer(string VerInfo)
        {
            int ret = 0;
            try
            {
                ret = Wbs.sendverinfo(m_SN, VerInfo, m_OTP);
            }
            catch (WebException)
            {
                return (int)LOADERWBSERR.L_ERR_WBS;
            }
            return ret;
        }

        public int SendLoaderDatabankInfo(string LogCode, string LogText)
        {
            int ret = 0;
            try
            {
                ret = Wbs.sendsetuplog(m_SN, LogCode, LogText);
            }
            catch (WebException)
            {
                return (int)LOADERWBSERR.L_ERR_WBS;
            }
            return ret;
        }

        /// <summary>
        /// Makes two requests: first the manifest length, then the manifest bytes. A length of zero
        /// or less is returned directly as the result. For example, a network failure on the first
        /// call gives -10000, which is not one of the LOADERWBSERR values.
        /// </summary>
        private int load_loader_updfile()
        {
            Int64 iTo;
            int iRet = 0;

            try
            {
                iTo = Wbs.getinfofilelength(m_SN, m_PrdCat, m_OTP);
            }
            catch (WebException)
            {
                iTo = -10000;
            }

            if (iTo <= 0)
            {
                // At this point iTo ≤ 0, so the narrowing cast cannot overflow.
                return (int)iTo;	//errore
            }

            Byte[] bUpdFile = new Byte[(int)iTo];

            try
            {
                bUpdFile = Wbs.getupdinfo(m_SN, m_PrdCat, m_OTP);
            }
            catch (WebException)
            {
                return (int)LOADERWBSERR.L_ERR_WBS;
            }
            // A one-byte reply is a status code and not a manifest. It maps 5, 2 and 1 to the
            // locked, open-failure and web-service errors.
            if (bUpdFile.Length == 1)
            {
                switch (bUpdFile[0])
                {
                    case 5:
                        iRet = (int)LOADERWBSERR.L_ERR_UPD_LOCKED;
                        break;
                    case 2:
                        iRet = (int)LOADERWBSERR.L_ERR_OPEN_UPD;
                        break;
                    case 1:
                        iRet = (int)LOADERWBSERR.L_ERR_WBS;
                        break;
                }
                return iRet;
            }//if

            // The manifest is read as ASCII, one entry per line, and parse_data appends each valid
            // line to FilesList.
            MemoryStream MS = new MemoryStream(bUpdFile, 0, bUpdFile.Length);
            StreamReader StrRd = new StreamReader(MS, Encoding.ASCII);
            while (!StrRd.EndOfStream)
            {
                parse_data(StrRd.ReadLine());
            }

            StrRd.Close();
            MS.Close();

            // A manifest that parses to no file entries counts as a failure even when the download
            // worked.
            if (FilesList.Count > 0)
                iRet = 0;
            else
                iRet = (int)LOADERWBSERR.L_ERR_UPD_EMPTY;

            return iRet;
        }

        /// <summary>
        /// A "PROD;name;version" line sets m_Prod and m_Version. Other lines need at least five
        /// ';'-separated fields: type, path, MD5, decimal size, and hex CRC32. Blank lines and
        /// lines starting with '#' are skipped.
        /// </summary>
        private void parse_data(string LineToParse)
        {
            s_UPDFILEINFO SInfo;

            if (string.IsNullOrEmpty(LineToParse))
            {
                return;
            }

            if (LineToParse.StartsWith("#"))
            {
                return;
            }

            string[] fields = LineToParse.Split(new char[] { ';' });

            // A PROD line needs 3 fields and a file line needs 5. Shorter lines are dropped
            // without notice.
            if (fields.Length < (fields[0].Equals("PROD") ? 3 : 5))
            {
                return;
            }

            if (fields[0].Equals("PROD"))
            {
                m_Prod = fields[1];
                m_Version = fields[2];
                return;
            }

            SInfo = default(s_UPDFILEINFO);
            SInfo.Type = fields[0];

            // Because m_Prod is the one set by the most recent PROD line, that line must come
            // before the file lines it covers. The prefix test applies to whatever m_Prod holds at
            // the time.
            if (m_Prod.StartsWith("SP_"))
            {
                // Here the path field has the form "lang\file". For example, "EN\setup.bin" gives
                // Lang "EN" and PathFileName "setup.bin".
                SInfo.Lang = fields[1].Split('\\')[0];
                SInfo.PathFileName = fields[1].Split('\\')[1];
            }
            else
            {
                SInfo.PathFileName = fields[1];
            }

            // CheckUpd later combines each entry path with a local directory. Rooted paths and
            // paths containing ".." are therefore dropped so that they cannot point outside that
            // directory.
            if (!IsRelativeEntryPath(SInfo.PathFileName) || !IsRelativeEntryPath(SInfo.Lang))
            {
                return;
            }

            SInfo.MD5 = fields[2];
            // The size is decimal and the CRC is hex. For example, "1024" gives 1024 and "1A2B"
            // gives 0x1A2B = 6699. Text that does not parse throws a FormatException out of the
            // parse.
            SInfo.Size = Convert.ToInt32(fields[3].Trim(), 10);
            SInfo.Update = false;
            // Every new entry starts with Update set to false, and CheckUpd decides its final
            // value.
            SInfo.CRC32 = Convert.ToUInt32(fields[4].Trim(), 16);

            FilesList.Add(SInfo);
        }

        /// <summary>
        /// Null or empty counts as acceptable because most entries have no Lang. Both '\' and '/'
        /// are treated as separators when checking for "..", and the trim also catches " .. ".
        /// </summary>
        private static bool IsRelativeEntryPath(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return true;
            }
            if (name.IndexOfAny(Path.GetInvalidPathChars()) >= 0 || Path.IsPathRooted(name))
            {
                return false;
            }
            foreach (string part in name.Split('\\', '/'))
            {
                if (part.Trim() == "..")
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Version receives the trimmed manifest version on success and "-" on any failure.
        /// </summary>
        public int GetLoaderVersion(ref string Version)
        {
            FilesList.Clear();
            int iRet = load_loader_updfile();
            if (iRet == 0)
            {
                Version = m_Version.Trim();
            }
            else
                Version = "-";
            return iRet;
        }


        /// <summary>
        /// Passes m_Signature, so a signature must already be stored. On success the server fills
        /// m_OTP through the ref argument.
        /// </summary>
        private int GetLoaderOTP()
        {
            int ret = 0;

            try
            {
                ret = Wbs.gpt(m_SN, m_PrdCat,
                    m_Signature, ref m_OTP);
            }
            catch (WebException we)
            {
                string Msg = we.Message;
                return (int)LOADERWBSERR.L_ERR_WBS;
            }
            return ret;
        }

        public string GetOTP()
        {
            return m_OTP;
        }
        /// <summary>
        /// Negative and zero results both map to false, so only a positive result enables the
        /// download. WebExceptions are not caught here.
        /// </summary>
        public bool IsTOSDownloadEnabled(string i_serialNumber)
        {
            long result = Wbs.istosdownloadenabled(i_serialNumber,
                m_PrdCat,
                m_OTP);
            if (result < 0)
            {
                return false;
            }
            else
            {
                return (result != 0);
            }
        }

        /// <summary>
        /// dlFile must already hold at least Size bytes, because each chunk is copied into it at
        /// its offset. With Size 1200000, the chunks are 524288, 524288 and 151424 bytes.
        /// </summary>
        public int DownloadLoaderFile(string Section, string PathFileName, int Size, ref Byte[] dlFile, int idFile)
        {
            Byte[] TmpBinData;
            int attempts = 0;
            int iStoreString = 0;
            int iSize = DWL_SEGMENT_SIZE * 8;
            string hash = string.Empty;
            MD5COMPUTE.MD5Comp MD5 = new MD5COMPUTE.MD5Comp();

            while (iStoreString < Size)
            {

                // This shrinks the last request so that offset plus length never goes past Size.
                if ((iStoreString + iSize) > Size)
                {
                    iSize = Size - iStoreString;
                }

                TmpBinData = new Byte[iSize];
                try
                {
                    TmpBinData = Wbs.getfile(Section, PathFileName, iSize, iStoreString, ref hash, Size, m_SN, m_PrdCat, m_OTP);

                    // A one-byte chunk is treated as a server error. This also applies to a real
                    // one-byte file or a final chunk of one byte.
                    if (TmpBinData.Length == 1)
                    {
                        return (int)LOADERWBSERR.L_ERR_WBS;
                    }

                    // A chunk is accepted when Compare returns false for the hash the server sent
                    // with it. Only then does the offset advance and the retry count reset.
                    if (!MD5.Compare(TmpBinData, hash))
                    {
                        System.Array.Copy(TmpBinData, 0, dlFile, iStoreString, TmpBinData.Length);
                        attempts = 0;
                        iStoreString += iSize;
                        DownloadedSize = iStoreString;
                    }
                    else
                    {
                        // The same offset is requested again. The fourth failed check in a row
                        // ends the download with L_ERR_WBS.
                        if (++attempts > 3)
                            return (int)LOADERWBSERR.L_ERR_WBS;
                    }
                }
                catch (WebException)
                {
                    return (int)LOADERWBSERR.L_ERR_WBS;
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns the total manifest size of the entries to fetch. An entry is marked when its
        /// file is missing, or when Compare returns true with the same sense used for chunks in
        /// DownloadLoaderFile. Entries are structs, so each one is written back into the list.
        /// </summary>
        public int CheckUpd(string FullDestPath)
        {
            Byte[] BlData = null;
            int iStrSize = 0;
            s_UPDFILEINFO SInfo;
            MD5COMPUTE.MD5Comp MD5 = new MD5COMPUTE.MD5Comp();
            for (int i = 0; i < FilesList.Count; i++)
            {
                SInfo = FilesList[i];
                string FullPathFileName = Path.Combine(FullDestPath, SInfo.PathFileName);
                if (!File.Exists(FullPathFileName))
                {
                    SInfo.Update = true;
                    iStrSize += SInfo.Size;
                }
                else
                {
                    BlData = File.ReadAllBytes(FullPathFileName);
                    if (MD5.Compare(BlData, SInfo.MD5))
                    {
                        SInfo.Update = true;
                        iStrSize += SInfo.Size;
                    }
                    else
                        SInfo.Update = false;
                }
                FilesList[i] = SInfo;
            }
            return iStrSize;
        }

        /// <summary>
        /// Returns server or local codes, and on success Abl holds the fetched data positioned at
        /// 0.
        /// </summary>
        public int GetABL(ref MemoryStream Abl)
        {
            return GetLoaderABL(ref Abl);
        }

        private int GetLoaderABL(ref MemoryStream Abl)
        {
            int iRet = 0;
            Byte[] BArrLoader;
            Byte[] BArrSegment;
            int iTo = 0;
            int iStoreString = 0;
            int iSize = 4096;

            // Substring(1) drops the first character of the serial number, so m_SN must not be
            // empty or this throws ArgumentOutOfRangeException.
            string ParamGCF = m_SN.Substring(1);

            try
            {
                // The server reports the total size. When it is zero or less, nothing is fetched
                // and the code goes straight to the final remcfg call.
                iTo = (int)Wbs.checkcfg(ParamGCF, m_Signature);
            }
            catch (WebException we)
            {
                string msg = we.Message;
                return (int)LOADERWBSERR.L_ERR_WBS;
            }

            if (iTo > 0)
            {
                BArrLoader = new Byte[iTo];

                // This fetches in 4096-byte segments, passing size, offset and total as strings.
                // For example, a total of 10000 gives segments of 4096, 4096 and 1808 bytes.
                while (iStoreString < iTo)
                {
                    if ((iStoreString + iSize) > iTo)
                    {
                        iSize = iTo - iStoreString;
                    }
                    try
                    {
                        BArrSegment = Wbs.getcfg(ParamGCF, iSize.ToString(), iStoreString.ToString(), iTo.ToString(), m_Signature);
                    }
                    catch (WebException we)
                    {
                        string Msg = we.Message;
                        iRet = (int)LOADERWBSERR.L_ERR_WBS;
                        break;
                    }
                    Array.Copy(BArrSegment, 0, BArrLoader, iStoreString, BArrSegment.Length);
                    iStoreString = iStoreString + iSize;

                    DownloadedSize = iStoreString;

                }//while
                // The buffer is written at the stream's current position, and Position is then
                // reset to 0 so the caller reads from the start.
                Abl.Write(BArrLoader, 0, BArrLoader.Length);
                Abl.Position = 0;
            }

            // Runs whenever checkcfg succeeded, whether or not anything was fetched. Its return
            // code becomes the method's result.
            try
            {
                iRet = Wbs.remcfg(ParamGCF, m_Signature);
            }
            catch (WebException we)
            {
                string Msg = we.Message;
                return (int)LOADERWBSERR.L_ERR_WBS;
            }
            return iRet;
        }

        /// <summary>
        /// Sends the whole stream content through ToArray, whatever the stream's current position
        /// is, together with m_OTP.
        /// </summary>
        public int SendLog(ref MemoryStream Log)
        {
            int ret;

            try
            {
                ret = Wbs.slf(m_SN, m_OTP, Log.ToArray());
            }
            catch (WebException)
            {
                ret = (int)LOADERWBSERR.L_ERR_WBS;
            }
            return ret;
        }

        public int SendBoot(Byte[] Data)
        {
            int ret;
            try
            {
                ret = Wbs.sendata3(m_SN, Data);
            }
            catch (WebException we)
            {
                string Msg = we.Message;
                ret = (int)LOADERWBSERR.L_ERR_WBS;
            }
            return ret;
        }
        /// <summary>
        /// KSuite section 
        /// </summary>
        /// <returns></returns>
        public int KSuiteUpdInfo(ref string Version)
        {
            Int64 iTo;
            int iRet = 0;
            FilesList.Clear();
            try
            {
                iTo = Wbs.getksuiteinfofilelength(m_SN);
            }
            catch (WebException)
            {
                iTo = -10000;
            }

            if (iTo <= 0)
            {
                return (int)iTo;	//errore
            }

            Byte[] bUpdFile = new Byte[(int)iTo];

            try
            {
                bUpdFile = Wbs.getksuiteupdinfo(m_SN);
            }
            catch (WebException)
            {
                return (int)LOADERWBSERR.L_ERR_WBS;
            }
            if (bUpdFile.Length == 1)
            {
                switch (bUpdFile[0])
                {
                    case 5:
                        iRet = (int)LOADERWBSERR.L_ERR_UPD_LOCKED;
                        break;
                    case 2:
                        iRet = (int)LOADERWBSERR.L_ERR_OPEN_UPD;
                        break;
                    case 1:
                        iRet = (int)LOADERWBSERR.L_ERR_WBS;
                        break;
                }
                return iRet;
            }//if

            MemoryStream MS = new MemoryStream(bUpdFile, 0, bUpdFile.Length);
            StreamReader StrRd = new StreamReader(MS, Encoding.ASCII);
            while (!StrRd.EndOfStream)
            {
                parse_data(StrRd.ReadLine());
            }

            StrRd.Close();
            MS.Close();

            if (FilesList.Count > 0)
            {
                iRet = 0;
                Version= m_Version.Trim();
            }
            else
            {
                iRet = (int)LOADERWBSERR.L_ERR_UPD_EMPTY;
                Version = "-";
            }

            return iRet;
        }

        /// <summary>
        /// Returns the live list and not a copy, so the caller's changes show up in later CheckUpd
        /// calls.
        /// </summary>
        public List<s_UPDFILEINFO> GetDownloadList()
        {
            return FilesList;
        }

        /// <summary>
        /// True only for an HTTP 200 from the server root. Network failures and non-success
        /// statuses that GetResponse raises as WebExceptions give false.
        /// </summary>
        public bool IsInternetAvailable()
        {
            bool result;
            try
            {
                HttpWebResponse response = (HttpWebResponse)m_webRequest.GetResponse();
                result = (response.StatusCode == HttpStatusCode.OK);
                response.Close();
            }
            catch (WebException)
            {
                result = false;
            }
            return result;
        }

        public int CheckProduct()
        {
            return CheckLoaderPrd();
        }

        /// <summary>
        /// The logo is re-encoded as JPEG whatever format the file is in. A blank or missing path
        /// sends null, so the user is registered without a logo.
        /// </summary>
        public int RegisterUser(ref s_DATA UserData, string i_imageLogoFilePath)
        {
            byte[] imageLogoBytes = null;
            if (!String.IsNullOrWhiteSpace(i_imageLogoFilePath) && File.Exists(i_imageLogoFilePath))
            {
                using (Bitmap bmp = new Bitmap(i_imageLogoFilePath))
                using (MemoryStream ms = new MemoryStream())
                {
                    bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                    imageLogoBytes = ms.ToArray();
                }
            }
            return RegLoaderUser(ref UserData, imageLogoBytes);
        }

        /// <summary>
        /// This needs a serial number and a stored signature. It makes two server calls, first
        /// resolving the user ID from the device and then loading that user's data. Any nonzero
        /// return code or null result throws InvalidOperationException.
        /// </summary>
        public s_DATA GetRegisteredUserInfo()
        {
            if (m_SN == "")
            {
                throw new InvalidOperationException("No serial number set.");
            }
            if (m_Signature == null)
            {
                throw new InvalidOperationException("No signature found.");
            }

            string userID = null;
            int returnCode = Wbs.get_registered_user_id_by_device_sn(m_SN, m_Signature, out userID);
            CheckWebMethodReturnCode(returnCode, "get_registered_user_id_by_device_sn");

            if (userID == null)
            {
                throw new InvalidOperationException(String.Format("No customer matches the '{0}' product.", m_SN));
            }

            KSuiteService.KTAGServices.UserData userData = null;
            returnCode = Wbs.get_registered_user_data(userID, m_SN, m_Signature, out userData);
            CheckWebMethodReturnCode(returnCode, "get_registered_user_data");
            if (userData == null)
            {
                throw new InvalidOperationException(String.Format("No user info found for username '{0}'.", userID));
            }

            // Copies the fields across under the local names. For example, ZIPCode goes to CAP,
            // Country to Nation and Province to Provincia.
            return new s_DATA()
            {
                Address1 = userData.Address,
                Address2 = userData.SecondaryAddress,
                CAP = userData.ZIPCode,
                CellPhone = userData.MobilePhoneNumber,
                City = userData.City,
                CodiceFiscale = userData.CodiceFiscale,
                Email = userData.Email,
                Email2 = userData.SecondaryEmailAddress,
                Fax = userData.Fax,
                FirstName = userData.FirstName,
                Language = userData.Language,
                LastName = userData.LastName,
                Name = userData.Name,
                Nation = userData.Country,
                Phone = userData.PhoneNumber,
                Provincia = userData.Province,
                VATIN = userData.VATIN,
                Website = userData.WebsiteURL
            };
        }

        /// <summary>
        /// The logo is cached in the temp directory as "&lt;userID&gt;UserLogo.jpg", so after the
        /// first download it is not fetched again.
        /// </summary>
        public string GetRegisteredUserLogoImage()
        {
            if (m_SN == "")
            {
                throw new InvalidOperationException("No serial number set.");
            }
            if (m_Signature == null)
            {
                throw new InvalidOperationException("No signature found.");
            }

            string userID = null;
            int returnCode = Wbs.get_registered_user_id_by_device_sn(m_SN, m_Signature, out userID);
            CheckWebMethodReturnCode(returnCode, "get_registered_user_id_by_device_sn");

            if (userID == null)
            {
                throw new InvalidOperationException(String.Format("No customer matches the '{0}' product.", m_SN));
            }
         
            string imageFilePath = System.IO.Path.Combine(Path.GetTempPath(), String.Format("{0}UserLogo.jpg", userID));
            if (!File.Exists(imageFilePath))
            {
                byte[] imageFileBytes = null;
                returnCode = Wbs.get_registered_user_logo_image(userID, m_SN, m_Signature, out imageFileBytes);
                CheckWebMethodReturnCode(returnCode, "get_registered_user_logo_image");

                // When the server returns no bytes, nothing is written and the path is still
                // returned, so callers must check that the file exists.
                if (imageFileBytes != null)
                {
                    using (FileStream writeStream = new FileStream(imageFilePath, FileMode.Create, FileAccess.ReadWrite))
                    {
                        writeStream.Write(imageFileBytes, 0, imageFileBytes.Length);
                    }
                }
            }

            return imageFilePath;
        }

        /// <summary>
        /// Turns any nonzero web-method code into an exception that names the method, so callers of
        /// the throwing APIs never see the raw code.
        /// </summary>
        private void CheckWebMethodReturnCode(int i_returnCode, string i_webMethodName)
        {
            if (i_returnCode != 0)
            {
                throw new InvalidOperationException(String.Format("The webservice method {0} returned the failure code {1}.", i_webMethodName, i_returnCode));
            }
        }

        //ISecureDownload
        public int SecureUpdInfo(ref string Version)
        {
            FilesList.Clear();
            return GetLoaderVersion(ref Version);
        }

        public int SecureDownloadFile(string Section, string PathFileName, int Size, ref Byte[] dlFile, int idFile)
        {
            return DownloadLoaderFile(Section, PathFileName, Size, ref dlFile, idFile);
        }

        //ISecurityService        
        public int GetDeviceOTP()
        {
            return GetLoaderOTP();
        }

        public int GetDeviceSeed(ref long i_seed)
        {
            return GetLoaderSeed(ref i_seed);
        }

        public int SendDeviceSignature(byte[] io_signature)
        {
            return SendLoaderSign(io_signature);
        }

        /// <summary>
        /// Reports only whether a signature is stored, not whether the server still accepts it.
        /// </summary>
        public bool HasSignature()
        {
            return (m_Signature == null) ? false : true;
        }

        /// <summary>
        /// Unlike most calls, this does not catch WebExceptions, so network failures reach the
        /// caller.
        /// </summary>
        public int SeedAndKey(byte[] data_in, ref byte[] data_out)
        {
            int ret;

            ret = Wbs.seed_key(m_SN, m_Signature, data_in, ref data_out);


            return ret;
        }

        public void Sfbk(string SN, string Ccd)
        {
            Wbs.sfbk(SN, Ccd);
        }

        //IEmailCheckWebService

        public bool CheckEmail(string i_email)
        {
            bool result;

            int retCode = Wbs.check_email(i_email);
            if (retCode != 0)
            {
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
        }

        //ISubscriptionInfoWebService
        public KSuiteService.Data.DeviceSubscriptionInfoOverview GetDevicesSubscriptionInfoByCustomerID(string i_preferredKTagDeviceSerialNumber,
            string i_preferredKESSDeviceSerialNumber)
        {
            if (m_SN == "")
            {
                throw new InvalidOperationException("No serial number set.");
            }
            if (m_Signature == null)
            {
                throw new InvalidOperationException("No signature found.");
            }

            KSuiteService.KTAGServices.DeviceSubscriptionInfo[] deviceInfos = null;
            int returnCode = Wbs.get_subscription_info(m_SN,
                m_Signature,
                i_preferredKTagDeviceSerialNumber,
                i_preferredKESSDeviceSerialNumber,
                out deviceInfos);
            CheckWebMethodReturnCode(returnCode, "get_subscription_info" );

            KSuiteService.Data.DeviceSubscriptionInfoOverview result = new KSuiteService.Data.DeviceSubscriptionInfoOverview();
            foreach (KSuiteService.KTAGServices.DeviceSubscriptionInfo deviceInfo in deviceInfos)
            {
                switch (deviceInfo.DeviceType)
                {
                    case KSuiteService.KTAGServices.DeviceType.ECM:
                        result.ECMSubscription = new KSuiteService.Data.ECMSubscriptionInfo();
                        result.ECMSubscription.SerialNumber = deviceInfo.SerialNumber;
                        result.ECMSubscription.ClientID = deviceInfo.CustomerID;
                        // ECM entries keep only the end date of the first package. With no
                        // packages, the expiration is DateTime.MinValue.
                        result.ECMSubscription.ExpirationDate = deviceInfo.Packages.Count() > 0 ? deviceInfo.Packages[0].EndDate : DateTime.MinValue;
                        result.ECMSubscription.CreditsAvailable = deviceInfo.CreditsAvailable;
                        break;

                    case KSuiteService.KTAGServices.DeviceType.KESSV2:
                        result.KessV2Subscription = new KSuiteService.Data.KessV2SubscriptionInfo();
                        result.KessV2Subscription.SerialNumber = deviceInfo.SerialNumber;
                        result.KessV2Subscription.ClientID = deviceInfo.CustomerID;
                        result.KessV2Subscription.IsMaster = deviceInfo.IsMaster;
                        result.KessV2Subscription.MasterCustomerCode = deviceInfo.MasterSerialNumber;
                        result.KessV2Subscription.Packages = new List<KSuiteService.Data.PackageSubscriptionInfo>();
                        foreach (KSuiteService.KTAGServices.DeviceSubscriptionPackageInfo packageInfo in deviceInfo.Packages)
                        {
                            result.KessV2Subscription.Packages.Add(new KSuiteService.Data.PackageSubscriptionInfo()
                            {
                                Name = packageInfo.Name,
                                ExpirationDate = packageInfo.EndDate,
                                IsActive = packageInfo.IsActive,
                                IsExpiring = packageInfo.IsExpiring
                            });
                        }
                        break;

                    case KSuiteService.KTAGServices.DeviceType.KTag:
                        result.KTagSubscription = new KSuiteService.Data.KTagSubscriptionInfo();
                        result.KTagSubscription.SerialNumber = deviceInfo.SerialNumber;
                        result.KTagSubscription.ClientID = deviceInfo.CustomerID;
                        result.KTagSubscription.IsMaster = deviceInfo.IsMaster;
                        result.KTagSubscription.MasterCustomerCode = deviceInfo.MasterSerialNumber;
                        result.KTagSubscription.Packages = new List<KSuiteService.Data.PackageSubscriptionInfo>();
                        foreach (KSuiteService.KTAGServices.DeviceSubscriptionPackageInfo packageInfo in deviceInfo.Packages)
                        {
                            result.KTagSubscription.Packages.Add(new KSuiteService.Data.PackageSubscriptionInfo()
                            {
                                Name = packageInfo.Name,
                                ExpirationDate = packageInfo.EndDate,
                                IsActive = packageInfo.IsActive,
                                IsExpiring = packageInfo.IsExpiring
                            });
                        }
                        break;
                }
            }
            return result;
        }
    }
}

//============================================================
namespace KSuiteService.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {

        /// <summary>
        /// A single synchronized wrapper is created once and shared through Default, so setting
        /// reads are serialized.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// An application-scoped, read-only web-service URL. The attribute supplies the default
        /// when the configuration file has no value for this key.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://webservice.vendor.example/ksuite/prot.asmx")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string KSuiteService_ProtServices_prot
        {
            get
            {
                return ((string)(this["KSuiteService_ProtServices_prot"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://webservice.vendor.example/ksuite/Kv2prot.asmx")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string KSuiteService_KV2ProtServices_Kv2prot
        {
            get
            {
                return ((string)(this["KSuiteService_KV2ProtServices_Kv2prot"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://webservice.vendor.example/ksuite/analytics.asmx")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string KSuiteService_Analytics_analytics
        {
            get
            {
                return ((string)(this["KSuiteService_Analytics_analytics"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://webservice.vendor.example/ksuite/updates.asmx")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string KSuiteService_UpdatesServices_updates
        {
            get
            {
                return ((string)(this["KSuiteService_UpdatesServices_updates"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://webservice.vendor.example/ksuite/kessv2.asmx")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string KSuiteService_KV2Services_kessv2
        {
            get
            {
                return ((string)(this["KSuiteService_KV2Services_kessv2"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://webservice.vendor.example/ksuite/ktag.asmx")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string KSuiteService_KTAGServices_ktag
        {
            get
            {
                return ((string)(this["KSuiteService_KTAGServices_ktag"]));
            }
        }
    }
}

//======================================================
namespace KSuiteService.Data
{
    /// <summary>
    /// Each property stays null unless the server returned a device of that type.
    /// </summary>
    public class DeviceSubscriptionInfoOverview
    {
        public ECMSubscriptionInfo ECMSubscription { get; set; }
        public KessV2SubscriptionInfo KessV2Subscription { get; set; }
        public KTagSubscriptionInfo KTagSubscription { get; set; }
    }
}

//============================================================
namespace KSuiteService
{
    public class KSuiteServiceWebRequest
    {
        /// <summary>
        /// Any request passed in through the ref parameter is ignored and replaced. The new request
        /// targets only scheme, host and port, and it disables caching so every check reaches the
        /// server.
        /// </summary>
        public void KSuiteWebRequest(Uri i_urlInterface, ref HttpWebRequest m_webRequest, int i_timeout)
        {
            Uri uri = i_urlInterface;
            string webAddress = uri.Scheme + Uri.SchemeDelimiter + uri.Host + ":" + uri.Port;
            m_webRequest = (HttpWebRequest)HttpWebRequest.Create(new Uri(webAddress));
            m_webRequest.Timeout = i_timeout;
            m_webRequest.Credentials = CredentialCache.DefaultNetworkCredentials;
            // NoCacheNoStore makes the request skip any cached response and keeps the reply from
            // being cached.
            var noCachePolicy = new System.Net.Cache.HttpRequestCachePolicy(System.Net.Cache.HttpRequestCacheLevel.NoCacheNoStore);
            m_webRequest.CachePolicy = noCachePolicy;
            m_webRequest.UnsafeAuthenticatedConnectionSharing = true;
        }
    }
}
