namespace SnagitCommonDotNet.Outputs
{
	/// <summary>
	/// Interop interface for the signin context 
	/// </summary>
	public interface ISignInContextInterop
	{
		/// <summary>
		/// Called when sign-in completes.
		/// </summary>
		void OnSignedIn();
	}
}
