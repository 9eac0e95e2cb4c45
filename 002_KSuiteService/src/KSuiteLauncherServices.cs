/*
 * Fetches an update descriptor for one product category from a web service, turns it into a list
 * of file entries, and downloads each file in verified chunks. Init or SetPackageID must run
 * before KSuiteUpdInfo, because every service call passes m_PrdCat. KSuiteUpdInfo clears and
 * refills FilesList through parse_data, and GetDownloadList hands that same list out.
 * DownloadKsuiteFile then pulls one file's bytes in 1 MiB pieces, updating DownloadedSize and
 * raising PacketDownload after each accepted piece. Failures come back as negative LAUNCHERWBSERR
 * codes instead of exceptions wherever WebException is caught.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using KSuiteService.UpdateServices;
using MD5COMPUTE;

namespace KSuiteService
{
    public class KSuiteLauncherServices : IDisposable, IKSuiteDownload, IProductHandler
    {
        private const int SRV_TIMEOUT_ms = 60000;
        private const int DWL_SEGMENT_SIZE = 65536;

        public int DownloadedSize { get; set; }
        public event PacketDownloadedHandler PacketDownload;

        /// <summary>
        /// Negative result codes returned by KSuiteUpdInfo and DownloadKsuiteFile; 0 means success.
        /// </summary>
        public enum LAUNCHERWBSERR
        {
            [Description("LAUN_ERR_OPEN_UPD")]
            LAUN_ERR_OPEN_UPD = -102,
            [Description("LAUN_ERR_UPD_LOCKED")]
            LAUN_ERR_UPD_LOCKED = -105,
            [Description("LAUN_ERR_UPD_EMPTY")]
            LAUN_ERR_UPD_EMPTY = -112,
            [Description("LAUN_ERR_WBS")]
            LAUN_ERR_WBS = -200,
        }
        private updates Wbs = new updates();
        private string m_SN = string.Empty;
        private string m_PrdCat = string.Empty;
        private string m_Version = string.Empty;
        private string m_PrgPath = string.Empty;
        private string m_Prod = string.Empty;
        private HttpWebRequest m_webRequest = null;
        private IntPtr m_MessageHandle = IntPtr.Zero;
        private bool disposed;
        /// <summary>
        /// The list is public and returned by reference, so any caller holding it sees it cleared
        /// and refilled on each KSuiteUpdInfo call.
        /// </summary>
        public List <s_UPDFILEINFO> FilesList = new List<s_UPDFILEINFO>();

        public KSuiteLauncherServices()
        {
            // Prepares m_webRequest against the same URL the service proxy uses, with the 60 s
            // timeout; InternetAvailable sends this prepared request.
            KSuiteServiceWebRequest KSWebRequest = new KSuiteServiceWebRequest();
            Wbs.Timeout = SRV_TIMEOUT_ms;
            Uri _Url = new Uri(Wbs.Url);
            KSWebRequest.KSuiteWebRequest(_Url, ref m_webRequest, SRV_TIMEOUT_ms);
        }
        public KSuiteLauncherServices(string id_sn, string cat_prd):this()
        {
            Init(id_sn, cat_prd);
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
        /// The UInt16 parameter caps the timeout at 65535 ms, and it changes only the service
        /// proxy, not m_webRequest.
        /// </summary>
        public void SetTimeout(UInt16 Timeout)
        {
            Wbs.Timeout = Timeout;
        }

        public void SetMessageHandle (IntPtr Handle)
        {
            m_MessageHandle = Handle;
        }

        ~KSuiteLauncherServices()
        {
            Dispose(false);
            GC.SuppressFinalize(this);
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    Wbs.Dispose();
                }
                disposed = true;
            }
        }
        #region ----- Public Function -----
        /// <summary>
        /// Only a 200 status counts as online; any WebException, including timeouts and non-success
        /// statuses, yields false.
        /// </summary>
        public bool InternetAvailable()
        {
            bool bRet = false;
            try
            {
                HttpWebResponse response = (HttpWebResponse)m_webRequest.GetResponse();
                bRet = (response.StatusCode == HttpStatusCode.OK);
                response.Close();
            }
            catch (WebException)
            {
                bRet = false;
            }
            return bRet;
        }
        /// <summary>
        /// Header lines need at least 3 fields and file lines need at least 5, separated by ';'.
        /// Lines that are empty, start with '#' or are too short are ignored without error.
        /// </summary>
        private void parse_data(string LineToParse)
        {
            if (string.IsNullOrEmpty(LineToParse))
                return;

            if (LineToParse.StartsWith("#")) //comment line
                return;

            string[] RowParse = LineToParse.Split(new char[] { ';' });
            if (RowParse.Length < (RowParse[0].Equals("PROD") ? 3 : 5)) //bad line
                return;

            if (RowParse[0].Equals("PROD"))   //header
            {
                /* typical:
                * PROD;KTUNE;2.1.5;U;16
                * PROD;KSUITE;2.16.0
                */
                m_Prod = RowParse[1];
                m_Version = RowParse[2];
            }
            else
            {
                // File row layout is Type;Path;MD5;Size;CRC32, e.g. "F;bin\\a.dll;<md5>;1024;1A2B"
                // gives Size 1024 and CRC32 0x1A2B = 6699.
                s_UPDFILEINFO SingleRowInfo = new s_UPDFILEINFO();

                SingleRowInfo.Type = RowParse[0];
                // m_Prod comes from the PROD header, so the header must precede file rows for the
                // "SP_" split to apply. In that case the path must contain a backslash:
                // "EN\\a.dll" gives Lang "EN" and PathFileName "a.dll".
                if (m_Prod.StartsWith("SP_"))
                {   // stip language 
                    
                    SingleRowInfo.Lang = RowParse[1].Split(new char[] { '\\' })[0];
                    SingleRowInfo.PathFileName = RowParse[1].Split(new char[] { '\\' })[1];
                }
                else
                {
                    SingleRowInfo.PathFileName = RowParse[1];
                }
                
                SingleRowInfo.MD5 = RowParse[2];
                // Size is parsed as decimal and CRC32 as hexadecimal; a malformed number throws
                // out of parse_data and out of KSuiteUpdInfo.
                SingleRowInfo.Size = Convert.ToInt32(RowParse[3].Trim(), 10);
                SingleRowInfo.Update = false;
                SingleRowInfo.CRC32 = Convert.ToUInt32(RowParse[4].Trim(), 16);
                FilesList.Add(SingleRowInfo);
            }
        }

        public int KSuiteUpdInfo(ref string Version)
        {
            long len = 0;
            int ret = 0;
            FilesList.Clear();
            try
            {
                // The length probe decides whether to fetch at all: a WebException maps to -10000,
                // and any non-positive length is returned to the caller unchanged.
                len = Wbs.getinfofilelength(m_PrdCat);
            }
            catch(WebException)
            {
                len = -10000;
            }

            if (len <= 0)
                return (int)len;

            // This buffer is replaced by the array returned from getupdinfo; its size does not
            // limit the download.
            byte[] dlFile = new byte[(int)len];
            try
            {
                dlFile = Wbs.getupdinfo(m_PrdCat);
            }
            catch (WebException)
            {
                return (int)LAUNCHERWBSERR.LAUN_ERR_WBS;
            }
            // A one-byte reply is a status code, not file content: 1 maps to LAUN_ERR_WBS (-200),
            // 2 to LAUN_ERR_OPEN_UPD (-102) and 5 to LAUN_ERR_UPD_LOCKED (-105).
            if(dlFile.Length == 1)
            { // an error was found
                switch (dlFile[0]) //trasform byte in ret
                {
                    case 1:
                        ret = (int)LAUNCHERWBSERR.LAUN_ERR_WBS;
                        break;
                    case 2:
                        ret = (int)LAUNCHERWBSERR.LAUN_ERR_OPEN_UPD;
                        break;
                    case 5:
                        ret = (int)LAUNCHERWBSERR.LAUN_ERR_UPD_LOCKED;
                        break;
                }
                return ret;
            }
            MemoryStream UpdFile = new MemoryStream(dlFile, 0, dlFile.Length);
            // The descriptor is read as ASCII text, one line per entry.
            StreamReader updfile = new StreamReader(UpdFile, System.Text.Encoding.ASCII);
            while (!updfile.EndOfStream)
            {
                parse_data(updfile.ReadLine());
            }

            updfile.Close();
            UpdFile.Close();

            // Success requires at least one file row. A header-only descriptor reports version "-"
            // and LAUN_ERR_UPD_EMPTY (-112).
            if (FilesList.Count > 0)
            {//ok
                Version = m_Version.Trim();
                return 0;
            }
            else
            {
                Version = "-";
                return (int)LAUNCHERWBSERR.LAUN_ERR_UPD_EMPTY;
            }
        }
        /// <summary>Downloads a file from the K-Suite update service with segmentation.</summary>
        /// <param name="Section">The section the file belongs to</param>
        /// <param name="PathFileName">The name of the file being downloaded</param>
        /// <param name="Size">Size of file being dowloaded</param>
        /// <param name="dlFile">The array of the file to download</param>
        /// <returns>Returns 0 for a successful download, else LAUNCHERWBSERR.LAUN_ERR_WBS</returns>
        public int DownloadKsuiteFile(string Section, string PathFileName, int Size, ref byte[] dlFile)
        {
            byte[] dlBuff;
            int attempts = 0;
            int start = 0;
            // The caller must supply dlFile already sized to at least Size. A Size of 0 skips the
            // loop and returns 0 without calling the service.
            int CHUNK_SIZE = 1048576;
            string hash = string.Empty;
            MD5Comp MdFiveHash = new MD5Comp();

            while (start < Size)
            {
                // Only the last piece shrinks: for Size 2,500,000 the pieces are 1,048,576,
                // 1,048,576 and 402,848 bytes.
                if ((start + CHUNK_SIZE) > Size)
                {
                    CHUNK_SIZE = Size - start;
                }
                dlBuff = new byte[CHUNK_SIZE];

                try
                {
                    // The service returns the piece together with a hash in the ref parameter,
                    // which the comparison below uses.
                    dlBuff = Wbs.getfile(Section, PathFileName, CHUNK_SIZE, start, ref hash, Size, m_PrdCat);

                    if (dlBuff.Length == 1)
                    {
                        return (int)LAUNCHERWBSERR.LAUN_ERR_WBS; //for error on call
                    }

                    // When the comparison takes this branch, the piece is stored and the offset
                    // advances. Otherwise the same offset is requested again, and a fourth
                    // consecutive rejection returns LAUN_ERR_WBS.
                    if (!MdFiveHash.Compare(dlBuff, hash))
                    {
                        Array.Copy(dlBuff, 0, dlFile, start, dlBuff.Length);
                        attempts = 0;
                        start = start + CHUNK_SIZE;

                        // DownloadedSize holds the running byte offset, while the event reports
                        // only this piece's size.
                        this.DownloadedSize = start;
                        if (PacketDownload != null)
                            PacketDownload(this, new PacketDownloadedEventArgs() { PacketSize = CHUNK_SIZE });
                    }
                    else
                    {
                        attempts++;
                        if (attempts > 3)
                        {
                            return (int)LAUNCHERWBSERR.LAUN_ERR_WBS;
                        }
                    }

                }
                catch (WebException)
                {
                    return (int)LAUNCHERWBSERR.LAUN_ERR_WBS; //for error on call
                }
            }

            return 0;
        }
        #endregion
        
        public List<s_UPDFILEINFO>GetDownloadList()
        {
            return FilesList;
        }
        
        /// <summary>
        /// Passes both values to the service's sfbk call and discards any result.
        /// </summary>
        public void Sfbk(string SN, string Ccd)
        {
            Wbs.sfbk(SN, Ccd);
        }
    }
}
