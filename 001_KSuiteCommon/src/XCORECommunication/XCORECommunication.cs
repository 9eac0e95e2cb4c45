/*
 * Wraps a native library through P/Invoke and exposes its entry points as instance methods that
 * return the native integer status. Most public methods pass their arguments straight through. The
 * serial-number, firmware-version, report and send/receive wrappers allocate or convert buffers
 * and write their outputs only when the status is 0. The class has no fields, so the instance
 * carries nothing between calls.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;

namespace XCORECommunication
{
    public class XCORECommunication
    {
        /// <summary>
        /// Every import below resolves against this one library name with the stdcall convention,
        /// so renaming or moving the library affects all of them.
        /// </summary>
        private const string DllFileName = "XCoreCommand.dll";

        /// <summary>
        /// Pack = 1 removes padding, and the struct's default Ansi charset marshals each char as
        /// one byte, so the native layout is 4 + 6 + 4 = 14 bytes in field order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct XCORE_ABL_DATA
        {
            [MarshalAs(UnmanagedType.U4)]
            public uint KessSN;

            /// <summary>
            /// SizeConst fixes the marshalled array at exactly 6 elements, so the native side
            /// always sees 6 bytes here whatever the managed array length.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public char[] CodCli;

            [MarshalAs(UnmanagedType.U4)]
            public uint RemainingTime;
        };

        [DllImport(DllFileName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int XCORE_AlienKey_LoadAPP_Resource(Byte[] XCR_App, int appSize);

        [DllImport(DllFileName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int XCORE_OpenSession();

        [DllImport(DllFileName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int XCORE_CloseSession();

        [DllImport(DllFileName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int XCORE_GetKeySerialNumber(Byte[] keySn);

        [DllImport(DllFileName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int XCORE_GetInfoABL(ref XCORE_ABL_DATA infoAbl);

        [DllImport(DllFileName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int XCORE_GetKeyFirmwareVer(Byte[] fmwVer);

        [DllImport(DllFileName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int XCORE_GetTimeRemaining(ref UInt64 time);

        [DllImport(DllFileName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int XCORE_SendD1_ReceiveS1(Byte[] bufD1, int bufD1Size,
            [MarshalAs(UnmanagedType.LPStr)]
            String prtName,
            Byte[] bufS1, ref int bufS1Size);

        [DllImport(DllFileName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int XCORE_SendD2_ReceiveS2(Byte[] bufD2, int bufD2Size,
            [MarshalAs(UnmanagedType.LPStr)]
            String prtName,

            Byte[] bufS2, ref int bufS2Size);

        [DllImport(DllFileName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int XCORE_UpdateABL(Byte[] ABL, int size);

        [DllImport(DllFileName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int XCORE_GetSign(Byte[] sign, UInt32 timeStamp);

        [DllImport(DllFileName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int XCORE_ExportReport(Byte[] report, ref int size);

        [DllImport(DllFileName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int XCORE_ImportFile(Byte[] buffer,
            [MarshalAs(UnmanagedType.LPStr)]
            string dirName,
            [MarshalAs(UnmanagedType.LPStr)]
            string fileName,
            ushort size);

        [DllImport(DllFileName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int XCORE_FindKey(
           [MarshalAs(UnmanagedType.LPStr)]
            string label);

        [DllImport(DllFileName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int XCORE_UpdateFirmwareBootKey();

        [DllImport(DllFileName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int XCORE_UpdateFirmware(
            [MarshalAs(UnmanagedType.LPStr)]
            string label,
            Byte[] buffer, UInt32 size);

        #region "Public APIs"

        public int XCore_FindKey(string label)
        {
            return XCORE_FindKey(label);
        }

        /// <summary>
        /// Returns true when the lookup status is 1 or 2; it queries the fixed label shown rather
        /// than its parameter.
        /// </summary>
        public bool IsXCorePluggedIn(string label)
        {
            int status = XCore_FindKey("xCore K");

            if ((status == 1) || (status == 2))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Stricter than IsXCorePluggedIn: only status 1 counts, so a status of 2 reads as plugged
        /// in but not available.
        /// </summary>
        public bool IsXCoreAvailable(string label)
        {
            int status = XCore_FindKey("xCore K");

            if (status == 1)
                return true;
            else
                return false;
        }

        public int XCore_OpenSession()
        {
            return XCORE_OpenSession();
        }

        public int XCore_CloseSession()
        {
            return XCORE_CloseSession();
        }


        public int XCore_AlienKey_LoadAPP_Resource(Byte[] app, int size)
        {
            return XCORE_AlienKey_LoadAPP_Resource(app, size);
        }

        public int XCore_UpdateFirmwareBootKey()
        {
            return XCORE_UpdateFirmwareBootKey();
        }

        /// <summary>
        /// keySN is left untouched when the native call fails, so callers should check the returned
        /// status before using it.
        /// </summary>
        public int XCore_GetKeySerialNumber(ref string keySN)
        {
            int status = 0;
            // The native call fills this fixed 16-byte buffer, which gives a 32-character hex
            // serial.
            Byte[] sn = new Byte[16];

            status = XCORE_GetKeySerialNumber(sn);

            if (status == 0)
            {
                // BitConverter yields uppercase pairs joined by dashes, for example bytes 0x0A,
                // 0xFF give "0A-FF", which becomes "0AFF" once the dashes are removed.
                keySN = BitConverter.ToString(sn, 0, sn.Length).Replace("-", "");
            }

            return status;
        }

        public int XCore_GetInfoABL(ref XCORE_ABL_DATA infoAbl)
        {
            return XCORE_GetInfoABL(ref infoAbl);
        }

        public int XCore_GetTimeRemaining(ref UInt64 timeRem)
        {
            return XCORE_GetTimeRemaining(ref timeRem);
        }

        public int XCore_GetKeyFirmwareVer(ref string fwVersion)
        {
            int status = 0;
            // The version is read as exactly 5 bytes; any unused zero bytes stay in the string as
            // '\0' characters after ASCII decoding.
            Byte[] fwVer = new Byte[5];

            status = XCORE_GetKeyFirmwareVer(fwVer);

            if (status == 0)
            {
                fwVersion = System.Text.Encoding.ASCII.GetString(fwVer);
            }

            return status;
        }

        public int XCore_GetSign(Byte[] sign, UInt32 seed)
        {
            return XCORE_GetSign(sign, seed);
        }

        /// <summary>
        /// Lines are appended to the caller's list, which must already exist and is not cleared
        /// first, so repeated calls accumulate entries.
        /// </summary>
        public int XCore_ExportReport(ref List<string> ReportList)
        {
            int status = 0;
            int reportSize = 0;
            // Fixed receive buffer of 5000 bytes handed to the native export.
            Byte[] report = new Byte[500 * 10];


            // The native side reports how many bytes it wrote through reportSize, which starts at
            // 0.
            status = XCORE_ExportReport(report, ref reportSize);

            if (status == 0)
            {
                // Only the first reportSize bytes are read, so leftover zero bytes in the buffer
                // never become report lines.
                MemoryStream ms = new MemoryStream(report, 0, reportSize);
                StreamReader reader = new StreamReader(ms, System.Text.Encoding.ASCII);

                // ReadLine splits on CR, LF or CRLF, and a final line without a terminator is
                // still returned.
                while (!reader.EndOfStream)
                {
                    ReportList.Add(reader.ReadLine());
                }

                reader.Close();
                ms.Close();
            }

            return status;
        }

        public int XCore_UpdateFirmware(string label, Byte[] fwData, uint fwSize)
        {
            return XCORE_UpdateFirmware(label, fwData, fwSize);
        }


        public int XCore_ImportFile(Byte[] buffer, string dirName, string fileName, ushort size)
        {
            return XCORE_ImportFile(buffer, dirName, fileName, size);
        }

        /// <summary>
        /// The size sent to the native side is always the full array length; a null array throws
        /// before the native call.
        /// </summary>
        public int XCore_UpdateABL(Byte[] abl)
        {
            return XCORE_UpdateABL(abl, abl.Length);
        }

        /// <summary>
        /// The native side reports the received length through bufSize, starting from 0 rather than
        /// from the caller's S1Size.
        /// </summary>
        public int XCore_SendD1_ReceiveS1(Byte[] bufD1, int D1Size, String protocol, Byte[] bufS1, ref uint S1Size)
        {
            int status = 0;
            int bufSize = 0;

            status = XCORE_SendD1_ReceiveS1(bufD1, D1Size, protocol, bufS1, ref bufSize);

            if (status == 0)
            {
                // S1Size is updated only on success and otherwise keeps whatever value the caller
                // passed in.
                S1Size = (uint)bufSize;
            }

            return status;
        }

        /// <summary>
        /// Mirrors XCore_SendD1_ReceiveS1 for the D2/S2 exchange: the received length is copied
        /// into S2Size only when the status is 0.
        /// </summary>
        public int XCore_SendD2_ReceiveS2(Byte[] bufD2, int D2Size, String protocol, Byte[] bufS2, ref uint S2Size)
        {
            int status = 0;
            int bufSize = 0;

            status = XCORE_SendD2_ReceiveS2(bufD2, D2Size, protocol, bufS2, ref bufSize);

            if (status == 0)
            {
                S2Size = (uint)bufSize;
            }

            return status;
        }


        #endregion
    }

}
