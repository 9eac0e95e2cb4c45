/*
 * Holds one tag's subscription data for display, with two text properties derived from other
 * fields.
 */
using System.Collections.Generic;

namespace KSuiteService.Data
{
    public class KTagSubscriptionInfo
    {
        public string SerialNumber { get; set; }
        public string ClientID { get; set; }
        public bool IsMaster { get; set; }
        /// <summary>
        /// Maps IsMaster to a label: true gives "Master", false gives "Slave".
        /// </summary>
        public string MasterVersion
        {
            get
            {
                if (IsMaster)
                {
                    return "Master";
                }
                else return "Slave";
            }
        }
        public string MasterCustomerCode { get; set; }
        public string ExpirationDateString
        {
            get
            {
                // Uses the first package's expiration as the tag's; with an empty list, the
                // constructor default, it shows "---".
                return Packages.Count > 0 ? Packages[0].ExpirationDateString : "---";
            }
        }
        public List<PackageSubscriptionInfo> Packages { get; set; }

        public KTagSubscriptionInfo()
        {
            this.Packages = new List<PackageSubscriptionInfo>();
        }
    }
}
