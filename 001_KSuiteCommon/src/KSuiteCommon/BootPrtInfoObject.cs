/*
 * Holds nine strings describing one entry; the constructor sets them all at once and the public
 * properties read them back, with every field, Enabled included, kept as a string.
 */
using System;

namespace KSuiteCommon
{
    public class BootPrtInfoObject
    {
        public String Prt { get; set; }
        public String ID { get; set; }
        public String Centralina { get; set; }
        public String Info { get; set; }
        public String Help { get; set; }
        public String KG { get; set; }
        public String Plugin { get; set; }
        public String Enabled { get; set; }
        public String EnabledIconName { get; set; }

        /// <summary>
        /// Each argument goes to the property in the same position, with no checks, so nulls and
        /// empty strings are stored as passed.
        /// </summary>
        public BootPrtInfoObject(String P,String Id,String Cen,String In,String He, String Kg, string Pl, String En, String EnIc)
        {
            this.Prt = P;
            this.ID = Id;
            this.Centralina = Cen;
            this.Info = In;
            this.Help = He;
            this.KG = Kg;
            this.Plugin = Pl;
            this.Enabled = En;
            this.EnabledIconName = EnIc;
        }
    }
}
