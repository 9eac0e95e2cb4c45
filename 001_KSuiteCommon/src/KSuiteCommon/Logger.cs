/*
 * Static front end over one log4net logger. Each public method formats its message, then
 * LogMessage adds the severity and local time and forwards the text to the matching log4net level.
 * This happens only while Enabled is true and the severity is at least MinimumSeverity. The static
 * constructor turns logging on with the threshold at Error, so Debug, Info and Log calls are
 * dropped until a caller lowers MinimumSeverity.
 */
using System;
using log4net;
using System.Reflection;
using System.IO;

namespace KSuiteCommon
{
    public class Logger
    {
        /// <summary>
        /// The static instance of Log4net logger
        /// </summary>
        private static readonly ILog s_log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// If log can be written.
        /// </summary>
        public static Boolean Enabled { get; set; }

        public static TextWriter tw;
        
        /// <summary>
        /// Member order matters because LogMessage compares with &gt;=; with MinimumSeverity set to
        /// Info, Debug is dropped while Info, Log, Error and Critical pass.
        /// </summary>
        public enum LogSeverity
        {
            Debug,
            Info,
            Log,
            Error,
            Critical
        }

        public static LogSeverity MinimumSeverity { get; set; }

        static Logger()
        {
            Logger.Enabled = true;
            Logger.MinimumSeverity = LogSeverity.Error;
        }

        /// <summary>
        /// The text, shaped like "[Error][&lt;time&gt;] message", is built before the filter check;
        /// Log is sent to log4net Warn and Critical to Fatal.
        /// </summary>
        private static void LogMessage(LogSeverity i_logSeverity, object i_message, Exception i_exception = null)
        {
            string log = string.Format("[{0}][{1}] {2}", i_logSeverity, System.DateTime.Now.ToLongTimeString(),
                i_message);

            if (Enabled && i_logSeverity >= MinimumSeverity)
            {
                switch (i_logSeverity)
                {
                    case LogSeverity.Debug:
                        s_log.Debug(log, i_exception);
                        break;
                    case LogSeverity.Info:
                        s_log.Info(log, i_exception);
                        break;
                    case LogSeverity.Log:
                        s_log.Warn(log, i_exception);
                        break;
                    case LogSeverity.Error:
                        s_log.Error(log, i_exception);
                        break;
                    case LogSeverity.Critical:
                        s_log.Fatal(log, i_exception);
                        break;
                }
            }

        }

        /// <summary>
        /// The message goes through string.Format only when args are given, so a literal brace in a
        /// message without args is written as it is. A null msg throws NullReferenceException.
        /// </summary>
        public static void Debug(object msg, params object[] args)
        {
            LogMessage(LogSeverity.Debug, args.Length > 0 ? string.Format(msg.ToString(), args) : msg.ToString());
        }

        public static void Info(object msg, params object[] args)
        {
            LogMessage(LogSeverity.Info, args.Length > 0 ? string.Format(msg.ToString(), args) : msg.ToString());
        }

        public static void Log(object msg, params object[] args)
        {
            LogMessage(LogSeverity.Log, args.Length > 0 ? string.Format(msg.ToString(), args) : msg.ToString());
        }

        /// <summary>
        /// When the second argument is an Exception, overload resolution picks this form over the
        /// params-only one, because Exception is more specific than object; the exception then
        /// reaches log4net together with the message.
        /// </summary>
        public static void Log(object msg, Exception ex, params object[] args)
        {
            LogMessage(LogSeverity.Log, args.Length > 0 ? string.Format(msg.ToString(), args) : msg.ToString(), ex);
        }

        public static void Error(object msg, params object[] args)
        {
            LogMessage(LogSeverity.Error, args.Length > 0 ? string.Format(msg.ToString(), args) : msg.ToString());
        }

        public static void Error(object msg, Exception ex, params object[] args)
        {
            LogMessage(LogSeverity.Error, args.Length > 0 ? string.Format(msg.ToString(), args) : msg.ToString(), ex);
        }

        public static void Critical(object msg, params object[] args)
        {
            LogMessage(LogSeverity.Critical, args.Length > 0 ? string.Format(msg.ToString(), args) : msg.ToString());
        }

        public static void Critical(object msg, Exception ex, params object[] args)
        {
            LogMessage(LogSeverity.Critical, args.Length > 0 ? string.Format(msg.ToString(), args) : msg.ToString(), ex);
        }
    }
}
