/*
 * Writes log lines to the trace listeners and, for the LogAndMessage variants, then shows a
 * message box. Every public method only picks a fixed level name and passes on to Log or
 * LogAndMessage. Log builds one line from a round-trip local timestamp, the level and the message,
 * and adds the caller part only when a caller name is given. The message box factory is resolved
 * from the container at each use, so IMessageBoxFactory must be registered before the first
 * LogAndMessage call, while plain logging needs nothing from the container.
 */
using System;
using System.Diagnostics;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using static ObsaDex.DependencyInjection.Dependency;

namespace SnagitCommonDotNet.Logging
{
    /// <summary>
    /// Writes each message with its level and caller to the trace listeners; the LogAndMessage
    /// variants then show the message box of the given type.
    /// </summary>
    public class CommonMessageLogger : ICommonMessageLogger
    {
        private static void Log(string level, string logMsg, string callerPath, string callerName, int lineNumber) =>
            Trace.WriteLine($"{DateTime.Now:O} {level} {logMsg}" + (callerName == null ? "" : $" ({callerPath}:{lineNumber} {callerName})"));

        /// <summary>
        /// Resolved again on every access rather than held in a field.
        /// </summary>
        private static IMessageBoxFactory MessageBoxes => DependencyContainer.Resolve<IMessageBoxFactory>();

        private static void LogAndMessage(string level, ContextualMessageBoxType errorType, string logMsg, string callerPath, string callerName, int lineNumber)
        {
            // The line is logged before the box is shown, so it is already written while the box
            // waits on the user.
            Log(level, logMsg, callerPath, callerName, lineNumber);
            // The contextual box receives the logged message text along with its type.
            MessageBoxes.ShowContextualMessageBox(errorType, logMsg);
        }

        private static void LogAndMessage(string level, MessageBoxType errorType, string logMsg, string callerPath, string callerName, int lineNumber)
        {
            Log(level, logMsg, callerPath, callerName, lineNumber);
            // The plain box gets only its type; the message text goes to the log alone.
            MessageBoxes.ShowMessageBox(errorType);
        }

        /// <summary>
        /// The caller values default to null and 0, which leaves out the caller part of the line.
        /// </summary>
        public void LogCritical(string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => Log("CRITICAL", logMsg, callerPath, callerName, lineNumber);
        public void LogAndMessageCritical(ContextualMessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => LogAndMessage("CRITICAL", errorType, logMsg, callerPath, callerName, lineNumber);
        public void LogAndMessageCritical(MessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => LogAndMessage("CRITICAL", errorType, logMsg, callerPath, callerName, lineNumber);
        /// <summary>
        /// Logs ex.ToString(), which includes the stack trace, at CRITICAL level; a null ex throws
        /// NullReferenceException.
        /// </summary>
        public void LogException(Exception ex, string callerPath = null, string callerName = null, int lineNumber = 0) => Log("CRITICAL", ex.ToString(), callerPath, callerName, lineNumber);
        /// <summary>
        /// The exception variants log and show only ex.Message, with no stack trace, also at
        /// CRITICAL level.
        /// </summary>
        public void LogAndMessageException(ContextualMessageBoxType errorType, Exception ex, string callerPath = null, string callerName = null, int lineNumber = 0) => LogAndMessage("CRITICAL", errorType, ex.Message, callerPath, callerName, lineNumber);
        public void LogAndMessageException(MessageBoxType errorType, Exception ex, string callerPath = null, string callerName = null, int lineNumber = 0) => LogAndMessage("CRITICAL", errorType, ex.Message, callerPath, callerName, lineNumber);
        /// <summary>
        /// The remaining methods follow one pattern: a plain log, a log with a contextual box and a
        /// log with a plain box, each at its own level.
        /// </summary>
        public void LogError(string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => Log("ERROR", logMsg, callerPath, callerName, lineNumber);
        public void LogAndMessageError(ContextualMessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => LogAndMessage("ERROR", errorType, logMsg, callerPath, callerName, lineNumber);
        public void LogAndMessageError(MessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => LogAndMessage("ERROR", errorType, logMsg, callerPath, callerName, lineNumber);
        public void LogWarning(string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => Log("WARNING", logMsg, callerPath, callerName, lineNumber);
        public void LogAndMessageWarning(ContextualMessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => LogAndMessage("WARNING", errorType, logMsg, callerPath, callerName, lineNumber);
        public void LogAndMessageWarning(MessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => LogAndMessage("WARNING", errorType, logMsg, callerPath, callerName, lineNumber);
        public void LogInfo(string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => Log("INFO", logMsg, callerPath, callerName, lineNumber);
        public void LogAndMessageInfo(ContextualMessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => LogAndMessage("INFO", errorType, logMsg, callerPath, callerName, lineNumber);
        public void LogAndMessageInfo(MessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => LogAndMessage("INFO", errorType, logMsg, callerPath, callerName, lineNumber);
        /// <summary>
        /// VERBOSE lines are written just like the others; this class applies no level filtering.
        /// </summary>
        public void LogVerbose(string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => Log("VERBOSE", logMsg, callerPath, callerName, lineNumber);
        public void LogAndMessageVerbose(ContextualMessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => LogAndMessage("VERBOSE", errorType, logMsg, callerPath, callerName, lineNumber);
        public void LogAndMessageVerbose(MessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => LogAndMessage("VERBOSE", errorType, logMsg, callerPath, callerName, lineNumber);
    }
}
