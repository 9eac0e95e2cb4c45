/*
 * Plain data holder for an accessory record: an integer Id plus four strings, all set by the
 * constructor in parameter order and writable afterwards.
 */
namespace KSuiteCommon
{
    public class AccessoryObject
    {
        public int Id { get; set; }
        public string IdCable { get; set; }
        public string IdCat { get; set; }
        public string CableDesc { get; set; }
        public string LinkStore { get; set; }


        #region Costruttori
        public AccessoryObject(int I, string IC, string ICa, string CD, string LS)
        {
            Id = I;
            IdCable = IC;
            IdCat = ICa;
            CableDesc = CD;
            LinkStore = LS;
        }
        #endregion
    }
}
