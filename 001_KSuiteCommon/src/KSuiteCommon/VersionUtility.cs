using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.IO;
using System.Windows.Forms;
using KSuiteService;

namespace KSuiteCommon
{
    public class VersionUtility
    {
        /// <summary>
        /// Return current assembly version with the format X.X.X
        /// </summary>
        /// <param name="Current"></param>
        /// <returns></returns>
        static public string GetCurrentVersion(Assembly Current)
        {
            Version version = Current.GetName().Version;
            // Minor and build are zero-padded to two digits, so 3.2.5 gives "3.02.05".
            return version.Major + "." + String.Format("{0:00}", version.Minor) + "." + String.Format("{0:00}", version.Build);
        }
        static public string GetCurrentVersionWithRevision(Assembly Current)
        {
            Version version = Current.GetName().Version;
            return version.Major + "." + String.Format("{0:00}", version.Minor) + "." + version.Build + "."
                + version.Revision;
        }
        static public string GetCurrentVersionAlphabetical(Assembly Current)
        {
            string[] AlphabetString = { "a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k", "l", "m", "n", "o", "p", "q", "r", "s", "t", "u", "v", "w", "x", "y", "z" };
            Version version = Current.GetName().Version;
            // Build 0 adds no letter, 1 adds "a" and 3 adds "c", so 3.2.3 gives "3.02c". A build
            // above 26 throws IndexOutOfRangeException.
            return version.Major + "." + String.Format("{0:00}", version.Minor) +
                (version.Build == 0 ? "" : AlphabetString[version.Build - 1]);
        }
        /// <summary>
        /// Convert the update resource information to a comparable version value
        /// </summary>
        /// <param name="DatabankVersion"></param>
        /// <param name="LocalVersion"></param>
        /// <returns></returns>
        static public int ConvertVersionToCheckDownload(string DatabankVersion, string LocalVersion)
        {
            //remove highest level revision. Vers datatheque 3.2 & local 3.20.X is the same version
            LocalVersion = LocalVersion.Substring(0, LocalVersion.LastIndexOf("."));
            // E.g. "3.20.5" becomes "3.20" above, then "320" here and "0320" below. LocalVersion
            // needs at least one dot, or Substring throws.
            LocalVersion = LocalVersion.Replace(".", "");
            if (LocalVersion.Length == 3) LocalVersion = "0" + LocalVersion;//3.1 == 03.1
            // Plain culture-sensitive string compare, not numeric. The result is negative, zero or
            // positive as DatabankVersion sorts before, equal to or after LocalVersion.
            return String.Compare(DatabankVersion, LocalVersion);
        }
        /// <summary>
        /// Compare the Checksum file correspondant from databank and current file version
        /// </summary>
        /// <param name="FileToCheck"></param>
        /// <returns></returns>
        static public bool VerifyingMD5ToCheckDownload(s_UPDFILEINFO FileToCheck)
        {
            // Returns false only when the file exists and its checksum differs from
            // FileToCheck.MD5. A missing file, a match or any exception gives true.
            MD5COMPUTE.MD5Comp MD5Checksum = new MD5COMPUTE.MD5Comp();

            try
            {
                byte[] downloadedBytes = null;
                string FolderApp = Application.StartupPath;
                // An empty Folder means the file sits directly under the startup path.
                if (!FileToCheck.Folder.Equals("")) FolderApp = Path.Combine(Application.StartupPath, FileToCheck.Folder);
                if (File.Exists(Path.Combine(FolderApp, FileToCheck.PathFileName)))
                {
                    downloadedBytes = File.ReadAllBytes(Path.Combine(FolderApp, FileToCheck.PathFileName));
                }
                else
                {
                    return true;//adding file
                }
                if (MD5Checksum.Compare(downloadedBytes, FileToCheck.MD5)) return true;//same = no (re)download
            }
            catch (Exception)
            {
                return true; //or unknown version
            }
            
            return false;
        }
        /// <summary>
        /// Comparing version (X.X.X) 
        /// </summary>
        /// <param name="i_version"></param>
        /// <param name="i_referenceVersion"></param>
        /// <param name="i_sameVersionToo"></param>
        /// <returns></returns>
        public static bool IsVersionHigherThan(string i_version, string i_referenceVersion, bool i_sameVersionToo = false)
        {
            // Only the segments both strings share are compared, so "1.2" against "1.2.5" counts
            // as equal and returns i_sameVersionToo.
            string[] VersionsWithoutDots = i_version.Split('.');
            string[] ReferenceVersionsWithoutDots = i_referenceVersion.Split('.');
            for (int i = 0; i < VersionsWithoutDots.Length && i < ReferenceVersionsWithoutDots.Length; i++)
            {
                // Segments parse as numbers, so "3.10" is higher than "3.9". A non-numeric or
                // negative segment throws.
                uint iVersion = uint.Parse(VersionsWithoutDots[i]);
                uint iReferenceVersion = uint.Parse(ReferenceVersionsWithoutDots[i]);
                if (iVersion > iReferenceVersion) return true;
                else if (iVersion < iReferenceVersion) return false;
                //continue if same.
            }
            //here we are same as the 100% compared version number
            return i_sameVersionToo;
        }
        public static bool IsSameVersionAs(string i_version, string i_referenceVersion)
        {
            string[] VersionsWithoutDots = i_version.Split('.');
            string[] ReferenceVersionsWithoutDots = i_referenceVersion.Split('.');
            // Segment counts must match. After that, "1.02" equals "1.2" since each segment is
            // parsed as a number.
            if (VersionsWithoutDots.Length != ReferenceVersionsWithoutDots.Length) return false;
            for (int i = 0; i < VersionsWithoutDots.Length && i < ReferenceVersionsWithoutDots.Length; i++)
            {
                uint iVersion = uint.Parse(VersionsWithoutDots[i]);
                uint iReferenceVersion = uint.Parse(ReferenceVersionsWithoutDots[i]);
                if (iVersion != iReferenceVersion) return false;
            }
            //here we are same as the 100% compared version number
            return true;
        }
    }
}
