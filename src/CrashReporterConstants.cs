/// <summary>
/// Holds the crash reporter token; because it is const, the value is compiled into each place that
/// uses it.
/// </summary>
internal static class CrashReporterConstants
{
	public const string BACKTRACE_TOKEN = "YOUR_BACKTRACE_TOKEN";
}
