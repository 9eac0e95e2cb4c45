/*
 * Wraps the native library KessCommand.dll for a host program that drives a KESS device over USB.
 * The wrapper covers device discovery and connection, status and command exchange, and file
 * transfers between local folders and the device's memory card. It also handles firmware, protocol
 * and plugin updates, report and log downloads, certificate and server exchanges, buffer
 * scrambling and a set of Genius item calls. Most public methods pass their arguments straight
 * through. The others share one pattern: either they copy a native pointer-plus-size result into a
 * managed array or stream, or they read local files, send them to the device and delete them. The
 * memory-card current directory is shared state, so each transfer sets it before passing bare file
 * names. Discovery goes GetDevicesList, then a type filter, then KESSConnectID.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Threading;
using KSuiteCommon;

namespace KESSCommunication
{
    /// <summary>
    /// Every native entry point is static, so all instances of this class talk to the same loaded
    /// library. Only MessageHandle and DeviceInfo belong to a single instance.
    /// </summary>
    public class KESSCommunication
    {
        #region Allien Commands
        /// <summary>
        /// The constant groups below reuse values across groups, so a value only has meaning
        /// together with its group. For example, 0x200 is both USBALIEN_EXPORTJAMMER and
        /// USBALIENTYPE_MENU.
        /// </summary>
        public const ushort USB_ALIEN = 0x30;
        public const ushort USB_ALIENERROR = 0x31;


        //Alien Commands Type
        
        public const ushort USBALIEN_GETSTATUS = 0x00;
        /// <summary>
        /// Not every command value is a single bit (0x05, 0x50, 0x54, 0x58), so these cannot be
        /// combined as flags without clashing. For example, 0x01 | 0x04 already equals
        /// USBALIEN_IMPORTFILEEX.
        /// </summary>
        public const ushort USBALIEN_COMMAND = 0x01;
        public const ushort USBALIEN_EXPORTFILE = 0x02;
        public const ushort USBALIEN_IMPORTFILE = 0x04;
        public const ushort USBALIEN_IMPORTFILEEX = 0x05;
        public const ushort USBALIEN_NEXTBLOCH = 0x08;
        public const ushort USBALIEN_RESET = 0x10;
        public const ushort USBALIEN_ELEMENT = 0x20;
        public const ushort USBALIEN_PRTSTART = 0x40;
        public const ushort USBALIEN_EXCHANGECERT = 0x50;
        public const ushort USBALIEN_EXCHANGEFILE = 0x54;
        public const ushort USBALIEN_EXCHANGECERT_WAIT = 0x58;
        public const ushort USBALIEN_GETVOLTAGE = 0x80;
        public const ushort USBALIEN_IMPORTJAMMER = 0x100;
        public const ushort USBALIEN_EXPORTJAMMER = 0x200;

        //Alien Bypass Commands Type
    
        public const ushort USBALIENTYPE_MENU = 0x200;
        public const ushort USBALIENTYPE_PROGRESS = 0x300;
        public const ushort USBALIENTYPE_MESSAGE = 0x400;
        public const ushort USBALIENTYPE_LIST = 0x500;
        public const ushort USBALIENTYPE_ELEMENT = 0x600;
        public const ushort USBALIENTYPE_PRTSTART = 0x700;
        /// <summary>
        /// The types from 0x1700 upward are a base type plus 0x1000. For example,
        /// USBALIENTYPE_PRTSTART 0x700 + 0x1000 = 0x1700 for _FL, and USBALIENTYPE_EXCHANGECERT
        /// 0x740 + 0x1000 = 0x1740 for _GO. Later sub-types then step by 1 or by 4.
        /// </summary>
        public const ushort USBALIENTYPE_PRTSTART_FL = 0x1700;
        public const ushort USBALIENTYPE_PRTSTART_ID = 0x1701;
        public const ushort USBALIENTYPE_EXCHANGECERT = 0x740;
        public const ushort USBALIENTYPE_EXCHANGECERT_GO = 0x1740;
        public const ushort USBALIENTYPE_EXCHANGECERT_CRC = 0x1744;
        public const ushort USBALIENTYPE_EXCHANGECERT_NAME = 0x1748;
        public const ushort USBALIENTYPE_EXCHANGECERT_EXIT = 0x174C;

        public const ushort USBALIENTYPE_EXCHANGEFILE = 0x780;
        public const ushort USBALIENTYPE_COUNTER = 0x800;
        public const ushort USBALIENTYPE_EXPORTFILE = 0x900;
        public const ushort USBALIENTYPE_DOEXPORTFILE = 0x901;
        public const ushort USBALIENTYPE_IMPORTFILE = 0xA00;
        public const ushort USBALIENTYPE_DOIMPORTFILE = 0xA01;
        public const ushort USBALIENTYPE_DOIMPORTFILEEX = 0xA02;
        /// <summary>
        /// The file-type values run consecutively from 0x2000 to 0x2006.
        /// </summary>
        public const ushort USBALIENTYPE_FILETYPEID = 0x2000;
        public const ushort USBALIENTYPE_FILETYPEREAD = 0x2001;
        public const ushort USBALIENTYPE_FILETYPEWRITE = 0x2002;
        public const ushort USBALIENTYPE_FILETYPERECOVERY = 0x2003;
        public const ushort USBALIENTYPE_FILETYPEVERIFY = 0x2004;
        public const ushort USBALIENTYPE_FILETYPETOOLREAD = 0x2005;
        public const ushort USBALIENTYPE_FILETYPETOOLWRITE = 0x2006;
        public const ushort USBALIENTYPE_IMPORTJAMMER = 0xB00;
        public const ushort USBALIENTYPE_EXPORTJAMMER = 0xC00;
        /// <summary>
        /// _CRIPT 0x1B00 is USBALIENTYPE_IMPORTJAMMER 0xB00 plus 0x1000, and _DECRIPT 0x1C00 is
        /// USBALIENTYPE_EXPORTJAMMER 0xC00 plus 0x1000. The next three values are the single bits
        /// 1, 2 and 4.
        /// </summary>
        public const ushort USBALIENTYPE_JAMMER_CRIPT = 0x1B00;
        public const ushort USBALIENTYPE_JAMMER_DECRIPT = 0x1C00;
        public const ushort USBALIENTYPE_JAMMER_FILE = 0x0001;
        public const ushort USBALIENTYPE_JAMMER_CHKSUM = 0x0002;
        public const ushort USBALIENTYPE_JAMMER_FILE2 = 0x0004;
        public const ushort USBALIENTYPE_SERVERISPRESENT = 0xD00;
        public const ushort USBALIENTYPE_SERVEREXCHANGE = 0xD01;
        public const ushort USBALIENTYPE_CRIPTSIGN = 0x3000;
        public const ushort USBALIENTYPE_DECRIPTSIGN = 0x3001;
        public const ushort USBALIENTYPE_COMMAND = 0xF00;

        //Alien Bypass Status
        public const ushort USBALIENSTATUS_ENTER = 0xF000;
        /// <summary>
        /// The status values occupy 0xF000 to 0xF003, above every type value defined here; the
        /// highest type value is 0x3001.
        /// </summary>
        public const ushort USBALIENSTATUS_WAIT = 0xF001;
        public const ushort USBALIENSTATUS_EXIT = 0xF002;
        public const ushort USBALIENSTATUS_CHANGE = 0xF003;
        //Alien Bypass Error
        public const ushort USBALIENERROR_COMMANDQUEUE = 0x0000;
        /// <summary>
        /// The error values start at zero, as USBALIEN_GETSTATUS does, so the group a number was
        /// read in has to be known.
        /// </summary>
        public const ushort USBALIENERROR_COMMANDPLACE = 0x0001;
        public const ushort USBALIENERROR_COMMANDPARAM = 0x0002;

        //Alien Bypass Button Code
        public const ushort BTN_OK = 1;
        /// <summary>
        /// Each button code is a single bit from 1 to 8192, so several can be OR-ed into one mask.
        /// For example, BTN_OK | BTN_CANCEL = 5.
        /// </summary>
        public const ushort BTN_NO = 2;
        public const ushort BTN_CANCEL = 4;
        public const ushort BTN_DBCLK = 8;
        public const ushort BTN_SETUP = 16;
        public const ushort BTN_VOICE = 32;
        public const ushort BTN_INFO = 64;
        public const ushort BTN_ARROWDX = 128;
        public const ushort BTN_ARROWSX = 256;
        public const ushort BTN_HOME = 512;
        public const ushort BTN_BACK = 1024;
        public const ushort BTN_KEYPANEL = 2048;
        public const ushort BTN_YES = 4096;
        public const ushort BTN_ABOUT = 8192;
        #endregion Allien Commands

        #region Genius Identification
        /// <summary>
        /// These are eleven single bits, 1 through 1024. Their order matches the eleven text fields
        /// of s_IDFILE, from HW_Number to VerHw.
        /// </summary>
        public const ushort HW_NUMBER = 1;
        public const ushort SW_NUMBER = 2;
        public const ushort UPDATESW = 4;
        public const ushort RICAMBIO = 8;
        public const ushort DATASW = 16;
        public const ushort IMPIANTO = 32;
        public const ushort MOTORE = 64;
        public const ushort VIN_NUMBER = 128;
        public const ushort TESTER_NR = 256;
        public const ushort VER_SW = 512;
        public const ushort VER_HW = 1024;
        #endregion Genius Identification

        #region DLL Import
        /// <summary>
        /// Every import below names this library. The runtime loads it the first time any imported
        /// function is called, so a missing file or entry point surfaces as an exception at that
        /// call, not at construction.
        /// </summary>
        private const string DllFileName = "KessCommand.dll";

        [DllImport(DllFileName, EntryPoint = "KESS_Connect", CharSet = CharSet.Auto)]
        private static extern Int32 KESS_Connect();

        [DllImport(DllFileName, EntryPoint = "KESS_ConnectID", CharSet = CharSet.Auto)]
        private static extern Int32 KESS_ConnectID(UInt32 LocationID);

        [DllImport(DllFileName, EntryPoint = "KESS_Disconnect", CharSet = CharSet.Auto)]
        private static extern Int32 KESS_Disconnect();

        [DllImport(DllFileName, EntryPoint = "KESS_Reset", CharSet = CharSet.Auto)]
        private static extern Int32 KESS_Reset();

        [DllImport(DllFileName, EntryPoint = "KESS_StartProtocol", CharSet = CharSet.Auto)]
        private static extern Int32 KESS_StartProtocol(Int32 Protocol);

        [DllImport(DllFileName, EntryPoint = "KESS_GetVoltage", CharSet = CharSet.Auto)]
        private static extern Int32 KESS_GetVoltage(ref float Volt);

        /// <summary>
        /// The native call writes the five 16-bit fields of stAlienStatus in declaration order.
        /// </summary>
        [DllImport(DllFileName, EntryPoint = "KESS_GetStatus", CharSet = CharSet.Auto)]
        private static extern Int32 KESS_GetStatus(ref stAlienStatus pAS);

        /// <summary>
        /// The two text buffers are caller-owned and no length is passed with them, which is why
        /// KESSGetElement allocates 1024 bytes for each.
        /// </summary>
        [DllImport(DllFileName, EntryPoint = "KESS_GetElement", CharSet = CharSet.Auto)]
        private static extern Int32 KESS_GetElement(UInt16 Status, Int32 Param2,
            ref UInt16 type, ref UInt16 code, byte[] pText1, byte[] pText2);

        [DllImport(DllFileName, EntryPoint = "KESS_SetCommand", CharSet = CharSet.Auto)]
        private static extern Int32 KESS_SetCommand(Int32 Cmd, Int32 Param1, Int32 Param2);

        [DllImport(DllFileName, EntryPoint = "KESS_Sign", CharSet = CharSet.Auto)]
        private static extern void KESS_Sign(byte[] pSign, uint pSize, uint Seed);

        /// <summary>
        /// A string parameter marked MarshalAs(LPStr) reaches the native side as a zero-terminated
        /// ANSI string, whatever CharSet says.
        /// </summary>
        [DllImport(DllFileName, EntryPoint = "MMC_ImportFile", CharSet = CharSet.Auto)]
        private static extern void MMC_ImportFile([MarshalAs(UnmanagedType.LPStr)] string FileName, byte[] pFile, uint FileSize);

        [DllImport(DllFileName, EntryPoint = "MMC_CreateDirectory", CharSet = CharSet.Auto)]
        private static extern void MMC_CreateDirectory([MarshalAs(UnmanagedType.LPStr)] string DirectoryName);

        [DllImport(DllFileName, EntryPoint = "MMC_SetCurrentDirectory", CharSet = CharSet.Auto)]
        private static extern void MMC_SetCurrentDirectory([MarshalAs(UnmanagedType.LPStr)] string DirectoryName);

        [DllImport(DllFileName, EntryPoint = "MMC_FindFirst", CharSet = CharSet.Auto)]
        private static extern bool MMC_FindFirst([MarshalAs(UnmanagedType.LPStr)] string Path);

        [DllImport(DllFileName, EntryPoint = "MMC_FindNext", CharSet = CharSet.Auto)]
        private static extern bool MMC_FindNext();

        [DllImport(DllFileName, EntryPoint = "MMC_GetSize", CharSet = CharSet.Auto)]
        private static extern UInt32 MMC_GetSize();

        /// <summary>
        /// With an LPStr return, the marshaller builds a new managed string from the ANSI text the
        /// native pointer refers to.
        /// </summary>
        [DllImport(DllFileName, EntryPoint = "MMC_GetName", CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.LPStr)]
        private static extern string MMC_GetName();

        [DllImport(DllFileName, EntryPoint = "MMC_ExportFile", CharSet = CharSet.Auto)]
        private static extern void MMC_ExportFile(Char[] FileName, byte[] pFile, uint FileSize, ref byte Error);

        [DllImport(DllFileName, EntryPoint = "CreateReport", CharSet = CharSet.Auto)]
        private static extern void Create_Report();

        [DllImport(DllFileName, EntryPoint = "KESS_WaitForFirmware", CharSet = CharSet.Auto)]
        private static extern Int32 KESS_WaitForFirmware(Int32 Seconds);

        [DllImport(DllFileName, EntryPoint = "KESS_Purge", CharSet = CharSet.Auto)]
        private static extern void KESS_Purge();

        [DllImport(DllFileName, EntryPoint = "AlienExchangeFileName", CharSet = CharSet.Auto)]
        private static extern void AlienExchangeFileName(byte[] FileName);

        [DllImport(DllFileName, EntryPoint = "KESS_CertPresent", CharSet = CharSet.Auto)]
        private static extern Int32 KESS_CertPresent();

        [DllImport(DllFileName, EntryPoint = "KESS_SetCertOffline", CharSet = CharSet.Auto)]
        private static extern Int32 KESS_SetCertOffline(bool offline);

        /// <summary>
        /// Imports with an out IntPtr hand back a native address plus a size. The wrappers copy
        /// those bytes with Marshal.Copy and release nothing themselves.
        /// </summary>
        [DllImport(DllFileName, EntryPoint = "KESS_GetCertD1", CharSet = CharSet.Auto)]
        private static extern Int32 KESS_GetCertD1(UInt16 Mode, out IntPtr pCertD1, ref UInt32 SizeD1);

        [DllImport(DllFileName, EntryPoint = "KESS_GetCertD2", CharSet = CharSet.Auto)]
        private static extern Int32 KESS_GetCertD2(UInt16 Mode, byte[] pCertS1, UInt32 SizeS1, out IntPtr pCertD2, ref UInt32 SizeD2);

        [DllImport(DllFileName, EntryPoint = "KESS_CloseCert", CharSet = CharSet.Auto)]
        private static extern Int32 KESS_CloseCert(UInt16 Mode, byte[] pCertS2, UInt32 SizeS2);

        [DllImport(DllFileName, EntryPoint = "KESS_ServerPresent", CharSet = CharSet.Auto)]
        private static extern Int32 KESS_ServerPresent();

        [DllImport(DllFileName, EntryPoint = "KESS_ServerExchangeDataIn", CharSet = CharSet.Auto)]
        private static extern Int32 KESS_ServerExchangeDataIn(out IntPtr pBuf, ref UInt32 bufSize);

        [DllImport(DllFileName, EntryPoint = "KESS_ServerExchangeDataOut", CharSet = CharSet.Auto)]
        private static extern Int32 KESS_ServerExchangeDataOut(byte[] pBuf, UInt32 bufSize);

        [DllImport(DllFileName, EntryPoint = "KESS_ServerExchangeWait", CharSet = CharSet.Auto)]
        private static extern Int32 KESS_ServerExchangeWait();
        
        [DllImport(DllFileName, EntryPoint = "KESS_UpdateGOS", CharSet = CharSet.Auto)]
        private static extern Int32 KESS_UpdateGOS(byte[] pGOS, uint GosSize);

        [DllImport(DllFileName, EntryPoint = "KESS_UpdateGOS4037", CharSet = CharSet.Auto)]
        private static extern Int32 KESS_UpdateGOS4037(byte[] GOS, Int32 Size);

        [DllImport(DllFileName, EntryPoint = "KESS_UpdateABL", CharSet = CharSet.Auto)]
        private static extern Int32 KESS_UpdateABL(byte[] ABL, Int32 Size);

        /// <summary>
        /// This call returns void, so only the pointer and size show whether a report came back.
        /// </summary>
        [DllImport(DllFileName, EntryPoint = "KESS_DownloadReport", CharSet = CharSet.Auto)]
        private static extern void KESS_DownloadReport(out IntPtr pReport, ref Int32 Size);

        [DllImport(DllFileName, EntryPoint = "KESS_DownloadLogFiles", CharSet = CharSet.Auto)]
        private static extern void KESS_DownloadLogFiles(out IntPtr pLog, ref Int32 Size);

        [DllImport(DllFileName, EntryPoint = "KESS_DownloadSDFiles", CharSet = CharSet.Auto)]
        private static extern void KESS_DownloadSDFiles([MarshalAs(UnmanagedType.LPStr)] string SWPath, [MarshalAs(UnmanagedType.LPStr)] string SDPath);

        [DllImport(DllFileName, EntryPoint = "KESS_UpdateProtocol", CharSet = CharSet.Auto)]
        private static extern Int32 KESS_UpdateProtocol([MarshalAs(UnmanagedType.LPStr)] string fwName,
            [MarshalAs(UnmanagedType.LPStr)] string fwExt,
            byte[] pFile, Int32 FileSize);

        [DllImport(DllFileName, EntryPoint = "KESS_UpdateCRP0063", CharSet = CharSet.Auto)]
        private static extern void KESS_UpdateCRP0063(byte[] Crp, Int32 Size);

        [DllImport(DllFileName, EntryPoint = "KESS_UpdatePlugin", CharSet = CharSet.Auto)]
        private static extern bool KESS_UpdatePlugin([MarshalAs(UnmanagedType.LPStr)] string ImportName, byte[] pPlugin, Int32 PluginSize);

        [DllImport(DllFileName, EntryPoint = "KESS_UpdateLogFiles", CharSet = CharSet.Auto)]
        private static extern void KESS_UpdateLogFiles(byte[] pLog, Int32 Size);

        [DllImport(DllFileName, EntryPoint = "KESS_GetFamABL", CharSet = CharSet.Auto)]
        private static extern Int32 KESS_GetFamABL(out IntPtr pAbl, ref UInt32 ulAblSize);

        [DllImport(DllFileName, EntryPoint = "KESS_GetTicketABL", CharSet = CharSet.Auto)]
        private static extern Int32 KESS_GetTicketABL(ref UInt16 Ticket);

        [DllImport(DllFileName, EntryPoint = "KESS_GetOptionsABL", CharSet = CharSet.Auto)]
        private static extern Int32 KESS_GetOptionsABL(ref UInt16 Options, byte[] Abilitations);

        [DllImport(DllFileName, EntryPoint = "KESS_GetCounterABL", CharSet = CharSet.Auto)]
        private static extern Int32 KESS_GetCounterABL(ref byte Threshold, ref byte Counter);

        /// <summary>
        /// Besides the pointer and size, this import returns a bool, and KESSReadLog checks all
        /// three.
        /// </summary>
        [DllImport(DllFileName, EntryPoint = "KESS_ReadLog", CharSet = CharSet.Auto)]
        private static extern bool KESS_ReadLog(Int32 Index, out IntPtr pLog, ref Int32 Size);

        [DllImport(DllFileName, EntryPoint = "KESS_ReadInfoLog", CharSet = CharSet.Auto)]
        private static extern bool KESS_ReadInfoLog(Int32 Index, out IntPtr pLog, ref Int32 Size);

        [DllImport(DllFileName, EntryPoint = "KESS_Info", CharSet = CharSet.Auto)]
        private static extern void KESS_Info(ref s_DeviceInfo Info);

        /// <summary>
        /// The native side fills the caller's array, and no length is passed with it.
        /// GetDevicesList sizes it to MAX_DEVICES_COUNT * 2 = 20 entries.
        /// </summary>
        [DllImport(DllFileName, EntryPoint = "GetDevicesInfoList", CharSet = CharSet.Auto)]
        private static extern bool GetDevicesInfoList(uint[] DeviceLocIds);

        [DllImport(DllFileName, EntryPoint = "KESS_GetRecordABL", CharSet = CharSet.Auto)]
        private static extern Int32 KESS_GetRecordABL(byte N, byte[] Record, byte L);

        [DllImport(DllFileName, EntryPoint = "KESS_SetTimeDate", CharSet = CharSet.Auto)]
        private static extern void KESS_SetTimeDate();

        [DllImport(DllFileName, EntryPoint = "KESS_GetLastLogNum", CharSet = CharSet.Auto)]
        private static extern Int32 KESS_GetLastLogNum();

        [DllImport(DllFileName, EntryPoint = "KESS_IsFlashLogSaved", CharSet = CharSet.Auto)]
        private static extern bool KESS_IsFlashLogSaved();

        [DllImport(DllFileName, EntryPoint = "KESS_SaveFlashLog", CharSet = CharSet.Auto)]
        private static extern bool KESS_SaveFlashLog();

        [DllImport(DllFileName, EntryPoint = "KESS_ExportFile", CharSet = CharSet.Auto)]
        private static extern void KESS_ExportFile(out IntPtr pBuffer, ref uint Size);

        [DllImport(DllFileName, EntryPoint = "KESS_ImportFileEx", CharSet = CharSet.Auto)]
        private static extern void KESS_ImportFileEx(byte[] pFile, uint ulFileSize, [MarshalAs(UnmanagedType.LPStr)] String pucFileName);

        [DllImport(DllFileName, EntryPoint = "KESS_ImportFile", CharSet = CharSet.Auto)]
        private static extern void KESS_ImportFile(byte[] pFile, uint ulFileSize);

        [DllImport(DllFileName, EntryPoint = "KESS_GetFileInfo", CharSet = CharSet.Auto)]
        private static extern void KESS_GetFileInfo(Int32 protocol, byte[] pFile, Int32 fileSize, ref s_IDFILE IDFile);

        /// <summary>
        /// Both calls take the buffer, its size and a 32-bit key. The wrappers read the result back
        /// out of that same array, so the transform happens in place.
        /// </summary>
        [DllImport(DllFileName, EntryPoint = "KESS_DeScrambleFile", CharSet = CharSet.Auto)]
        private static extern void KESS_DeScrambleFile(byte[] pData, Int32 Size, uint Key);

        [DllImport(DllFileName, EntryPoint = "KESS_ScrambleFile", CharSet = CharSet.Auto)]
        private static extern void KESS_ScrambleFile(byte[] pData, Int32 Size, uint Key);

        /// <summary>
        /// CharSet.Ansi together with the LPStr return means the returned text is read as
        /// single-byte ANSI characters.
        /// </summary>
        [DllImport(DllFileName, EntryPoint = "KESS_GetFileID", CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.LPStr)]
        private static extern string KESS_GetFileID(Int32 protocol);


        // Genius DLL Functions
        [DllImport(DllFileName, EntryPoint = "Genius_GetClassVersion", CharSet = CharSet.Auto)]
        private static extern UInt16 Genius_GetClassVersion();

        /// <summary>
        /// None of the Genius imports takes a handle or context, and this class keeps no state for
        /// them.
        /// </summary>
        [DllImport(DllFileName, EntryPoint = "Genius_GetNumberOfItems", CharSet = CharSet.Auto)]
        private static extern UInt32 Genius_GetNumberOfItems();

        [DllImport(DllFileName, EntryPoint = "Genius_Initialize", CharSet = CharSet.Auto)]
        private static extern void Genius_Initialize();

        [DllImport(DllFileName, EntryPoint = "Genius_AddItem", CharSet = CharSet.Auto)]
        private static extern bool Genius_AddItem(UInt32 dwIndex, char[] sItem);

        [DllImport(DllFileName, EntryPoint = "Genius_SetData", CharSet = CharSet.Auto)]
        private static extern bool Genius_SetData(byte[] pData, UInt32 dwDataSize);

        [DllImport(DllFileName, EntryPoint = "Genius_LoadInfo", CharSet = CharSet.Auto)]
        private static extern bool Genius_LoadInfo(byte[] pBuffer, UInt32 dwBufferSize);

        [DllImport(DllFileName, EntryPoint = "Genius_LoadFile", CharSet = CharSet.Auto)]
        private static extern Int32 Genius_LoadFile(byte[] pFile, UInt32 dwFileSize);

        [DllImport(DllFileName, EntryPoint = "Genius_GetHeaderVersion", CharSet = CharSet.Auto)]
        private static extern UInt16 Genius_GetHeaderVersion();

        /// <summary>
        /// The item text comes back as an ANSI string and is copied into a new managed string.
        /// </summary>
        [DllImport(DllFileName, EntryPoint = "Genius_GetItem", CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.LPStr)]
        private static extern string Genius_GetItem(UInt32 dwIndex);

        [DllImport(DllFileName, EntryPoint = "Genius_GetDataSize", CharSet = CharSet.Auto)]
        private static extern UInt32 Genius_GetDataSize();

        [DllImport(DllFileName, EntryPoint = "Genius_SaveData", CharSet = CharSet.Auto)]
        private static extern bool Genius_SaveData(byte[] pData);

        [DllImport(DllFileName, EntryPoint = "Genius_GetFileSize", CharSet = CharSet.Auto)]
        private static extern UInt32 Genius_GetFileSize();

        [DllImport(DllFileName, EntryPoint = "Genius_SaveFile", CharSet = CharSet.Auto)]
        private static extern bool Genius_SaveFile(byte[] pFile);

        [DllImport(DllFileName, EntryPoint = "Genius_CheckData", CharSet = CharSet.Auto)]
        private static extern bool Genius_CheckData();

        #endregion DLL Import

        #region Variables
        /// <summary>
        /// Window handle stored by KESSSetMessageHandle and used as the target of
        /// Messages.SendMessage in KESSUpdateProtocol and KESSUpdateSDFiles. It is IntPtr.Zero
        /// until it is set.
        /// </summary>
        IntPtr MessageHandle;
        /// <summary>
        /// Number of (location id, type) pairs in the device table, which makes the table 20 uint
        /// entries long.
        /// </summary>
        private static readonly uint MAX_DEVICES_COUNT = 10;
        #endregion Variables

        #region GeniusMobile DLL Enums
        /// <summary>
        /// These values match the type slot of each pair that GetDevicesInfoList writes.
        /// OpenCantTell is accepted by both the KESS filter and the Loader filter.
        /// </summary>
        private enum DeviceTypeDLL : int
        {
            NoDevice = 0,
            KESS = 1,
            Loader = 2,
            OpenCantTell = 100,
        };
        #endregion GeniusMobile DLL Enums

        /// <summary>
        /// Vehicle-class bits of the device contracts.
        /// </summary>
        public enum KessFamilyABL : int
        {
            CARS = KSuiteCommon.Devices.Kess.KESSDefs.KV2_AUTOCONTRACTENABLED,
            MOTOBIKES = KSuiteCommon.Devices.Kess.KESSDefs.KV2_BIKECONTRACTENABLED,
            TRUCK = KSuiteCommon.Devices.Kess.KESSDefs.KV2_TRUCKCONTRACTENABLED,
            AGRICULTURAL = KSuiteCommon.Devices.Kess.KESSDefs.KV2_TRACTORCONTRACTENABLED,
            NAUTICAL = KSuiteCommon.Devices.Kess.KESSDefs.KV2_BOATCONTRACTENABLED,
        };

        #region GeniusMobile DLL Structures
        /// <summary>
        /// The field order and SizeConst values define the memory block KESS_Info fills. Inserting,
        /// reordering or resizing a field shifts every field after it.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential)]
        public struct s_DeviceInfo
        {
            /// <summary>
            /// StructLayout defaults to CharSet.Ansi, so each char in these inline arrays takes one
            /// byte natively; for example, GosVersion occupies 8 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public char[] GosVersion;
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 KessSerialNumber;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            public char[] ABLFileName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public char[] ClientCode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public char[] GroupCode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] CID;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] BootMD5;
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 FTDISerial;
            /// <summary>
            /// VariantBool marshals as a 2-byte value where true is -1, so IsSlave takes two bytes
            /// in the native layout.
            /// </summary>
            [MarshalAs(UnmanagedType.VariantBool)]
            public bool IsSlave;
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 KessSpinCode;
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 BootVersion;
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 BootPassword;
        };

        /// <summary>
        /// Pairs one s_DeviceInfo with a location id, the kind of value KESSConnectID takes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct s_DeviceInfoAndLocID
        {
            [MarshalAs(UnmanagedType.LPStruct)]
            public s_DeviceInfo DeviceInfo;

            [MarshalAs(UnmanagedType.U4)]
            public UInt32 LocId;
        };

        /// <summary>
        /// Holds one memory-card directory entry, its name and size, between the listing and export
        /// phases of KESSDownloadSDFiles.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct s_FILE_SD
        {
            public UInt32 Size;
            public string Name;
        }

        /// <summary>
        /// Five unsigned 16-bit fields, 10 bytes in all, filled by KESSGetStatus.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct stAlienStatus
        {
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 Type;
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 Param1;
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 Param2;
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 Param3;
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 Status;
        }

        /// <summary>
        /// Two 32-bit words followed by eleven inline 260-character fields. At one byte per char
        /// that is 8 + 11 × 260 = 2868 bytes, filled by KESS_GetFileInfo.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct s_IDFILE
        {
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 Disp_Mask;
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 Disp_Test;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 260)]
            public Char[] HW_Number;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 260)]
            public Char[] SW_Number;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 260)]
            public Char[] SWUPG_Number;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 260)]
            public Char[] Ricambio;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 260)]
            public Char[] DataSw;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 260)]
            public Char[] Impianto;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 260)]
            public Char[] Motore;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 260)]
            public Char[] VIN_Number;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 260)]
            public Char[] TesterNr;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 260)]
            public Char[] VerSw;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 260)]
            public Char[] VerHw;
        };

        #endregion GeniusMobile DLL Structures

        #region Variables -> MMC system files
        /// <summary>
        /// The three names KESSUpdateSystemFiles looks for. The same bare name is used both in the
        /// local folder and on the card.
        /// </summary>
        static string[] SysFiles = { "FLASH_ID.CFG", "TEMIC_ID.CFG", "SPEED.CFG" };
        #endregion Variables

        #region Variables for speed update
        /// <summary>
        /// Filled in place by KESSInfo. Before that call its array fields are null and its numbers
        /// are zero.
        /// </summary>
        public s_DeviceInfo DeviceInfo;
        #endregion variables for speed update

        #region MMC Specific Functions
        /// <summary>
        /// Methods in this class call this before any import, export or listing that passes a bare
        /// file name, so those names land in the chosen card folder.
        /// </summary>
        private void MMCSetCurrentDirectory(string DirectoryName)
        {
            MMC_SetCurrentDirectory(DirectoryName);
        }


        private void MMCImportFile(string FileName, byte[] pFile, UInt32 FileSize)
        {
            MMC_ImportFile(FileName, pFile, FileSize);
        }

        /// <summary>
        /// pFile must already be FileSize bytes long because the native side writes into it. A
        /// nonzero Error is treated as failure by KESSDownloadSDFiles.
        /// </summary>
        private void MMCExportFile(string FileName, byte[] pFile, UInt32 FileSize, ref byte Error)
        {
            MMC_ExportFile(FileName.ToCharArray(), pFile, FileSize, ref Error);
        }

        private void MMCCreateDirectory(string DirectoryName)
        {
            MMC_CreateDirectory(DirectoryName);
        }

        private string MMCGetName()
        {
            return MMC_GetName();
        }

        private UInt32 MMCGetSize()
        {
            return MMC_GetSize();
        }

        /// <summary>
        /// Find calls keep their position between calls. MMCGetName and MMCGetSize describe the
        /// current entry, so they are read after each successful find and before the next
        /// MMCFindNext.
        /// </summary>
        private Boolean MMCFindFirst(string Path)
        {
            return MMC_FindFirst(Path);
        }

        private Boolean MMCFindNext()

        {
            return MMC_FindNext();
        }
        #endregion

        #region Public functions

        /// <summary>
        /// Connects without choosing a device. The Int32 result is returned unchanged and is not
        /// interpreted here.
        /// </summary>
        public Int32 KESSConnect()
        {
            return KESS_Connect();
        }

        /// <summary>
        /// LocationID is one of the values returned by GetKESSDevicesLocID or
        /// GetLoaderDevicesLocID.
        /// </summary>
        public Int32 KESSConnectID(UInt32 LocationID)
        {
            return KESS_ConnectID(LocationID);
        }

        public Int32 KESSDisconnect()
        {
            return KESS_Disconnect();
        }

        public Int32 KESSReset()
        {
            return KESS_Reset();
        }

        public Int32 KESSStartProtocol(Int32 Protocol)
        {
            return KESS_StartProtocol(Protocol);
        }

        public Int32 KESSGetVoltage(ref float Volt)
        {
            return KESS_GetVoltage(ref Volt);
        }

        public Int32 KESSGetStatus(ref stAlienStatus pAS)
        {
            return KESS_GetStatus(ref pAS);
        }

        /// <summary>
        /// The whole 1024-byte buffer is decoded, so any zero bytes after the text are kept as '\0'
        /// characters in pText1 and pText2. type and code are updated directly by the native call.
        /// </summary>
        public Int32 KESSGetElement(UInt16 Status, Int32 Param2, ref UInt16 type, ref UInt16 code, ref string pText1, ref string pText2)
        {
            int RetVal;
            byte[] pLocText1 = new byte[1024];
            byte[] pLocText2 = new byte[1024];
            RetVal = KESS_GetElement(Status, Param2, ref type, ref code, pLocText1, pLocText2);
            pText1 = System.Text.Encoding.Default.GetString(pLocText1);
            pText2 = System.Text.Encoding.Default.GetString(pLocText2);
            return RetVal;
        }

        /// <summary>
        /// Cmd, Param1 and Param2 are passed through without any check.
        /// </summary>
        public Int32 KESSSetCommand(Int32 Cmd, Int32 Param1, Int32 Param2)
        {
            return KESS_SetCommand(Cmd, Param1, Param2);
        }

        /// <summary>
        /// Assumes \System\ already exists, since unlike the CSV update it does not create it. Each
        /// name found in Folder is imported and then deleted; a missing name is skipped. No result
        /// from the import is checked before the delete.
        /// </summary>
        public void KESSUpdateSystemFiles(string Folder)
        {
            int Index;
            string Path;
            byte[] Local = null;
            MMCSetCurrentDirectory(@"\System\");

            for (Index = 0; Index < SysFiles.Length; Index++)
            {
                Path = System.IO.Path.Combine(Folder, SysFiles[Index]);
                if (System.IO.File.Exists(Path))
                {
                    Local = System.IO.File.ReadAllBytes(Path);
                    MMCImportFile(SysFiles[Index], Local, (uint)Local.Length);
                    System.IO.File.Delete(Path);
                }
            }
        }

        /// <summary>
        /// The folder is created before being made current, so the imports have a target even on a
        /// fresh card.
        /// </summary>
        public void KESSUpdateCsvFiles(string Folder)
        {
            MMCCreateDirectory(@"\System\Csv");
            MMCSetCurrentDirectory(@"\System\Csv");

            // Each of the four fixed names follows the same steps: if present locally, read it,
            // import it under its bare name, then delete the local copy.
            string Path = System.IO.Path.Combine(Folder, "FL0148.csv");
            byte[] Local = null;
            if (System.IO.File.Exists(Path))
            {
                Local = System.IO.File.ReadAllBytes(Path);
                MMCImportFile("FL0148.csv", Local, (uint)Local.Length);
                System.IO.File.Delete(Path);
            }

            Path = System.IO.Path.Combine(Folder, "FL0163.csv");
            if (System.IO.File.Exists(Path))
            {
                Local = System.IO.File.ReadAllBytes(Path);
                MMCImportFile("FL0163.csv", Local, (uint)Local.Length);
                System.IO.File.Delete(Path);
            }

            Path = System.IO.Path.Combine(Folder, "FL0301.csv");
            if (System.IO.File.Exists(Path))
            {
                Local = System.IO.File.ReadAllBytes(Path);
                MMCImportFile("FL0301.csv", Local, (uint)Local.Length);
                System.IO.File.Delete(Path);
            }

            Path = System.IO.Path.Combine(Folder, "FL0305.csv");
            if (System.IO.File.Exists(Path))
            {
                Local = System.IO.File.ReadAllBytes(Path);
                MMCImportFile("FL0305.csv", Local, (uint)Local.Length);
                System.IO.File.Delete(Path);
            }
        }

        /// <summary>
        /// Size is passed as given, not taken from pBuffer.Length, so it must not exceed the array.
        /// </summary>
        public void KESSSign(byte[] pBuffer, UInt32 Size, UInt32 Seed)
        {
            KESS_Sign(pBuffer, Size, Seed);
        }
        
        /// <summary>
        /// RetVal stays 0 when DEVICE.FMW is absent, so that case returns the same value as a
        /// native result of 0.
        /// </summary>
        public Int32 KESSUpdateGOS(string Folder)
        {
            Int32 RetVal = 0;
            string Path = System.IO.Path.Combine(Folder, "DEVICE.FMW");
            byte[] Local = null;
            
            if (System.IO.File.Exists(Path))
            {
                Local = System.IO.File.ReadAllBytes(Path);
                // The local file is deleted before the update call, so it is gone whatever
                // KESS_UpdateGOS returns.
                System.IO.File.Delete(Path);
                RetVal = KESS_UpdateGOS(Local, (uint)Local.Length);
            }
            
            return RetVal;
        }

        /// <summary>
        /// ToArray copies the whole stream regardless of its Position, and Length is cast to Int32.
        /// </summary>
        public Int32 KESSUpdateGOS4037(ref MemoryStream M)
        {
            return KESS_UpdateGOS4037(M.ToArray(), (Int32)M.Length);
        }

        /// <summary>
        /// As with the GOS4037 update, the entire stream content is sent whatever the current
        /// Position.
        /// </summary>
        public Int32 KESSUpdateABL(ref MemoryStream M)
        {
            return KESS_UpdateABL(M.ToArray(), (Int32)M.Length);
        }

        /// <summary>
        /// Lines are appended to the caller's list without clearing it. For example, a report of
        /// "a\r\nb" adds two entries. No report data leaves the list unchanged.
        /// </summary>
        public void KESSDownloadReport(ref List<string> ReportList)
        {
            IntPtr ReportPtr = IntPtr.Zero;
            byte[] Report = null;
            Int32 Size = 0;
           
            KESS_DownloadReport(out ReportPtr, ref Size);

            if (ReportPtr != IntPtr.Zero && Size != 0)
            {
                Report = new byte[Size];
                System.Runtime.InteropServices.Marshal.Copy(ReportPtr, Report, 0, Size);
                MemoryStream M = new MemoryStream(Report, 0, Report.Length);
                // The report bytes are decoded as ASCII, so any byte above 127 becomes '?'.
                StreamReader Sr = new StreamReader(M, System.Text.Encoding.ASCII);

                while (!Sr.EndOfStream)
                {
                    ReportList.Add(Sr.ReadLine());
                }

                Sr.Close();
                M.Close();
            }
        }

        /// <summary>
        /// \File is created before \File\Rec so the nested folder has a parent. If either call
        /// throws, the method returns without downloading anything.
        /// </summary>
        public void KESSDownloadRecFiles(string SWPath)
        {
            try
            {
                MMCCreateDirectory(@"\File");
                MMCCreateDirectory(@"\File\Rec");
            }
            catch (Exception)
            {
                return;
            }

            KESSDownloadSDFiles(SWPath, @"\File\Rec");
        }

        /// <summary>
        /// Same steps as KESSDownloadRecFiles, with \System and \System\Dat as the card folders.
        /// </summary>
        public void KESSDownloadPwdFiles(string SWPath)
        {
            try
            {
                MMCCreateDirectory(@"\System");
                MMCCreateDirectory(@"\System\Dat");
            }
            catch (Exception)
            {
                return;
            }

            KESSDownloadSDFiles(SWPath, @"\System\Dat");
        }

        /// <summary>
        /// The log bytes are written at M's current position and M is not rewound, so the caller
        /// sets Position before reading.
        /// </summary>
        public void KESSDownloadLogFiles(ref MemoryStream M)
        {
            IntPtr LogPtr = IntPtr.Zero;
            byte[] Log = null;
            Int32 Size = 0;

            KESS_DownloadLogFiles(out LogPtr, ref Size);

            if (LogPtr != IntPtr.Zero && Size != 0)
            {
                Log = new byte[Size];
                System.Runtime.InteropServices.Marshal.Copy(LogPtr, Log, 0, Size);

                M.Write(Log, 0, Log.Length);
            }
        }

        /// <summary>
        /// Copies every file in one memory-card folder into SWPath. Names that would resolve
        /// outside SWPath, and files whose export reports an error, are skipped. The whole
        /// directory listing is collected before any file is exported.
        /// </summary>
        public void KESSDownloadSDFiles(string SWPath, string SDPath)
        {
            byte Error = 0;
            List<s_FILE_SD> FileList = new List<s_FILE_SD>();

            // The listing below is of this folder, because MMCFindFirst is given only a pattern.
            MMCSetCurrentDirectory(SDPath);

            if (MMCFindFirst("*.*"))
            {
                FileList = new List<s_FILE_SD>();
                do
                {
                    s_FILE_SD Local = new s_FILE_SD();
                    Local.Name = MMCGetName();
                    Local.Size = MMCGetSize();

                    FileList.Add(Local);
                } while (MMCFindNext());
            }
            
            // The 1500 ms pause runs even when the listing was empty.
            Thread.Sleep(1500);

            foreach (s_FILE_SD File in FileList)
            {
                // A card name that is rooted or contains ".." can make Combine resolve outside
                // SWPath; the next check drops such names.
                string Path = System.IO.Path.Combine(SWPath, File.Name);
                if (!IsPathInFolder(SWPath, Path))
                {
                    continue;
                }
                // The buffer is sized from the listed size, and that same size is given to the
                // export.
                byte[] Unpack = new byte[File.Size];
                MMCExportFile(File.Name, Unpack, File.Size, ref Error);
                if (Error != 0)
                {
                    continue;
                }
                // WriteAllBytes replaces any existing local file of the same name.
                System.IO.File.WriteAllBytes(Path, Unpack);                
            }
        }

        /// <summary>
        /// Resolves both paths to absolute form and compares them as prefixes, ignoring case. An
        /// empty or null Folder means the current directory.
        /// </summary>
        private static bool IsPathInFolder(string Folder, string FullName)
        {
            string BaseDir = System.IO.Path.GetFullPath(string.IsNullOrEmpty(Folder) ? "." : Folder);
            // The trailing separator stops a sibling folder from matching. With Folder "C:\Out",
            // BaseDir becomes "C:\Out\", so "C:\Out\a.bin" passes and "C:\Outside\a.bin" fails.
            if (!BaseDir.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                BaseDir += System.IO.Path.DirectorySeparatorChar;
            }
            // GetFullPath collapses "..", so "C:\Out\..\x.bin" becomes "C:\x.bin" and is rejected.
            string Target = System.IO.Path.GetFullPath(FullName);
            return Target.StartsWith(BaseDir, StringComparison.OrdinalIgnoreCase);
        }
        
        /// <summary>
        /// Walks Folder and every subfolder. Each file with extension .FMW, .FKW or .DAT, in any
        /// case, is sent to the device under its upper-cased name and then deleted.
        /// </summary>
        public bool KESSUpdateProtocol(string Folder, IStatusMonitor statusMonitor)
        {
            Int32 RetVal = 0;
            bool ps_fl_uprt = false;

            foreach (string file in Directory.GetFiles(Folder, "*.*", SearchOption.AllDirectories))
            {
                // Name and extension are upper-cased, so "fl0301.fmw" is sent as "FL0301.FMW" with
                // extension ".FMW".
                string fname = Path.GetFileName(file).ToUpper();
                string ext = Path.GetExtension(file).ToUpper();

                if (System.IO.File.Exists(file))
                {
                    if (ext == ".FMW" || ext == ".FKW" || ext == ".DAT")
                    {
                        byte[] Local = System.IO.File.ReadAllBytes(file);
                        // RetVal is reset to -1 for each file, so an empty file, which is never
                        // sent, cannot set the flag.
                        RetVal = -1;

                        if (Local.Length > 0)
                        {
                            // The window message and the progress signal both go out before the
                            // native call, one pair per non-empty file.
                            Messages.SendMessage(MessageHandle, Messages.WM_IPMSG, Messages.IPMSG_UPDATEPROTOCOL, fname);
                            statusMonitor.SignalProgressUpdate("IDS_UPDATE_PRT_N", 0, true, new object[] { fname });
                            
                            RetVal = KESS_UpdateProtocol(fname, ext, Local, Local.Length);
                        }

                        // The file is deleted whether or not the update returned 0.
                        File.Delete(file);
                        
                        if (RetVal == 0)
                        {
                            ps_fl_uprt = true;
                        }
                    }
                }
            }

            // True once any file sent has returned 0; an empty file is not sent and does not count.
            return ps_fl_uprt;
        }

        /// <summary>
        /// The whole stream is sent, regardless of Position.
        /// </summary>
        public void KESSUpdateCRP0063(ref MemoryStream M)
        {
            KESS_UpdateCRP0063(M.ToArray(), (Int32)M.Length);
        }

        /// <summary>
        /// Looks for four fixed .PLG files in Folder and sends each under the matching .prt name,
        /// the reverse of the .PLG mapping in KessNameToAlienName.
        /// </summary>
        public bool KESSUpdatePlugin(string Folder, IStatusMonitor statusMonitor)
        {
            string Path, ImportName;
            bool ps_fl_uprt = false;

            // The plugin folder is created and made current before any plugin is sent.
            MMCCreateDirectory(@"\System\Plugin");
            MMCSetCurrentDirectory(@"\System\Plugin");

            Path = System.IO.Path.Combine(Folder, "FP0310a.PLG");
            ImportName = @"FP0310a.prt";
            if (System.IO.File.Exists(Path))
            {
                byte[] PrtFile = System.IO.File.ReadAllBytes(Path);
                statusMonitor.SignalProgressUpdate("IDS_UPDATE_PRT_N", 0, true, new object[] { ImportName });
                
                // The bool from KESS_UpdatePlugin does not affect ps_fl_uprt; the flag turns true
                // whenever one of the four files exists.
                KESS_UpdatePlugin(ImportName, PrtFile, PrtFile.Length);
                ps_fl_uprt = true;
                System.IO.File.Delete(Path);
            }

            Path = System.IO.Path.Combine(Folder, "FP0310b.PLG");
            ImportName = @"FP0310b.prt";
            if (System.IO.File.Exists(Path))
            {
                byte[] PrtFile = System.IO.File.ReadAllBytes(Path);
                statusMonitor.SignalProgressUpdate("IDS_UPDATE_PRT_N", 0, true, new object[] { ImportName });
                
                KESS_UpdatePlugin(ImportName, PrtFile, PrtFile.Length);
                ps_fl_uprt = true;
                System.IO.File.Delete(Path);
            }

            Path = System.IO.Path.Combine(Folder, "FP0310c.PLG");
            ImportName = @"FP0310c.prt";
            if (System.IO.File.Exists(Path))
            {
                byte[] PrtFile = System.IO.File.ReadAllBytes(Path);
                statusMonitor.SignalProgressUpdate("IDS_UPDATE_PRT_N", 0, true, new object[] { ImportName });
                
                KESS_UpdatePlugin(ImportName, PrtFile, PrtFile.Length);
                ps_fl_uprt = true;
                System.IO.File.Delete(Path);
            }

            Path = System.IO.Path.Combine(Folder, "FP0314a.PLG");
            ImportName = @"FP0314a.prt";
            if (System.IO.File.Exists(Path))
            {
                byte[] PrtFile = System.IO.File.ReadAllBytes(Path);
                statusMonitor.SignalProgressUpdate("IDS_UPDATE_PRT_N", 0, true, new object[] { ImportName });
                
                KESS_UpdatePlugin(ImportName, PrtFile, PrtFile.Length);
                ps_fl_uprt = true;
                System.IO.File.Delete(Path);
            }

            return ps_fl_uprt;
        }
                        
        /// <summary>
        /// \File and \File\Rec are created in order; if either call throws, nothing is uploaded.
        /// </summary>
        public void KESSUpdateRecFiles(string SWPath)
        {
            try
            {
                MMCCreateDirectory(@"\File");
                MMCCreateDirectory(@"\File\Rec");
            }
            catch (Exception)
            {
                return;
            }

            KESSUpdateSDFiles(SWPath, "\\File\\Rec", ".REC");
        }

        /// <summary>
        /// Same pattern as KESSUpdateRecFiles, using \System\Dat and the .DAT extension.
        /// </summary>
        public void KESSUpdatePwdFiles(string SWPath)
        {
            try
            {
                MMCCreateDirectory(@"\System");
                MMCCreateDirectory(@"\System\Dat");
            }
            catch (Exception)
            {
                return;
            }

            KESSUpdateSDFiles(SWPath, "\\System\\Dat", ".DAT");
        }

        /// <summary>
        /// The entire stream content is sent, whatever its Position.
        /// </summary>
        public void KESSUpdateLogFiles(ref MemoryStream M)
        {
            KESS_UpdateLogFiles(M.ToArray(), (Int32)M.Length);
        }

        /// <summary>
        /// Only the top level of SWPath is scanned. Ext is compared with the upper-cased extension,
        /// so it must itself be upper case, like ".REC" or ".DAT".
        /// </summary>
        public void KESSUpdateSDFiles(string SWPath, string SDPath, string Ext)
        {
            MMCSetCurrentDirectory(SDPath);

            foreach (string file in Directory.GetFiles(SWPath))
            {
                string fname = Path.GetFileName(file).ToUpper();
                string ext = Path.GetExtension(file).ToUpper();

                if (System.IO.File.Exists(file))
                {
                    if (ext == Ext)
                    {
                        byte[] Local = System.IO.File.ReadAllBytes(file);
                        // The message carries 1 as its third argument and the upper-cased file
                        // name.
                        Messages.SendMessage(MessageHandle, Messages.WM_IPMSG, 1, fname);
                        
                        // A failing import is swallowed and the local file is still deleted on the
                        // next step.
                        try 
                        {
                            MMCImportFile(fname, Local, (uint)Local.Length);
                        }
                        catch (Exception)
                        {
                        }

                        System.IO.File.Delete(file);
                    }
                }
            }
        }

        // Ritorna 1 per insuccesso se c'è almeno un errore ed il file non è stato caricato.
        public Int32 KESSDownloadAbl(ref MemoryStream M)
        {
            // A nonzero code from KESS_GetFamABL is returned as is and M is left untouched. A 0
            // result without data is changed to 1, and data goes in at M's current position.
            Int32 RetVal = 1;
            IntPtr AblPtr = IntPtr.Zero;
            byte[] Abl = null;
            UInt32 Size = 0;

            RetVal = KESS_GetFamABL(out AblPtr, ref Size);
            if (RetVal != 0)
                return RetVal;

            if (AblPtr != IntPtr.Zero && Size != 0)
            {
                Abl = new byte[Size];
                System.Runtime.InteropServices.Marshal.Copy(AblPtr, Abl, 0, (Int32)Size);

                M.Write(Abl, 0, Abl.Length);
            }
            else
                RetVal = 1;

            return RetVal;
        }

        public Int32 KESSGetTicketABL(ref UInt16 Ticket)
        {
            return KESS_GetTicketABL(ref Ticket);
        }

        /// <summary>
        /// Abilitations must hold at least 1024 entries, because every byte of the local buffer is
        /// copied into it. Each nonzero byte becomes true and each zero byte false.
        /// </summary>
        public Int32 KESSGetOptionsABL(ref UInt16 Options, ref Boolean[] Abilitations)
        {
            Int32 RetVal;
            byte[] Local = new byte[1024];
            RetVal = KESS_GetOptionsABL(ref Options, Local);

            for (int i = 0; i < Local.Length; i++)
            {
                Abilitations[i] = Convert.ToBoolean(Local[i]);
            }
            return RetVal;
        }

        public Int32 KESSGetCounterABL(ref byte Threshold, ref byte Counter)
        {
            return KESS_GetCounterABL(ref Threshold, ref Counter);
        }

        /// <summary>
        /// The method returns true only when the native call succeeds and delivers a non-null,
        /// non-empty buffer. The log bytes are appended at M's current position.
        /// </summary>
        public bool KESSReadLog(Int32 Index, ref MemoryStream M)
        {
            bool ps_fl_back = false;
            IntPtr LogPtr = IntPtr.Zero;
            byte[] Log = null;
            Int32 Size = 0;

            ps_fl_back = KESS_ReadLog(Index, out LogPtr, ref Size);

            if (ps_fl_back)
            {
                if (LogPtr != IntPtr.Zero && Size != 0)
                {
                    Log = new byte[Size];
                    System.Runtime.InteropServices.Marshal.Copy(LogPtr, Log, 0, Size);

                    M.Write(Log, 0, Log.Length);
                }
                else
                    ps_fl_back = false;
            }
            return ps_fl_back;
        }

        /// <summary>
        /// Same logic as KESSReadLog but for the info log: it needs both success and data, and
        /// writes at the current position.
        /// </summary>
        public bool KESSReadInfoLog(Int32 Index, ref MemoryStream M)
        {
            bool ps_fl_back = false;
            IntPtr LogPtr = IntPtr.Zero;
            byte[] Log = null;
            Int32 Size = 0;

            ps_fl_back = KESS_ReadInfoLog(Index, out LogPtr, ref Size);

            if (ps_fl_back)
            {
                if (LogPtr != IntPtr.Zero && Size != 0)
                {
                    Log = new byte[Size];
                    System.Runtime.InteropServices.Marshal.Copy(LogPtr, Log, 0, Size);

                    M.Write(Log, 0, Log.Length);
                }
                else
                    ps_fl_back = false;
            }
            return ps_fl_back;
        }

        /// <summary>
        /// DeviceInfo is overwritten in place on every call.
        /// </summary>
        public void KESSInfo()
        {
            KESS_Info(ref DeviceInfo);
        }

        /// <summary>
        /// Iteratore dei LocationID dei device KESS connessi.
        /// </summary>
        public IEnumerable<uint> GetKESSDevicesLocID()
        {
            // The whole result is built before returning, so the native table is read only once
            // per call. If GetDevicesList fails, an empty list comes back rather than null.
            List<uint> locIds = new List<uint>();
            uint[] devices = GetDevicesList();
            if (devices == null)
            {
                return locIds;
            }

            for (int i = 0; i < MAX_DEVICES_COUNT; i++)
            {
                // Each pair holds the location id at even index i * 2 and the type at i * 2 + 1.
                // For example, the table {0x1234, 1, 0xFFFF, 0, …} yields the single id 0x1234.
                uint deviceType = devices[i * 2 + 1];
                if (((DeviceTypeDLL)deviceType == DeviceTypeDLL.KESS) ||
                    ((DeviceTypeDLL)deviceType == DeviceTypeDLL.OpenCantTell))
                {
                    locIds.Add(devices[i * 2]);
                }
            }

            return locIds;
        }

        public IEnumerable<uint> GetLoaderDevicesLocID()
        {
            // Same walk as GetKESSDevicesLocID but matching Loader. An OpenCantTell entry appears
            // in both lists.
            List<uint> locIds = new List<uint>();
            uint[] devices = GetDevicesList();
            if (devices == null)
            {
                return locIds;
            }

            for (int i = 0; i < MAX_DEVICES_COUNT; i++)
            {
                uint deviceType = devices[i * 2 + 1];
                if (((DeviceTypeDLL)deviceType == DeviceTypeDLL.Loader) ||
                    ((DeviceTypeDLL)deviceType == DeviceTypeDLL.OpenCantTell))
                {
                    locIds.Add(devices[i * 2]);
                }
            }

            return locIds;
        }

        public uint[] GetDevicesList()
        {
            // The table has 20 entries: MAX_DEVICES_COUNT pairs of location id and type.
            uint[] devices = new uint[MAX_DEVICES_COUNT * 2];

            for (int i = 0; i < MAX_DEVICES_COUNT; i++)
            {
                devices[i * 2 + 1] = 0;
                // Every pair is preset to location 0xFFFF with type 0, which is
                // DeviceTypeDLL.NoDevice, so slots the native call leaves untouched match neither
                // filter.
                devices[i * 2] = 0xFFFF;
            }
            // If the native call returns false, the method returns null, which both filters turn
            // into an empty list.
            if (!GetDevicesInfoList(devices))
            {
                devices = null;
            }
            return devices;
        }

        public Int32 KESSGetRecordABL(byte N, byte[] Record, byte L)
        {
            return KESS_GetRecordABL(N, Record, L);
        }

        public void KESSSetMessageHandle(IntPtr Handle)
        {
            // The handle is stored as given and used by later update calls; it is not validated
            // here.
            MessageHandle = Handle;
        }

        /// <summary>
        /// Parses one report line of the form "&lt;device path&gt;;&lt;hex CRC&gt;". For example,
        /// "\System\Protocol\FL0301.prt;1A2B3C4D" gives KessName "FL0301.prt", CRC32 0x1A2B3C4D and
        /// AlienName "F0301.FMW". The method returns false for null or empty lines, for lines
        /// without a CRC field and for paths outside the Crp, Protocol and Plugin folders. In those
        /// cases the ref outputs are left untouched.
        /// </summary>
        public bool KESSReportLineData(string ReportLine, ref string KessName, ref string AlienName, ref uint CRC32)
        {
            if (ReportLine == null || ReportLine == String.Empty)
            {
                return false;
            }

            // Fields after the second are ignored; for example, "a;b;c" uses only "a" and "b".
            string[] Fields = ReportLine.Split(';');
            if (Fields.Length < 2)
            {
                return false;
            }
            string FLName = Fields[0];
            string DeviceCRC = Fields[1];
            // For "\System\Protocol\FL0301.prt", GetDirectoryName gives "\System\Protocol", and
            // appending "\" makes it comparable with the three allowed folders.
            string Dir = Path.GetDirectoryName(FLName) + "\\";
            
            // The folder comparison is case-sensitive, so "\system\crp\" is rejected.
            if(Dir != "\\System\\Crp\\" && Dir != "\\System\\Protocol\\" && Dir != "\\System\\Plugin\\")
            {
                return false;
            }

            KessName = Path.GetFileName(FLName);
            // A CRC field that is not hexadecimal, or exceeds 32 bits, throws here after KessName
            // has already been assigned.
            CRC32 = Convert.ToUInt32(DeviceCRC, 16);
            AlienName = KessNameToAlienName(KessName);
            return true;
        }

        /// <summary>
        /// Maps a file name on the device to the matching local update file name. First the
        /// extension changes: .crp becomes .DAT, .prt becomes .FMW and .kprt becomes .FKW. Then the
        /// first "L", if there is one, is removed, in either case. For example, "FL0301.prt" becomes
        /// "FL0301.FMW", which becomes "F0301.FMW".
        /// </summary>
        public string KessNameToAlienName(string KessName)
        {
            // Stays empty for any other extension. IndexOf on an empty string returns -1, so the
            // method then returns an empty string.
            string AlienName = String.Empty;
            // Conversione Kess > Alien

            if (KessName == "FP0310a.prt" || KessName == "FP0310b.prt" ||
                KessName == "FP0310c.prt" || KessName == "FP0314a.prt")
            {
                // The four plugin names become .PLG, for example "FP0310a.prt" → "FP0310a.PLG".
                // They return early and skip the "L" removal.
                AlienName = Path.ChangeExtension(KessName, ".PLG");
                return AlienName;
            }

            if (KessName == "CMNNS_MSG.crp")
            {
                // This name returns before the "L" removal step.
                AlienName = Path.ChangeExtension(KessName, ".DAT");
                return AlienName;
            }

            // Only all-lower or all-upper extensions match; a mixed-case ".Prt" falls through and
            // gives an empty result.
            if (Path.GetExtension(KessName) == ".crp" || Path.GetExtension(KessName) == ".CRP")
            {
                AlienName = Path.ChangeExtension(KessName, ".DAT");
            }
            else if (Path.GetExtension(KessName) == ".prt" || Path.GetExtension(KessName) == ".PRT")
            {
                AlienName = Path.ChangeExtension(KessName, ".FMW");
            }
            else if (Path.GetExtension(KessName) == ".kprt" || Path.GetExtension(KessName) == ".KPRT")
            {
                AlienName = Path.ChangeExtension(KessName, ".FKW");
            }

            // The first "L" anywhere in the result is removed. For example, "XL12.kprt" →
            // "XL12.FKW" → "X12.FKW"; the three new extensions contain no L.
            int LIndex = AlienName.IndexOf("L", StringComparison.OrdinalIgnoreCase);
            if (LIndex >= 0)
            {
                AlienName = AlienName.Remove(LIndex, 1);
            }
            return AlienName;
        }

        public void KESSSetTimeDate()
        {
            KESS_SetTimeDate();
        }

        public Int32 KESSGetLastLogNum()
        {
            return KESS_GetLastLogNum();
        }

        public bool KESSIsFlashLogSaved()
        {
            return KESS_IsFlashLogSaved();
        }

        public bool KESSSaveFlashLog()
        {
            return KESS_SaveFlashLog();
        }

        public void KESSExportFile(out byte[] pFile, ref uint Size)
        {
            // The incoming Size is ignored and always overwritten. It is set to 0, with pFile
            // null, when no data comes back.
            IntPtr FilePtr = IntPtr.Zero;
            
            uint FileSize = 0;

            KESS_ExportFile(out FilePtr, ref FileSize);

            if (FilePtr != IntPtr.Zero && FileSize != 0)
            {
                pFile = new byte[FileSize];
                Marshal.Copy(FilePtr, pFile, 0, (int)FileSize);
                Size = FileSize;
            }
            else
            {
                pFile = null;
                Size = 0;
            }
        }

        public void KESSImportFileEx(byte[] M, string FileName)
        {
            // The length is taken from the array itself and FileName is sent as ANSI text.
            KESS_ImportFileEx(M, (uint)M.Length, FileName);
        }

        public void KESSImportFile(MemoryStream M)
        {
            // ToArray sends the full stream content whatever its Position.
            KESS_ImportFile(M.ToArray(), (uint)M.Length);
        }

        public void KESSGetFileInfo(Int32 protocol, byte[] pFile, Int32 fileSize,
            ref s_IDFILE IDFile)
        {
            // fileSize is passed as given, not checked against pFile.Length. IDFile is filled in
            // place.
            KESS_GetFileInfo(protocol, pFile, fileSize, ref IDFile);
        }

        public void CreateReport()
        {
            Create_Report();
        }

        public Int32 KESSWaitForFirmware(Int32 Seconds)
        {
            // Seconds is passed through and the native result returned unchanged.
            return KESS_WaitForFirmware(Seconds);
        }

        public void KESSPurge()
        {
            KESS_Purge();
        }

        public void Alien_ExchangeFileName(byte[] Protocol)
        {
            // The byte array is handed over as is; no length is passed with it.
            AlienExchangeFileName(Protocol);
        }

        public Int32 KESSCertPresent()
        {
            return KESS_CertPresent();
        }

        public Int32 KESSSetCertOffline(bool offline)
        {
            return KESS_SetCertOffline(offline);
        }

        public Int32 KESSGetCertD1(UInt16 Mode, out byte[] pCertD1, ref uint SizeD1)
        {
            // SizeD1 is updated by the native call. pCertD1 is null when the pointer is null or
            // the size is zero, and RetVal is returned in every case.
            Int32 RetVal = 0;
            IntPtr Local = IntPtr.Zero;
            RetVal = KESS_GetCertD1(Mode, out Local, ref SizeD1);

            if (Local != IntPtr.Zero && SizeD1 != 0)
            {
                pCertD1 = new byte[SizeD1];
                System.Runtime.InteropServices.Marshal.Copy(Local, pCertD1, 0, (int)SizeD1);
            }
            else
            {
                pCertD1 = null;
            }
            return RetVal;
        }

        public Int32 KESSGetCertD2(UInt16 Mode, byte[] pCertS1, UInt32 SizeS1, out byte[] pCertD2, ref UInt32 SizeD2)
        {
            // Same as KESSGetCertD1, except pCertS1 and SizeS1 go in first; pCertD2 is null when
            // nothing came back.
            Int32 RetVal = 0;
            IntPtr Local = IntPtr.Zero;
            RetVal = KESS_GetCertD2(Mode, pCertS1, SizeS1, out Local, ref SizeD2);

            if (Local != IntPtr.Zero && SizeD2 != 0)
            {
                pCertD2 = new byte[SizeD2];
                System.Runtime.InteropServices.Marshal.Copy(Local, pCertD2, 0, (int)SizeD2);
            }
            else
            {
                pCertD2 = null;
            }
            return RetVal;
        }

        public Int32 KESSCloseCert(UInt16 Mode, byte[] pCertS2, UInt32 SizeS2)
        {
            // pCertS2 and SizeS2 are passed through unchanged.
            return KESS_CloseCert(Mode, pCertS2, SizeS2);
        }

        public void KESSDescramble(ref MemoryStream M, UInt32 Key)
        {
            // The read starts at M's current position while Data covers the whole length, so M has
            // to be at Position 0 for all of its bytes to be processed.
            byte[] Data = new byte[M.Length];
            M.Read(Data, 0, Data.Length);
            KESS_DeScrambleFile(Data, Data.Length, Key);
            // The stream is rewound and overwritten with the descrambled bytes, which leaves
            // Position at the end.
            M.Position = 0;
            M.Write(Data, 0, Data.Length);
        }

        public Int32 KESSServerPresent()
        {
            return KESS_ServerPresent();
        }

        public Int32 KESSServerExchangeDataIn(out byte[] pBuf, ref uint bufSize)
        {
            // bufSize is updated by the native call. pBuf is null when no data came back, and
            // RetVal is returned regardless.
            Int32 RetVal = 0;
            IntPtr Local = IntPtr.Zero;
            RetVal = KESS_ServerExchangeDataIn(out Local, ref bufSize);

            if (Local != IntPtr.Zero && bufSize != 0)
            {
                pBuf = new byte[bufSize];
                System.Runtime.InteropServices.Marshal.Copy(Local, pBuf, 0, (int)bufSize);
            }
            else
            {
                pBuf = null;
            }
            return RetVal;
        }

        public Int32 KESSServerExchangeDataOut(byte[] pBuf, uint bufSize)
        {
            // bufSize is passed as given, not taken from pBuf.Length.
            return KESS_ServerExchangeDataOut(pBuf, bufSize);
        }

        public Int32 KESSServerExchangeWait()
        {
            return KESS_ServerExchangeWait();
        }

        public void KESSScramble(byte[] pBuffer, UInt32 Key)
        {
            // The whole array is scrambled and the result is left in pBuffer.
            KESS_ScrambleFile(pBuffer, pBuffer.Length, Key);
        }

        public string KESSGetFileID(Int32 Protocol)
        {
            // Returns a new managed copy of the ANSI text the native call produced.
            return KESS_GetFileID(Protocol);
        }
        #endregion

        #region GeniusMobile DLL Functions
        public UInt16 GeniusGetClassVersion()
        {
            return Genius_GetClassVersion();
        }

        public UInt32 GeniusGetNumberOfItems()
        {
            return Genius_GetNumberOfItems();
        }

        public void GeniusInitialize()
        {
            Genius_Initialize();
        }

        public bool GeniusAddItem(UInt32 dwIndex, string sItem)
        {
            // The string goes over as a char array with the array's own length and no added
            // terminator.
            return Genius_AddItem(dwIndex, sItem.ToCharArray());
        }

        public bool GeniusSetData(byte[] pData, UInt32 dwDataSize)
        {
            // dwDataSize is passed as given, not checked against pData.Length.
            return Genius_SetData(pData, dwDataSize);
        }

        public bool GeniusLoadInfo(byte[] pBuffer, UInt32 dwBufferSize)
        {
            return Genius_LoadInfo(pBuffer, dwBufferSize);
        }

        public Int32 GeniusLoadFile(byte[] pFile, UInt32 dwFileSize)
        {
            return Genius_LoadFile(pFile, dwFileSize);
        }

        public UInt16 GeniusGetHeaderVersion()
        {
            return Genius_GetHeaderVersion();
        }

        public string GeniusGetItem(UInt32 dwIndex)
        {
            return Genius_GetItem(dwIndex);
        }

        public UInt32 GeniusGetDataSize()
        {
            return Genius_GetDataSize();
        }

        public bool GeniusSaveData(byte[] pData)
        {
            // No length is passed with pData, so the caller sizes it.
            return Genius_SaveData(pData);
        }

        public UInt32 GeniusGetFileSize()
        {
            return Genius_GetFileSize();
        }

        public bool GeniusSaveFile(byte[] pFile)
        {
            // As with GeniusSaveData, only the array goes to the native side, without its length.
            return Genius_SaveFile(pFile);
        }

        public bool GeniusCheckData()
        {
            return Genius_CheckData();
        }
        #endregion GeniusMobile DLL Functions
    }
}
