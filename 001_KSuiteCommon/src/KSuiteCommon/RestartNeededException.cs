using System;

namespace KSuiteCommon
{
    /// <summary>
    /// Thrown when updated device files need the program to be started again.
    /// </summary>
    public class RestartNeededException : Exception
    {
    }
}
