/*
 * Contract for reporting messages, warnings, errors, progress percentages and debug text to
 * listeners through the ProgressUpdate event. It also carries a waiting flag, a skip flag and a
 * pair of methods for waiting on, and ending, a firmware-update skip decision.
 */
using System;

using KSuiteService;

namespace KSuiteCommon
{
    public delegate void ProgressUpdateEventHandler(IStatusMonitor sender, ProgressUpdateEventArgs e);
    public delegate void ActivateSkipFWUpdatesEventHandler(IStatusMonitor sender, EventArgs e);
    public delegate void SkipResultEventHandler(object sender, SkipResultEventArgs args);

    public interface IStatusMonitor
	{
		bool IsWaiting { get; set; }
        bool ShouldSkipFWUpdate { get; set; }

		event ProgressUpdateEventHandler ProgressUpdate;
        event ActivateSkipFWUpdatesEventHandler ActivateSkipFWUpdates;

        /// <summary>
        /// i_mustBeLocalized defaults to true at calls made through this interface, so callers
        /// sending literal text must pass false explicitly; i_params follow it.
        /// </summary>
        void SignalMessage(String i_message, Boolean i_mustBeLocalized = true, params object[] i_params);
        void SignalWarningMessage(String i_message, Boolean i_mustBeLocalized = true, params object[] i_params);
        void SignalErrorMessage(String i_message, Boolean i_mustBeLocalized = true, params object[] i_params);
        void SignalProgressUpdate(String i_message, Double i_progressPercentage, Boolean i_mustBeLocalized = true, params object[] i_params);
        void WaitForFWUpdateSkip();
        void StopWaitingFWUpdateSkip(Boolean doSkip);
        void Debug(String i_message);
	}
}
