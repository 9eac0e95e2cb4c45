using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using KSuiteCommon;

namespace KTAGCommunication
{
    /// <summary>
    /// Thin wrapper over the native loader library. Most methods pass their arguments straight
    /// through and return the native status code unchanged; those that receive a native buffer copy
    /// it into a managed array.
    /// </summary>
    public class KTAGCommunication
    {
        #region DLL Import
        /// <summary>
        /// Resolved by file name on the first call into it, so a missing library surfaces as
        /// DllNotFoundException then, not at construction.
        /// </summary>
        private const string DllFileName = "LoaderCommand.dll";

        [DllImport(DllFileName, EntryPoint = "LOADER_Connect", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_Connect();

        [DllImport(DllFileName, EntryPoint = "LOADER_ConnectID", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_ConnectID(UInt32 LocationID);

        [DllImport(DllFileName, EntryPoint = "LOADER_Disconnect", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_Disconnect();

        [DllImport(DllFileName, EntryPoint = "LOADER_Reset", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_Reset();

        [DllImport(DllFileName, EntryPoint = "LOADER_Info", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_Info(ref s_DeviceInfo Info);

        [DllImport(DllFileName, EntryPoint = "LOADER_SetDateTime", CharSet = CharSet.Auto)]
        private static extern void LOADER_SetDateTime();

        [DllImport(DllFileName, EntryPoint = "LOADER_WaitForFirmware", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_WaitForFirmware(Int32 Seconds);

        [DllImport(DllFileName, EntryPoint = "LOADER_Purge", CharSet = CharSet.Auto)]
        private static extern void LOADER_Purge();

        /// <summary>
        /// pSize is passed as given and never checked against pSign.Length, so callers must keep
        /// the two in step.
        /// </summary>
        [DllImport(DllFileName, EntryPoint = "LOADER_GetSign", CharSet = CharSet.Auto)]
        private static extern void LOADER_GetSign(byte[] pSign, uint pSize, uint Seed);

        [DllImport(DllFileName, EntryPoint = "LOADER_CertPresent", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_CertPresent();

        /// <summary>
        /// The out pointers in these imports point to native memory; the wrappers copy from them
        /// and never free them.
        /// </summary>
        [DllImport(DllFileName, EntryPoint = "LOADER_GetCertD1", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_GetCertD1(UInt16 Mode, out IntPtr pCertD1, ref UInt32 SizeD1, Int32 TransIter, Int32 Index);

        [DllImport(DllFileName, EntryPoint = "LOADER_GetCertD2", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_GetCertD2(UInt16 Mode, byte[] pCertS1, UInt32 SizeS1, out IntPtr pCertD2, ref UInt32 SizeD2, Int32 TransIter, Int32 Index);

        [DllImport(DllFileName, EntryPoint = "LOADER_CloseCert", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_CloseCert(UInt16 Mode, byte[] pCertS2, UInt32 SizeS2, Int32 TransIter, Int32 Index);

        [DllImport(DllFileName, EntryPoint = "LOADER_ServerExchangeDataIn", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_ServerExchangeDataIn(out IntPtr pBuf, ref UInt32 bufSize);

        [DllImport(DllFileName, EntryPoint = "LOADER_ServerExchangeDataOut", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_ServerExchangeDataOut(byte[] pBuf, UInt32 bufSize);

        [DllImport(DllFileName, EntryPoint = "LOADER_ServerExchangeWait", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_ServerExchangeWait();

        [DllImport(DllFileName, EntryPoint = "LOADER_GetCounterABL", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_GetCounterABL(ref byte MaxCount, ref byte TotalCount);

        [DllImport(DllFileName, EntryPoint = "LOADER_GetAbilitationsABL", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_GetAbilitationsABL(byte[] Abilitations, UInt32 Size);

        [DllImport(DllFileName, EntryPoint = "LOADER_GetContractsABL", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_GetContractsABL(ref UInt16 Contracts);

        [DllImport(DllFileName, EntryPoint = "LOADER_UpdateABL", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_UpdateABL(byte[] ABL, Int32 Size);

        [DllImport(DllFileName, EntryPoint = "LOADER_ExportABL", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_ExportABL();

        [DllImport(DllFileName, EntryPoint = "LOADER_UpdateTOS", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_UpdateTOS(byte[] pTOS, uint TosSize);

        /// <summary>
        /// MarshalAs LPStr overrides CharSet.Auto, so fwName and fwExt always reach the library as
        /// ANSI strings.
        /// </summary>
        [DllImport(DllFileName, EntryPoint = "LOADER_UpdateProtocol", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_UpdateProtocol([MarshalAs(UnmanagedType.LPStr)] string fwName,
            [MarshalAs(UnmanagedType.LPStr)] string fwExt,
            byte[] pFile, Int32 FileSize);

        [DllImport(DllFileName, EntryPoint = "LOADER_DownloadReport", CharSet = CharSet.Auto)]
        private static extern void LOADER_DownloadReport(out IntPtr pReport, ref Int32 Size);

        [DllImport(DllFileName, EntryPoint = "LOADER_ImportBackup", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_ImportBackup(byte[] pBackup, Int32 Size);

        [DllImport(DllFileName, EntryPoint = "LOADER_ExportIndex", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_ExportIndex();

        [DllImport(DllFileName, EntryPoint = "LOADER_DLExportSection", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_DLExportSection(byte Section, out IntPtr pSection, ref UInt32 Size);

        [DllImport(DllFileName, EntryPoint = "LOADER_ECUInfo", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_ECUInfo(Int32 Mode, ref s_LOADER_IDFILE IDFile);

        /// <summary>
        /// A bool return is marshalled by default as a 4-byte Win32 BOOL, unlike the Int32 status
        /// codes of the other calls.
        /// </summary>
        [DllImport(DllFileName, EntryPoint = "LOADER_GetFirstPlugin", CharSet = CharSet.Auto)]
        private static extern bool LOADER_GetFirstPlugin();

        [DllImport(DllFileName, EntryPoint = "LOADER_GetNextPlugin", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_GetNextPlugin(out IntPtr pInfo, ref UInt32 InfoSize);

        [DllImport(DllFileName, EntryPoint = "LOADER_LoadMicroLib", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_LoadMicroLib();

        /// <summary>
        /// Timeout is passed by ref, so the library can update it, and the caller's variable holds
        /// that value afterwards.
        /// </summary>
        [DllImport(DllFileName, EntryPoint = "LOADER_WaitMessageToSW", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_WaitMessageToSW(ref UInt32 Timeout);

        /// <summary>
        /// StatusNr, Timeout and MessageSize are by ref for the same reason: their values after the
        /// call come from the library.
        /// </summary>
        [DllImport(DllFileName, EntryPoint = "LOADER_CallFamilyFnc", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_CallFamilyFnc(Int32 Fnc, Int32 Type, ref UInt32 StatusNr, ref UInt32 Timeout,
            out IntPtr pMessage, ref UInt32 MessageSize);

        [DllImport(DllFileName, EntryPoint = "LOADER_ConnectECU", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_ConnectECU();

        [DllImport(DllFileName, EntryPoint = "LOADER_DisconnectECU", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_DisconnectECU();

        [DllImport(DllFileName, EntryPoint = "LOADER_SetMode", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_SetMode(Int32 Mode);

        [DllImport(DllFileName, EntryPoint = "LOADER_IdentifyMicro", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_IdentifyMicro(ref TD_MICRO_INFO InfoMicro);

        [DllImport(DllFileName, EntryPoint = "LOADER_IdentifyExtFlash", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_IdentifyExtFlash(ref TD_EXTFLASH_INFO InfoExtFlash);

        [DllImport(DllFileName, EntryPoint = "LOADER_IdentifyPlugin", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_IdentifyPlugin(byte Mode, ref UInt16 Plugin);

        [DllImport(DllFileName, EntryPoint = "LOADER_IDSERROR", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_IDSERROR(Int32 Error);

        [DllImport(DllFileName, EntryPoint = "LOADER_SetPlugin", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_SetPlugin(UInt16 ProtocolCode, UInt16 Plugin);

        [DllImport(DllFileName, EntryPoint = "LOADER_WriteMicro", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_WriteMicro(byte[] pMicro, Int32 MicroSize, byte[] pDiag, Int32 DiagSize);

        [DllImport(DllFileName, EntryPoint = "LOADER_WriteFlash", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_WriteFlash(byte[] pFlash, Int32 FlashSize);

        [DllImport(DllFileName, EntryPoint = "LOADER_WriteEeprom", CharSet = CharSet.Auto)]
        private static extern Int32 LOADER_WriteEeprom(byte[] pEeprom, Int32 EepromSize);
        #endregion DLL Import

        #region Loader DLL Structures
        [Serializable]
        [StructLayout(LayoutKind.Sequential)]
        public struct s_DeviceInfo
        {
            /// <summary>
            /// The struct uses the default ANSI char set, so each char of these fixed arrays is one
            /// byte natively; TosVersion takes 8 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public char[] TosVersion;
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 LoaderSerialNumber;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public char[] ClientCode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public char[] GroupCode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] CID;
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 FTDISerialNumber;
            /// <summary>
            /// VariantBool is 2 bytes natively, with -1 for true and 0 for false; the native layout
            /// must match.
            /// </summary>
            [MarshalAs(UnmanagedType.VariantBool)]
            public bool IsSlave;
        };

        /// <summary>
        /// ECU identification block filled by LOADER_ECUInfo. The callers only pass it on, so no
        /// field is read here.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct s_LOADER_IDFILE
        {
        };

        /// <summary>
        /// Micro found by LOADER_IdentifyMicro. The callers only pass it on.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TD_MICRO_INFO
        {
        };

        /// <summary>
        /// External flash found by LOADER_IdentifyExtFlash. The callers only pass it on.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TD_EXTFLASH_INFO
        {
        };
        #endregion Loader DLL Structures

        #region Variables
        /// <summary>
        /// A public field rather than a property, because LOADER_Info receives it by ref.
        /// </summary>
        public s_DeviceInfo DeviceInfo;
        #endregion Variables

        /// <summary>
        /// Touches no native code; the library is loaded on the first wrapper call.
        /// </summary>
        public KTAGCommunication()
        {
        }

        #region Public functions

        public Int32 LoaderConnect()
        {
            return LOADER_Connect();
        }

        public Int32 LoaderConnectID(UInt32 LocationID)
        {
            return LOADER_ConnectID(LocationID);
        }

        public Int32 LoaderDisconnect()
        {
            return LOADER_Disconnect();
        }

        public Int32 LoaderReset()
        {
            return LOADER_Reset();
        }

        /// <summary>
        /// Fills the public DeviceInfo field in place.
        /// </summary>
        public Int32 LoaderInfo()
        {
            return LOADER_Info(ref DeviceInfo);
        }

        public void LoaderSetDateTime()
        {
            LOADER_SetDateTime();
        }

        public Int32 LOADERWaitForFirmware(Int32 Seconds)
        {
            return LOADER_WaitForFirmware(Seconds);
        }

        public void LOADERPurge()
        {
            LOADER_Purge();
        }

        public void LOADERGetSign(byte[] pBuffer, UInt32 Size, UInt32 Seed)
        {
            LOADER_GetSign(pBuffer, Size, Seed);
        }

        public Int32 LOADERCertPresent()
        {
            return LOADER_CertPresent();
        }

        /// <summary>
        /// A copy of the native buffer, or null when the pointer is null or the size is 0.
        /// </summary>
        private static byte[] CopyNativeBuffer(IntPtr i_buffer, UInt32 i_size)
        {
            if (i_buffer == IntPtr.Zero || i_size == 0)
                return null;
            byte[] copy = new byte[i_size];
            System.Runtime.InteropServices.Marshal.Copy(i_buffer, copy, 0, (int)i_size);
            return copy;
        }

        /// <summary>
        /// pCertD1 is a copy of the native buffer, or null when the pointer is null or the size is
        /// 0. RetVal is returned in either case.
        /// </summary>
        public Int32 LOADERGetCertD1(UInt16 Mode, out byte[] pCertD1, ref uint SizeD1, Int32 TransIter, Int32 Index)
        {
            Int32 RetVal = 0;
            IntPtr Local = IntPtr.Zero;
            RetVal = LOADER_GetCertD1(Mode, out Local, ref SizeD1, TransIter, Index);

            // The copy is made even when RetVal reports an error, as long as a pointer and a
            // nonzero size came back.
            pCertD1 = CopyNativeBuffer(Local, SizeD1);
            return RetVal;
        }

        /// <summary>
        /// pCertD2 is a copy of the native buffer, or null when the pointer is null or the size is
        /// 0.
        /// </summary>
        public Int32 LOADERGetCertD2(UInt16 Mode, byte[] pCertS1, UInt32 SizeS1, out byte[] pCertD2, ref UInt32 SizeD2, Int32 TransIter, Int32 Index)
        {
            Int32 RetVal = 0;
            IntPtr Local = IntPtr.Zero;
            RetVal = LOADER_GetCertD2(Mode, pCertS1, SizeS1, out Local, ref SizeD2, TransIter, Index);

            pCertD2 = CopyNativeBuffer(Local, SizeD2);
            return RetVal;
        }

        public Int32 LOADERCloseCert(UInt16 Mode, byte[] pCertS2, UInt32 SizeS2, Int32 TransIter, Int32 Index)
        {
            return LOADER_CloseCert(Mode, pCertS2, SizeS2, TransIter, Index);
        }

        /// <summary>
        /// pBuf is a copy of the native buffer, or null when the pointer is null or the size is 0.
        /// </summary>
        public Int32 LOADERServerExchangeDataIn(out byte[] pBuf, ref uint bufSize)
        {
            Int32 RetVal = 0;
            IntPtr Local = IntPtr.Zero;
            RetVal = LOADER_ServerExchangeDataIn(out Local, ref bufSize);

            pBuf = CopyNativeBuffer(Local, bufSize);
            return RetVal;
        }

        public Int32 LOADERServerExchangeDataOut(byte[] pBuf, uint bufSize)
        {
            return LOADER_ServerExchangeDataOut(pBuf, bufSize);
        }

        public Int32 LOADERServerExchangeWait()
        {
            return LOADER_ServerExchangeWait();
        }

        public Int32 LOADERGetCounterABL(ref byte MaxCount, ref byte TotalCount)
        {
            return LOADER_GetCounterABL(ref MaxCount, ref TotalCount);
        }

        /// <summary>
        /// The native call fills one flag byte per element of Abilitations, and each one is copied
        /// back. A nonzero byte becomes true.
        /// </summary>
        public Int32 LOADERGetAbilitationsABL(ref Boolean[] Abilitations)
        {
            Int32 RetVal;
            // The array's length sets how many flags are requested. A null array throws before the
            // native call, and an empty one passes size 0.
            byte[] Local = new byte[Abilitations.Length];
            RetVal = LOADER_GetAbilitationsABL(Local, (UInt32)Local.Length);

            for (int i = 0; i < Local.Length; i++)
            {
                Abilitations[i] = Convert.ToBoolean(Local[i]);
            }
            return RetVal;
        }

        public Int32 LOADERGetContractsABL(ref UInt16 Contracts)
        {
            return LOADER_GetContractsABL(ref Contracts);
        }

        public Int32 LOADERUpdateABL(ref MemoryStream M)
        {
            // ToArray copies the whole stream regardless of Position, so Length always matches the
            // array passed.
            return LOADER_UpdateABL(M.ToArray(), (Int32)M.Length);
        }

        public Int32 LoaderExportABL()
        {
            return LOADER_ExportABL();
        }

        /// <summary>
        /// Updates the firmware from DEVICE.TOS in Folder and returns 0 if the file is absent. The
        /// file is deleted before the native update runs.
        /// </summary>
        public Int32 LOADERUpdateTOS(string Folder)
        {
            Int32 RetVal = 0;
            string Path = System.IO.Path.Combine(Folder, "DEVICE.TOS");
            byte[] Local = null;

            // An absent file is not an error: 0 comes back without calling the library.
            if (System.IO.File.Exists(Path))
            {
                Local = System.IO.File.ReadAllBytes(Path);
                // The bytes are already in memory. Deleting first means a failed update does not
                // leave the file for the next call.
                System.IO.File.Delete(Path);
                RetVal = LOADER_UpdateTOS(Local, (uint)Local.Length);
            }

            return RetVal;
        }

        /// <summary>
        /// Sends every .PRT and .CRP file under Folder, including subfolders, as a protocol update.
        /// Each matching file is deleted after it is processed. Returns true once any file has been
        /// accepted.
        /// </summary>
        public bool LOADERUpdateProtocol(string Folder, IStatusMonitor statusMonitor)
        {
            Int32 RetVal = 0;
            bool ps_fl_uprt = false;

            // The files are listed up front, and File.Exists checks each one again before it is
            // read. An exception from reading or deleting stops the loop and leaves the remaining
            // files in place.
            foreach (string file in Directory.GetFiles(Folder, "*.*", SearchOption.AllDirectories))
            {
                // Name and extension are upper-cased, so the check below ignores case and the
                // library receives, for example, "FL0301.PRT" and ".PRT".
                string fname = Path.GetFileName(file).ToUpper();
                string ext = Path.GetExtension(file).ToUpper();

                if (System.IO.File.Exists(file))
                {
                    if (ext == ".PRT" || ext == ".CRP")
                    {
                        byte[] Local = System.IO.File.ReadAllBytes(file);
                        // Starts at -1 so an empty file counts as not accepted; it is still
                        // deleted below.
                        RetVal = -1;

                        if (Local.Length > 0)
                        {
                            statusMonitor.SignalProgressUpdate("IDS_UPDATE_PRT_N", 0, true, new object[] { fname });

                            RetVal = LOADER_UpdateProtocol(fname, ext, Local, Local.Length);
                        }

                        // Deleted whatever the result, so a rejected file is never sent again.
                        File.Delete(file);

                        if (RetVal == 0)
                        {
                            // One accepted file is enough; later failures do not reset the flag.
                            ps_fl_uprt = true;
                        }
                    }
                }
            }

            return ps_fl_uprt;
        }

        /// <summary>
        /// Splits the report as ASCII text into lines and appends them to ReportList. An empty or
        /// null native result adds nothing.
        /// </summary>
        public void LOADERDownloadReport(ref List<string> ReportList)
        {
            IntPtr ReportPtr = IntPtr.Zero;
            byte[] Report = null;
            Int32 Size = 0;

            // Size is in bytes.
            LOADER_DownloadReport(out ReportPtr, ref Size);

            if (ReportPtr != IntPtr.Zero && Size != 0)
            {
                Report = new byte[Size];
                System.Runtime.InteropServices.Marshal.Copy(ReportPtr, Report, 0, Size);
                MemoryStream M = new MemoryStream(Report, 0, Report.Length);
                // Bytes above 0x7F decode as '?' under ASCII.
                StreamReader Sr = new StreamReader(M, System.Text.Encoding.ASCII);

                // ReadLine splits on CR, LF or CRLF, and a trailing newline adds no empty last
                // line.
                while (!Sr.EndOfStream)
                {
                    ReportList.Add(Sr.ReadLine());
                }

                Sr.Close();
                M.Close();
            }
        }

        /// <summary>
        /// Parses one report line of the form "&lt;device path&gt;;&lt;hex CRC&gt;". For example,
        /// "\System\Protocol\FL0301.prt;1A2B3C4D" gives LoaderName "FL0301.prt" and CRC32
        /// 0x1A2B3C4D. Returns false, leaving the ref outputs untouched, for null or empty lines
        /// and for lines without a CRC field.
        /// </summary>
        public bool LOADERReportLineData(string ReportLine, ref string LoaderName, ref uint CRC32)
        {
            if (ReportLine == null || ReportLine == String.Empty)
            {
                return false;
            }

            // Fields after the second are ignored.
            string[] Fields = ReportLine.Split(';');
            if (Fields.Length < 2)
            {
                return false;
            }

            string FLName = Fields[0];
            // The device path uses backslashes; the name is what follows the last one.
            LoaderName = FLName.Substring(FLName.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
            // The CRC field is parsed as base 16.
            CRC32 = Convert.ToUInt32(Fields[1], 16);
            return true;
        }

        public Int32 LOADERImportBackup(byte[] pBackup, Int32 Size)
        {
            return LOADER_ImportBackup(pBackup, Size);
        }

        public Int32 LOADERExportIndex()
        {
            return LOADER_ExportIndex();
        }

        /// <summary>
        /// pSection is a copy of the native buffer, or null when the pointer is null or the size is
        /// 0.
        /// </summary>
        public Int32 LOADERDLExportSection(byte Section, out byte[] pSection, ref UInt32 Size)
        {
            Int32 RetVal = 0;
            IntPtr Local = IntPtr.Zero;
            RetVal = LOADER_DLExportSection(Section, out Local, ref Size);

            // As with the other copies, the returned Size decides how many bytes are taken.
            pSection = CopyNativeBuffer(Local, Size);
            return RetVal;
        }

        public Int32 LOADERECUInfo(Int32 Mode, ref s_LOADER_IDFILE IDFile)
        {
            return LOADER_ECUInfo(Mode, ref IDFile);
        }

        public bool LOADERGetFirstPlugin()
        {
            return LOADER_GetFirstPlugin();
        }

        /// <summary>
        /// pInfo is a copy of the native buffer, or null when the pointer is null or the size is 0.
        /// </summary>
        public Int32 LOADERGetNextPlugin(out byte[] pInfo, ref UInt32 InfoSize)
        {
            Int32 RetVal = 0;
            IntPtr Local = IntPtr.Zero;
            RetVal = LOADER_GetNextPlugin(out Local, ref InfoSize);

            pInfo = CopyNativeBuffer(Local, InfoSize);
            return RetVal;
        }

        public Int32 LOADERLoadMicroLib()
        {
            return LOADER_LoadMicroLib();
        }

        public Int32 LOADERWaitMessageToSW(ref UInt32 Timeout)
        {
            return LOADER_WaitMessageToSW(ref Timeout);
        }

        /// <summary>
        /// pMessage is a copy of the native buffer, or null when the pointer is null or the size is
        /// 0.
        /// </summary>
        public Int32 LOADERCallFamilyFnc(Int32 Fnc, Int32 Type, ref UInt32 StatusNr, ref UInt32 Timeout,
            out byte[] pMessage, ref UInt32 MessageSize)
        {
            Int32 RetVal = 0;
            IntPtr Local = IntPtr.Zero;
            RetVal = LOADER_CallFamilyFnc(Fnc, Type, ref StatusNr, ref Timeout, out Local, ref MessageSize);

            pMessage = CopyNativeBuffer(Local, MessageSize);
            return RetVal;
        }

        public Int32 LOADERConnectECU()
        {
            return LOADER_ConnectECU();
        }

        public Int32 LOADERDisconnectECU()
        {
            return LOADER_DisconnectECU();
        }

        public Int32 LOADERSetMode(Int32 Mode)
        {
            return LOADER_SetMode(Mode);
        }

        public Int32 LOADERIdentifyMicro(ref TD_MICRO_INFO InfoMicro)
        {
            return LOADER_IdentifyMicro(ref InfoMicro);
        }

        public Int32 LOADERIdentifyExtFlash(ref TD_EXTFLASH_INFO InfoExtFlash)
        {
            return LOADER_IdentifyExtFlash(ref InfoExtFlash);
        }

        public Int32 LOADERIdentifyPlugin(byte Mode, ref UInt16 Plugin)
        {
            return LOADER_IdentifyPlugin(Mode, ref Plugin);
        }

        /// <summary>
        /// Number of the IDS_LOADER_ERROR_ message that describes a loader error code.
        /// </summary>
        public Int32 LOADERIDSERROR(Int32 Error)
        {
            return LOADER_IDSERROR(Error);
        }

        public Int32 LOADERSetPlugin(UInt16 ProtocolCode, UInt16 Plugin)
        {
            return LOADER_SetPlugin(ProtocolCode, Plugin);
        }

        public Int32 LOADERWriteMicro(byte[] pMicro, Int32 MicroSize, byte[] pDiag, Int32 DiagSize)
        {
            return LOADER_WriteMicro(pMicro, MicroSize, pDiag, DiagSize);
        }

        public Int32 LOADERWriteFlash(byte[] pFlash, Int32 FlashSize)
        {
            return LOADER_WriteFlash(pFlash, FlashSize);
        }

        public Int32 LOADERWriteEeprom(byte[] pEeprom, Int32 EepromSize)
        {
            return LOADER_WriteEeprom(pEeprom, EepromSize);
        }
        #endregion
    }
}
