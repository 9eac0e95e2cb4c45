/*
 * Wraps the native KessV2FamTable library for managed callers. Private P/Invoke declarations bind
 * the native entry points, and public instance methods with a KESS prefix forward to them. Most
 * wrappers pass arguments and results straight through. The rest add marshaling: they turn fixed
 * byte buffers into strings, copy structures or buffers that the native code returns by pointer
 * into managed objects, and turn a bool array into bytes. The class holds no state of its own, so
 * any shared state lives in the native library.
 */
using System;
using System.Runtime.InteropServices;

namespace KSuiteCommon.Devices.Kess
{
    public class KessFamTable
    {
        /// <summary>
        /// Every declaration below binds to this library name, so Windows must find the DLL through
        /// its normal search when the first call is made; a missing file surfaces as
        /// DllNotFoundException at that call, not when the class is constructed.
        /// </summary>
        private const string DllName = "KessV2FamTable.dll";

        #region Database functions

        /// <summary>
        /// MarshalAs LPStr on string parameters overrides CharSet.Auto, so paths and other strings
        /// in these declarations reach the native side as single-byte ANSI text.
        /// </summary>
        [DllImport(DllName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern void KessSetDLLPath_DS([MarshalAs(UnmanagedType.LPStr)] string Path);

        [DllImport(DllName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern void KessSetDBDataPath([MarshalAs(UnmanagedType.LPStr)] string Path);

        [DllImport(DllName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int KessGetCount(int ModeID);

        /// <summary>
        /// The native side writes into the caller's array, so the caller must allocate PlugInID
        /// large enough beforehand; the marshaler does not grow it.
        /// </summary>
        [DllImport(DllName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int KessGetPlugInList(int TableID, int BootID, int[] PlugInID);

        [DllImport(DllName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int KessGetUtilityList(int TableID, int[] BootID);

        [DllImport(DllName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern bool KessGetPlugInDesc(int TableID, int BootID, int PlugInID,
            byte[] Desc);

        /// <summary>
        /// The structure is passed by reference, so the native code fills the caller's
        /// s_K_TABLEDATA in place; Index selects by position, while KessGetDataByID selects by ID.
        /// </summary>
        [DllImport(DllName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern void KessGetData(int ModeID, int Index, ref s_K_TABLEDATA KTD);

        [DllImport(DllName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern void KessGetDataByID(int ModeID, int ID, ref s_K_TABLEDATA KTD);

        [DllImport(DllName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int KessLoadHelpList(int KessFam,
            [MarshalAs(UnmanagedType.LPStr)] string LNG, byte[] FileList);
        [DllImport(DllName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int KessLoadHelpDesc(int KessFam,
            [MarshalAs(UnmanagedType.LPStr)] string LNG, [MarshalAs(UnmanagedType.LPStr)] string FileName,
            byte[] FileDesc);

        [DllImport(DllName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern bool KessIsProtocolEnabled(int ModeID, int Protocol);

        [DllImport(DllName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern bool KessIsHelpEnabled(int ModeID, int Protocol);

        [DllImport(DllName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int KessGeniusFamFromKessFam(int ModeID, int KessFam);

        /// <summary>
        /// The native code hands back only a pointer through pFamTable; the managed wrapper copies
        /// the data it points to.
        /// </summary>
        [DllImport(DllName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int KessSearchFamTable(int GeniusFam,
            ref IntPtr pFamTable);

        [DllImport(DllName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int KessSearchBlockTable(int GeniusFam, ref IntPtr pBlockTable);

        [DllImport(DllName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int KessLoadTable(int ModeID, int SortColumn, bool isSlave,
            [MarshalAs(UnmanagedType.LPStr)] string Release);
        [DllImport(DllName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int KessLoadTables(bool isSlave,
            [MarshalAs(UnmanagedType.LPStr)] string Release);

        [DllImport(DllName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int KessSetFamABL(byte[] Abilitations);

        [DllImport(DllName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern bool KessExtrasPresent();

        [DllImport(DllName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern bool KessToolsPresent();

        [DllImport(DllName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int KessModeOfKessFam(int KessFam);

        #endregion

        #region Import/Export functions

        [DllImport(DllName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int KessCheckNeedOri(int KessFam, byte[] FileData, int FileSize);

        /// <summary>
        /// DestBuffer comes back as a native pointer and DestSize as its length; KESSImport and
        /// KESSExport copy from that pointer into a managed array.
        /// </summary>
        [DllImport(DllName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int KessImport(ref KESSDefs.s_KF pKF, ref KESSDefs.s_KB pKB, int PlugIn,
            byte[] FileData, int FileSize, byte[] OriData, int OriSize,
            out IntPtr DestBuffer, ref Int32 DestSize);

        /// <summary>
        /// Export takes the block table as a bare array of s_BKTAB rather than the whole s_KB
        /// structure that Import takes.
        /// </summary>
        [DllImport(DllName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int KessExport(ref KESSDefs.s_KF pKF, KESSDefs.s_BKTAB[] pBT, int PlugIn,
            byte[] FileData, int FileSize, out IntPtr DestBuffer, ref Int32 DestSize);

        #endregion

        #region Wrapper Functions

        public void KESSSetDLLPath_DS(string Path)
        {
            KessSetDLLPath_DS(Path);
        }

        public void KESSSetDBDataPath(string Path)
        {
            KessSetDBDataPath(Path);
        }

        public int KESSGetCount(int ModeID)
        {
            return KessGetCount(ModeID);
        }

        public int KESSGetPlugInList(int TableID, int BootID, int[] PlugInID)
        {
            return KessGetPlugInList(TableID, BootID, PlugInID);
        }

        public int KESSGetUtilityList(int TableID, int[] BootID)
        {
            return KessGetUtilityList(TableID, BootID);
        }

        /// <summary>
        /// The native code writes a NUL-terminated string into a 1024-byte buffer, decoded with the
        /// ANSI code page; the same holds for the help list and description below.
        /// </summary>
        public bool KESSGetPlugInDesc(int TableID, int BootID, int PlugInID, ref string Desc)
        {
            byte[] ByteDesc = new byte[1024];
            bool retValue = KessGetPlugInDesc(TableID, BootID, PlugInID, ByteDesc);
            // Desc is reassigned even when the native call returns false; the buffer starts
            // zero-filled, so if nothing was written the result is an empty string.
            Desc = System.Text.Encoding.Default.GetString(ByteDesc).TrimEnd('\0');
            return retValue;
        }

        public void KESSGetData(int ModeID, int Index, ref s_K_TABLEDATA KTD)
        {
            KessGetData(ModeID, Index, ref KTD);
        }

        public void KESSGetDataByID(int ModeID, int ID, ref s_K_TABLEDATA KTD)
        {
            KessGetDataByID(ModeID, ID, ref KTD);
        }

        public int KESSLoadHelpList(int KessFam, string LNG, ref string FileList)
        {
            byte[] ByteList = new byte[1024];
            int retValue = KessLoadHelpList(KessFam, LNG, ByteList);
            // As with the description above, FileList is overwritten whatever retValue is, and
            // retValue is passed back unchanged.
            FileList = System.Text.Encoding.Default.GetString(ByteList).TrimEnd('\0');
            return retValue;
        }

        public int KESSLoadHelpDesc(int KessFam, string LNG, string FileName, ref string FileDesc)
        {
            byte[] ByteDesc = new byte[1024];
            int retValue = KessLoadHelpDesc(KessFam, LNG, FileName, ByteDesc);
            FileDesc = System.Text.Encoding.Default.GetString(ByteDesc).TrimEnd('\0');
            return retValue;
        }

        public bool KESSIsProtocolEnabled(int ModeID, int Protocol)
        {
            return KessIsProtocolEnabled(ModeID, Protocol);
        }

        public bool KESSIsHelpEnabled(int ModeID, int Protocol)
        {
            return KessIsHelpEnabled(ModeID, Protocol);
        }

        public int KESSGeniusFamFromKessFam(int ModeID, int KessFam)
        {
            return KessGeniusFamFromKessFam(ModeID, KessFam);
        }

        /// <summary>
        /// Returns the native result code; on a negative value FamTable is left exactly as the
        /// caller passed it, while zero or more means it now holds a copy of the native entry.
        /// </summary>
        public int KESSSearchFamTable(int GeniusFam, ref KESSDefs.s_KF FamTable)
        {
            int retValue = 0;
            IntPtr pKF = IntPtr.Zero;
            retValue = KessSearchFamTable(GeniusFam, ref pKF);
            if (retValue >= 0)
            {
                // PtrToStructure copies the fields into a new managed value, so later changes on
                // the native side do not show up in FamTable.
                FamTable = (KESSDefs.s_KF)Marshal.PtrToStructure(pKF, typeof(KESSDefs.s_KF));
            }
            return retValue;
        }

        /// <summary>
        /// Follows the same pattern as KESSSearchFamTable, but for the block table of the same
        /// GeniusFam.
        /// </summary>
        public int KESSSearchBlockTable(int GeniusFam, ref KESSDefs.s_KB BlockTable)
        {
            int retValue = 0;
            IntPtr pKB = IntPtr.Zero;
            retValue = KessSearchBlockTable(GeniusFam, ref pKB);
            if (retValue >= 0)
            {
                BlockTable = (KESSDefs.s_KB)Marshal.PtrToStructure(pKB, typeof(KESSDefs.s_KB));
            }
            return retValue;
        }

        public int KESSLoadTable(int ModeID, int SortColumn, bool isSlave, string Release)
        {
            return KessLoadTable(ModeID, SortColumn, isSlave, Release);
        }

        public int KESSLoadTables(bool isSlave, string Release)
        {
            return KessLoadTables(isSlave, Release);
        }

        public void KESSSetFamABL(bool[] Abilitations)
        {
            // Each bool becomes one byte, 1 for true and 0 for false, so {true, false, true} is
            // sent as {1, 0, 1}; no length is passed to the native side, and a null array makes
            // ConvertAll throw ArgumentNullException.
            byte[] bTmp = Array.ConvertAll<bool, byte>(Abilitations, b => b == false ? (byte)0 : (byte)1);

            KessSetFamABL(bTmp);
        }

        public bool KESSExtrasPresent()
        {
            return KessExtrasPresent();
        }

        public bool KESSToolsPresent()
        {
            return KessToolsPresent();
        }

        public int KESSModeOfKessFam(int KessFam)
        {
            return KessModeOfKessFam(KessFam);
        }

        public int KESSCheckNeedOri(int KessFam, byte[] FileData, int FileSize)
        {
            return KessCheckNeedOri(KessFam, FileData, FileSize);
        }
        
        /// <summary>
        /// Result codes: 0 with a non-null buffer yields a DestBuffer of iSize bytes; 0 with a null
        /// pointer becomes -1 with DestBuffer null; any other native code is returned as is, with
        /// DestBuffer null. For example, a native return of 0 with iSize 512 gives a 512-byte
        /// array.
        /// </summary>
        public int KESSImport(KESSDefs.s_KF pKF, KESSDefs.s_KB pKB, int PlugIn, 
            byte[] FileData, int FileSize, byte[] OriData, int OriSize, out byte[] DestBuffer)
        {
            int retValue = 0;
            IntPtr pDestBuffer = IntPtr.Zero;
            // iSize starts at 0 and is passed by ref so the native call can set the length that
            // sizes the managed copy.
            int iSize = 0;

            retValue = KessImport(ref pKF, ref pKB, PlugIn, FileData, FileSize, OriData, OriSize, out pDestBuffer, ref iSize);
            if (retValue == 0)
            {
                if (pDestBuffer != IntPtr.Zero)
                {
                    DestBuffer = new byte[iSize];
                    // Marshal.Copy copies iSize bytes out of native memory into the managed array;
                    // the native pointer itself is not kept.
                    Marshal.Copy(pDestBuffer, DestBuffer, 0, iSize);
                }
                else
                {
                    // A success code with no buffer is treated as failure, so a caller that checks
                    // only for 0 never receives a null DestBuffer.
                    DestBuffer = null;
                    retValue = -1;
                }
            }
            else
            {
                DestBuffer = null;
            }

            return retValue;
        }

        /// <summary>
        /// Handles result codes and buffer copying the same way as KESSImport, but takes no
        /// original data and sends only pKB.BlockTable to the native side.
        /// </summary>
        public int KESSExport(KESSDefs.s_KF pKF, KESSDefs.s_KB pKB, int PlugIn,
            byte[] FileData, int FileSize, out byte[] DestBuffer)
        {
            int retValue = 0;
            IntPtr pDestBuffer = IntPtr.Zero;
            int iSize = 0;

            retValue = KessExport(ref pKF, pKB.BlockTable, PlugIn, FileData, FileSize, out pDestBuffer, ref iSize);
            if (retValue == 0)
            {
                if (pDestBuffer != IntPtr.Zero)
                {
                    DestBuffer = new byte[iSize];
                    Marshal.Copy(pDestBuffer, DestBuffer, 0, iSize);
                }
                else
                {
                    DestBuffer = null;
                    retValue = -1;
                }
            }
            else
            {
                DestBuffer = null;
            }

            return retValue;
        }

        #endregion

    }
}
