namespace KSuiteService.Data
{
    /// <summary>
    /// Adds no members, so any change to KTagSubscriptionInfo also changes this type.
    /// </summary>
    public class KessV2SubscriptionInfo : KTagSubscriptionInfo
    {
    }
}
