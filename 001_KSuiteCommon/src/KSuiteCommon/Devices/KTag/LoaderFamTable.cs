using System.Runtime.InteropServices;
using System;
using System.Runtime.CompilerServices;

namespace KSuiteCommon.Devices.KTag
{
    /// <summary>
    /// Instance wrappers around the static StdCall exports of KTagFamTable.dll. All state lives in
    /// the native library and is shared by every instance.
    /// </summary>
    public class LoaderFamTable
    {
        /// <summary>
        /// The DLL is resolved through the normal Windows search order when the first call is made,
        /// not when this class is constructed.
        /// </summary>
        private const string DllName = "KTagFamTable.dll";


        /***************************************************/
        /* PRIVATE DECLARATIONS WITH MARSHALLED PARAMETERS */
        /***************************************************/
        [DllImport(DllName, EntryPoint = "LoaderSetDLLPath_DS", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern
            void LoaderSetDLLPath_DS([MarshalAs(UnmanagedType.LPStr)] string Path);

        /// <summary>
        /// Paths are marshalled as ANSI strings (LPStr) whatever CharSet says, so characters
        /// outside the system code page are lost.
        /// </summary>
        [DllImport(DllName, EntryPoint = "LoaderSetDBDataPath", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern
            void LoaderSetDBDataPath([MarshalAs(UnmanagedType.LPStr)] string Path);

        [DllImport(DllName, EntryPoint = "LoaderGetCount", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern
            int LoaderGetCount(int ModeID);

        [DllImport(DllName, EntryPoint = "LoaderGetData", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern
            void LoaderGetData(int ModeID,
                               int Index,
                               ref s_L_TABLEDATA pLTD);

        [DllImport(DllName, EntryPoint = "LoaderGetDataByPlugIn", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern
            void LoaderGetDataByPlugIn(int ModeID,
                                       int ID,
                                       ref s_L_TABLEDATA pLTD);

        [DllImport(DllName, EntryPoint = "LoaderEnableProtocols", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern
            void LoaderEnableProtocols();

        /// <summary>
        /// A bool return is marshalled by default as a 4-byte Win32 BOOL.
        /// </summary>
        [DllImport(DllName, EntryPoint = "LoaderIsProtocolEnabled", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern
            bool LoaderIsProtocolEnabled(int ModeID, int Protocol);

        [DllImport(DllName, EntryPoint = "LoaderLoadTables", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern
            int LoaderLoadTables([MarshalAs(UnmanagedType.LPStr)] string Release);

        [DllImport(DllName, EntryPoint = "LoaderLoadTable", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern
            int LoaderLoadTable(int ModeID,
                                int ColumnIndex,
                                [MarshalAs(UnmanagedType.LPStr)] string Release);

        [DllImport(DllName, EntryPoint = "LoaderToolsPresent", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern bool LoaderToolsPresent();


        /// <summary>
        /// The abilitation flags cross as a byte array, one byte per flag.
        /// </summary>
        [DllImport(DllName, EntryPoint = "LoaderAddPlugIn", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern bool LoaderAddPlugIn(byte[] pInfo, byte[] Abilitations);

        [DllImport(DllName, EntryPoint = "LoaderSearchFamTable", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int LoaderSearchFamTable(int ModeID, int PlugIn, out IntPtr pFamTable);

        [DllImport(DllName, EntryPoint = "LoaderDescOfProtocol", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern void LoaderDescOfProtocol(int ModeID, int PlugIn, byte[] Desc);

        [DllImport(DllName, EntryPoint = "LoaderGetPlugInList", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int LoaderGetPlugInList(int TableID, int[] PlugInID);

        [DllImport(DllName, EntryPoint = "LoaderGetPlugInByMicro", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int LoaderGetPlugInByMicro(int ModeID, int MicroID, int[] PlugInID);

        [DllImport(DllName, EntryPoint = "LoaderGetPlugInByHW", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int LoaderGetPlugInByHW(int ModeID, int MicroID, int ExtFlashID, int[] PlugInID);

        [DllImport(DllName, EntryPoint = "LoaderDescOfChips", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern void LoaderDescOfChips(ref LoaderDefs.s_LF pLF, byte[] MicroDesc, byte[] FlashDesc, byte[] EEPROMDesc);

        [DllImport(DllName, EntryPoint = "LoaderSizeOfChips", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern void LoaderSizeOfChips(ref LoaderDefs.s_LF pLF, ref int MicroSize, ref int FlashSize, ref int EEPROMSize);

        /// <summary>
        /// Mod is passed as an array, so changes the native code makes to its contents are seen by
        /// the caller.
        /// </summary>
        [DllImport(DllName, EntryPoint = "LoaderCalcolaChecksum", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int LoaderCalcolaChecksum(byte[] Mod, byte[] Ori, int ModLength, bool RequestModfiy, ref LoaderDefs.s_LF pLF, bool Patch);

        [DllImport(DllName, EntryPoint = "LoaderCalcolaRSA", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int LoaderCalcolaRSA(byte[] Mod, int ModLength, bool RequestModfiy, ref LoaderDefs.s_LF pLF);

        [DllImport(DllName, EntryPoint = "LoaderCheckNeedOri", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int LoaderCheckNeedOri(int Formula, byte[] Mod, int ModLength);

        [DllImport(DllName, EntryPoint = "LoaderPatchEDC17VOLVO", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int LoaderPatchEDC17VOLVO(byte[] Mod, int ModLength);

        /*******************/
        /* PUBLIC BINDINGS */
        /*******************/
        public void LOADERSetDsDllPath(string Path)
        {
            LoaderSetDLLPath_DS(Path);
        }
        public void LOADERSetDbPath(string Path)
        {
            LoaderSetDBDataPath(Path);
        }
        public int LOADERGetCount(int ModeID)
        {
            return LoaderGetCount(ModeID);
        }
        public void LOADERGetData(int ModeID, int Index, ref s_L_TABLEDATA pLTD)
        {
            LoaderGetData(ModeID, Index, ref pLTD);
        }
        public void LOADERGetDataByPlugIn(int ModeID, int ID, ref s_L_TABLEDATA pLTD)
        {
            LoaderGetDataByPlugIn(ModeID, ID, ref pLTD);
        }
        public void LOADEREnableProtocols()
        {
            LoaderEnableProtocols();
        }
        public bool LOADERIsProtocolEnabled(int ModeID, int Protocol)
        {
            return LoaderIsProtocolEnabled(ModeID, Protocol);
        }
        public int LOADERLoadTable(int ModeID, int ColumnIndex, string Release)
        {
            return LoaderLoadTable(ModeID, ColumnIndex, Release);
        }
        public int LOADERLoadTables(string Release)
        {
            return LoaderLoadTables(Release);
        }
        public bool LOADERToolsPresent()
        {
            return LoaderToolsPresent();
        }

        public bool LOADERAddPlugIn(byte[] pInfo, bool[] Abilitations)
        {
            if (Abilitations != null)
            {
                // Each bool becomes byte 1 or 0; for example, {true,false} becomes {1,0}.
                byte[] pAbilitations = new byte[Abilitations.Length];

                for (int k = 0; k < Abilitations.Length; k++)
                    pAbilitations[k] = Convert.ToByte(Abilitations[k]);

                return LoaderAddPlugIn(pInfo, pAbilitations);
            }
            else
                return false;
        }

        public int LOADERGetPlugInList(int TableID, out int[] PlugInID)
        {
            int iRet = 0;
            // The native call writes into a fixed buffer of 1024 ints; a larger count would write
            // past its end.
            int[] tmp = new int[1024];

            iRet = LoaderGetPlugInList(TableID, tmp);

            if (iRet > 0)
            {
                PlugInID = new int[iRet];
                Array.Copy(tmp, 0, PlugInID, 0, iRet);
            }
            else
                PlugInID = null;

            return iRet;
        }

        public int LOADERGetPlugInByMicro(int ModeID, int MicroID, out int[] PlugInID)
        {
            int iRet = 0;
            int[] tmp = new int[1024];

            iRet = LoaderGetPlugInByMicro(ModeID, MicroID, tmp);

            if (iRet > 0)
            {
                PlugInID = new int[iRet];
                Array.Copy(tmp, 0, PlugInID, 0, iRet);
            }
            else
                PlugInID = null;

            return iRet;
        }

        public int LOADERGetPlugInByHW(int ModeID, int MicroID, int ExtFlashID, ref int[] PlugInID)
        {
            int iRet = 0;
            int[] tmp = new int[1024];

            iRet = LoaderGetPlugInByHW(ModeID, MicroID, ExtFlashID, tmp);

            if (iRet > 0)
            {
                PlugInID = new int[iRet];
                Array.Copy(tmp, 0, PlugInID, 0, iRet);
                // Only this lookup sorts its result in ascending order; the other plug-in lists
                // keep the native order.
                Array.Sort(PlugInID);
            }
            else
                PlugInID = null;

            return iRet;
        }

        public void LOADERDescOfProtocol(int ModeID, int PlugIn, ref string Desc)
        {
            // The native code writes a NUL-terminated string into a 1024-byte buffer. Trailing
            // NULs and whitespace are trimmed, and bytes are decoded with the ANSI code page.
            byte[] ByteDesc = new byte[1024];

            LoaderDescOfProtocol(ModeID, PlugIn, ByteDesc);

            Desc = System.Text.Encoding.Default.GetString(ByteDesc).Trim('\0').Trim();
        }

        public int LOADERSearchFamTable(int ModeID, int PlugIn, ref LoaderDefs.s_LF pFamTable)
        {
            int iRet = 0;
            IntPtr hFamTable = IntPtr.Zero;

            // Always true at this point, since iRet is initialised to 0.
            if (iRet == 0)
            {
                iRet = LoaderSearchFamTable(ModeID, PlugIn, out hFamTable);

                if (iRet == 0)
                {
                    if (hFamTable != IntPtr.Zero)
                        pFamTable = (LoaderDefs.s_LF)Marshal.PtrToStructure(hFamTable, typeof(LoaderDefs.s_LF));
                    else
                        iRet = 1;
                }
            }

            return iRet;
        }

        public void LOADERDescOfChips(ref LoaderDefs.s_LF pLF, ref string MicroDesc, ref string FlashDesc, ref string EEPROMDesc)
        {
            byte[] ByteMicroDesc = new byte[1024];
            byte[] ByteFlashDesc = new byte[1024];
            byte[] ByteEEPROMDesc = new byte[1024];

            LoaderDescOfChips(ref pLF, ByteMicroDesc, ByteFlashDesc, ByteEEPROMDesc);

            MicroDesc = System.Text.Encoding.Default.GetString(ByteMicroDesc).Trim('\0').Trim();
            FlashDesc = System.Text.Encoding.Default.GetString(ByteFlashDesc).Trim('\0').Trim();
            EEPROMDesc = System.Text.Encoding.Default.GetString(ByteEEPROMDesc).Trim('\0').Trim();
        }

        public void LOADERSizeOfChips(ref LoaderDefs.s_LF pLF, ref int MicroSize, ref int FlashSize, ref int EEPROMSize)
        {
            LoaderSizeOfChips(ref pLF, ref MicroSize, ref FlashSize, ref EEPROMSize);
        }

        public int LOADERCalcolaChecksum(byte[] Mod, byte[] Ori, int ModLength, bool RequestModfiy, LoaderDefs.s_LF pLF, bool Patch)
        {
            // pLF is taken by value here, so any changes the native code makes to it are not
            // returned to the caller, unlike LOADERCalcolaRSA.
            return LoaderCalcolaChecksum(Mod, Ori, ModLength, RequestModfiy, ref pLF, Patch);
        }

        public int LOADERCalcolaRSA(byte[] Mod, int ModLength, bool RequestModfiy, ref LoaderDefs.s_LF pLF)
        {
            return LoaderCalcolaRSA(Mod, ModLength, RequestModfiy, ref pLF);
        }

        public int LOADERCheckNeedOri(int Formula, byte[] Mod, int ModLength)
        {
            return LoaderCheckNeedOri(Formula, Mod, ModLength);
        }

        public int LOADERPatchEDC17VOLVO(byte[] Mod, int ModLength)
        {
            return LoaderPatchEDC17VOLVO(Mod, ModLength);
        }  
    }
}
