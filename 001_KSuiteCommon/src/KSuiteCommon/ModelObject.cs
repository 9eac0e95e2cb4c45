namespace KSuiteCommon
{
    /// <summary>
    /// Plain holder; the constructor copies Mo, Ge, Co and Ty without checks.
    /// </summary>
    public class ModelObject
    {
        public string Model { get; set; }
        public string Generation { get; set; }
        public string Code { get; set; }
        public string Type { get; set; }

        public ModelObject(string Mo, string Ge, string Co, string Ty)
        {
            Model = Mo;
            Generation = Ge;
            Code = Co;
            Type = Ty;
        }
    }
}
