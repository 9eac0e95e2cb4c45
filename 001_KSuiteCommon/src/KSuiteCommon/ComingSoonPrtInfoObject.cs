/*
 * Holds five text values for one entry, all set by the constructor in argument order; Enabled is
 * stored as a string and is not parsed.
 */
using System.Xml.Serialization;

namespace KSuiteCommon
{
    public class ComingSoonPrtInfoObject 
    {
        public string Prt { get; set; }
        public string Group { get; set; }
        public string Desc { get; set; }
        public string Enabled { get; set; }
        public string EnabledIconName { get; set; }
        
        public ComingSoonPrtInfoObject(string Pr, string Gr, string De, string En, string EnIcon)
        {
            Prt = Pr;
            Group = Gr;
            Desc = De;
            Enabled = En;
            EnabledIconName = EnIcon;
        }
    }
}
