/*
 * Interop layouts for table records, with 255-element inline text arrays for description, info and
 * help, plus 32-bit ID, family and plug-in numbers. Marshalling copies these arrays inline in the
 * struct rather than as pointers, and field order sets the native layout.
 */
using System.Runtime.InteropServices;

namespace KSuiteCommon.Devices.Kess
{
    public struct s_K_TABLEDATA
    {
        [MarshalAs(UnmanagedType.I4)]
        public int ID;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
        public char[] Description;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
        public char[] Info;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
        public char[] Help;

        [MarshalAs(UnmanagedType.I4)]
        public int KessFam;

        [MarshalAs(UnmanagedType.I4)]
        public int GeniusFam;

        [MarshalAs(UnmanagedType.I4)]
        public int PlugIn;
    };

    public struct s_K_TABLEPLUGINDATA
    {
        [MarshalAs(UnmanagedType.I4)]
        public int ID;

        [MarshalAs(UnmanagedType.I4)]
        public int PlugIn;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
        public char[] Description;
    };
}
