namespace KSuiteCommon
{
    /// <summary>
    /// Values start at 0, so KSuite is also what default(KSuiteTypeDecoderEnum) gives.
    /// </summary>
    public enum KSuiteTypeDecoderEnum
    {
        KSuite = 0,
        Kess = 1,
        KTag = 2
    }
}
