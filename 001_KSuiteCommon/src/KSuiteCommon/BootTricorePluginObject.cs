namespace KSuiteCommon
{
    /// <summary>
    /// Plain holder; the constructor copies Bo, Pl, He and De in order, without checks.
    /// </summary>
    public class BootTricorePluginObject
    {
        public string BootId { get; set; }
        public string PluginId { get; set; }
        public string Help { get; set; }
        public string Descrizione { get; set; }

        public BootTricorePluginObject(string Bo, string Pl, string He, string De)
        {
            BootId = Bo;
            PluginId = Pl;
            Help = He;
            Descrizione = De;
        }
    }
}
