using System;
using System.Collections.Generic;

namespace KSuiteService.Data
{
    public class PackageSubscriptionInfo
    {
        public string Name { get; set; }
        public DateTime ExpirationDate { get; set; }
        /// <summary>
        /// IsActive and IsExpiring are settable on their own; nothing here derives them from
        /// ExpirationDate.
        /// </summary>
        public bool IsActive { get; set; }
        public bool IsExpiring { get; set; }
        public string ExpirationDateString
        {
            get
            {
                // ToShortDateString uses the current culture, so this text differs between
                // machines and is for display, not parsing.
                return ExpirationDate.ToShortDateString();
            }
        }
    }

    public class ECMSubscriptionInfo
    {
        public string SerialNumber { get; set; }
        public string ClientID { get; set; }
        public DateTime ExpirationDate { get; set; }
        public int CreditsAvailable { get; set; }
    }
}
