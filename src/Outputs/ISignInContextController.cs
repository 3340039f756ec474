/*
 * Exposes the client id and secret and the access, sign-in and refresh tokens, along with a
 * signed-in check, a call that starts sign-in, and a sign-out that returns a bool.
 */
using System;

namespace SnagitCommonDotNet.Outputs
{
	public interface ISignInContextController
	{
		#region Secrets
		#region ClientId, ClientSecret, SignInToken
		String GetClientId();
		String GetAccessToken();
		String GetSignInToken();
		String GetRefreshToken();
		bool IsUserSignedIn();
		bool SignOut();
		void SignInAsync();
		String GetClientSecret();
		#endregion // ClientId, ClientSecret, SignInToken
		#endregion // Secrets
	}
}
