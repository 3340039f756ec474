using System;

namespace SnagitCommonDotNet.Outputs.Contexts
{
	/// <summary>
	/// Tells the sharing plugins that the identity listener reported a completed sign-in.
	/// </summary>
	public class PluginSignInContext : IPluginSignInContext
	{
		public event EventHandler SignedIn;

		public void OnSignedIn()
		{
			SignedIn?.Invoke(this, EventArgs.Empty);
		}
	}
}
