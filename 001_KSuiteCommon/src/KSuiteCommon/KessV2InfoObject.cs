namespace KSuiteCommon
{
    /// <summary>
    /// Plain holder. ComingSoon, Enabled and Read stay strings, while Unlock and UnlockWithKTag are
    /// bools; the constructor copies all eight without checks.
    /// </summary>
    public class KessV2InfoObject
    {
        public string Prt { get; set; }
        public string ComingSoon { get; set; }
        public string Enabled { get; set; }
        public string EnabledIconName { get; set; }
        public string Read { get; set; }
        public bool Unlock { get; set; }
        public bool UnlockWithKTag { get; set; }
        public string KTagPrtForUnlock { get; set; }

        public KessV2InfoObject(string Pr, string Cs, string En, string EnIcon, string Rd, bool Un, bool UnKt, string KtPr)
        {
            Prt = Pr;
            ComingSoon = Cs;
            Enabled = En;
            EnabledIconName = EnIcon;
            Read = Rd;
            Unlock = Un;
            UnlockWithKTag = UnKt;
            KTagPrtForUnlock = KtPr;
        }
    }
}
