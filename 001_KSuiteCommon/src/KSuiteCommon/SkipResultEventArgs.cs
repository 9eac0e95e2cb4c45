using System;

namespace KSuiteCommon
{
    /// <summary>
    /// The answer of the splash screen's skip offer: true when the user asked to skip, false when
    /// the countdown ran out.
    /// </summary>
    public class SkipResultEventArgs : EventArgs
    {
        public bool DoSkip { get; set; }
    }
}
