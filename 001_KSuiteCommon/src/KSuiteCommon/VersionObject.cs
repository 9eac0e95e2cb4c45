/*
 * Plain holder for a version label and its two emission strings, set by the constructor in the
 * order V, EE, EU and writable afterwards.
 */
using System;

namespace KSuiteCommon
{
    public class VersionObject
    {
        public string Version { get; set; }
        public string EmissEuro {get;set;}
        public string EmissUSA { get; set; }

        #region Costruttori
        public VersionObject(string V, string EE, string EU)
        {
            Version = V;
            EmissEuro = EE;
            EmissUSA = EU;
        }
        #endregion
    }
}
