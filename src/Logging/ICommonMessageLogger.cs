/*
 * Logging contract with five severities: Critical, Error, Warning, Info and Verbose. Each severity
 * has a plain log method and two log-and-message overloads, one taking a ContextualMessageBoxType
 * and one a MessageBoxType. Critical also has exception variants. Every method ends with optional
 * callerPath, callerName and lineNumber parameters that default to null and zero.
 */
using SnagitCommonDotNet.Utilities.MessageBoxes;

namespace SnagitCommonDotNet.Logging
{
	public interface ICommonMessageLogger
	{
		#region Critical
		/// <summary>
		/// These parameters carry no caller-info attributes, so a call made through this interface
		/// gets null and 0 for them unless the caller passes values explicitly.
		/// </summary>
		void LogCritical(string logMsg, string callerPath = null, string callerName = null,
			int lineNumber = 0);

		/// <summary>
		/// The two LogAndMessage overloads at each severity differ only in which enum selects the
		/// kind of message box.
		/// </summary>
		void LogAndMessageCritical(ContextualMessageBoxType errorType, string logMsg, string callerPath = null,
			string callerName = null, int lineNumber = 0);

		void LogAndMessageCritical(MessageBoxType errorType, string logMsg, string callerPath = null,
			string callerName = null, int lineNumber = 0);

		/// <summary>
		/// Takes an exception instead of a message string. The LogAndMessageException forms below
		/// also take the message box kind.
		/// </summary>
		void LogException(System.Exception ex, string callerPath = null, string callerName = null,
			int lineNumber = 0);

		void LogAndMessageException(ContextualMessageBoxType errorType, System.Exception ex, string callerPath = null,
			string callerName = null, int lineNumber = 0);

		void LogAndMessageException(MessageBoxType errorType, System.Exception ex, string callerPath = null,
			string callerName = null, int lineNumber = 0);
		#endregion //Critical

		#region Error
		void LogError(string logMsg, string callerPath = null, string callerName = null,
			int lineNumber = 0);

		void LogAndMessageError(ContextualMessageBoxType errorType, string logMsg, string callerPath = null,
			string callerName = null, int lineNumber = 0);

		void LogAndMessageError(MessageBoxType errorType, string logMsg, string callerPath = null,
			string callerName = null, int lineNumber = 0);
		#endregion //Error

		#region Warning
		void LogWarning(string logMsg, string callerPath = null, string callerName = null,
			int lineNumber = 0);

		void LogAndMessageWarning(ContextualMessageBoxType errorType, string logMsg, string callerPath = null,
			string callerName = null, int lineNumber = 0);

		void LogAndMessageWarning(MessageBoxType errorType, string logMsg, string callerPath = null,
			string callerName = null, int lineNumber = 0);

		#endregion //Warning
			
		#region Info
		void LogInfo(string logMsg, string callerPath = null, string callerName = null,
			int lineNumber = 0);

		void LogAndMessageInfo(ContextualMessageBoxType errorType, string logMsg, string callerPath = null,
			string callerName = null, int lineNumber = 0);

		void LogAndMessageInfo(MessageBoxType errorType, string logMsg, string callerPath = null,
			string callerName = null, int lineNumber = 0);
		#endregion Info

		#region Verbose
		void LogVerbose(string logMsg, string callerPath = null, string callerName = null,
			int lineNumber = 0);

		void LogAndMessageVerbose(ContextualMessageBoxType errorType, string logMsg, string callerPath = null,
			string callerName = null, int lineNumber = 0);

		void LogAndMessageVerbose(MessageBoxType errorType, string logMsg, string callerPath = null,
			string callerName = null, int lineNumber = 0);
		#endregion Verbose

	}
}
