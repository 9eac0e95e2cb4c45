/*
 * Interop layouts for loader table records: a plug-in description as an ANSI string pointer, a
 * mode's plug-in IDs, and table description and help as fixed inline arrays. Field order is the
 * native layout, because C# structs are sequential by default.
 */
using System.Runtime.InteropServices;

namespace KSuiteCommon.Devices.KTag
{
    public struct s_L_TABLEPLUGINDATA
    {
        [MarshalAs(UnmanagedType.I4)]
        public int ID;

        [MarshalAs(UnmanagedType.LPStr)]
        public string Description;
    };

    public struct s_L_MODE_PLUGIN
    {
        [MarshalAs(UnmanagedType.I4)]
        public int Mode;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public int[] PlugInIDArray;
    };

    public struct s_L_TABLEDATA
    {
        [MarshalAs(UnmanagedType.I4)]
        public int ID;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public char[] Description;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
        public char[] Help;
    };
}
