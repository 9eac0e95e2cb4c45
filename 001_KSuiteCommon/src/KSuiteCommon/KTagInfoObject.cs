namespace KSuiteCommon
{
    /// <summary>
    /// Plain holder. ComingSoon and Enabled are kept as strings exactly as passed, not as bools.
    /// </summary>
    public class KTagInfoObject
    {
        public string Group { get; set; }
        public string Prt { get; set; }
        public string ComingSoon { get; set; }
        public string Enabled { get; set; }
        public string EnabledIconName { get; set; }

        public KTagInfoObject(string Gr, string Pr, string Cs, string En, string EnIcon)
        {
            Group = Gr;
            Prt = Pr;
            ComingSoon = Cs;
            Enabled = En;
            EnabledIconName = EnIcon;
        }
    }
}
