/*
 * Plain record of index, tool, mode, family and plug-in numbers with a help name.
 */
using System;

namespace KSuiteTables
{
    public struct s_VSL
    {
        public int Index;
        public int Tool;
        public int Mode;
        public int KessFam;
        public int GeniusFam;
        public int PlugIn;
        public string HelpName;
    };
}
