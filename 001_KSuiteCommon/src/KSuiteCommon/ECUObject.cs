using System;

namespace KSuiteCommon
{
    /// <summary>
    /// Object used to represent an ECU device
    /// </summary>
    public class ECUObject
    {
        /// <summary>
        /// Brand
        /// </summary>
        public string Brand { get; set; }

        /// <summary>
        /// Version
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Type
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="B">Brand</param>
        /// <param name="V">Version</param>
        /// <param name="T">Type</param>
        public ECUObject(string B, string V, string T)
        {
            // Values are stored as given; null or empty strings are not checked, so any of the
            // three properties may be null.
            Brand = B;
            Version = V;
            Type = T;
        }
    }
}
