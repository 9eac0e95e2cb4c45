using System;

namespace KSuiteCommon
{
    /// <summary>
    /// Event data with a message and a progress value; the constructor sets both, and both fields
    /// stay public and writable.
    /// </summary>
    public class ProgressUpdateEventArgs : EventArgs
    {
        public double ProgressPercentage = 0.0;
        public String Message = "";

        public ProgressUpdateEventArgs(string i_message, double i_progressPercentage)
        {
            Message = i_message;
            ProgressPercentage = i_progressPercentage;
        }
    }
}
