/*
 * Declares a stored access token with its creation time, lifetime, refresh token and account
 * details, which can be turned into an ObsaDex access token.
 */
using System;
using ObsaDex.CloudServices.Api.OAuth;

namespace SnagitCommonDotNet.CloudUploader
{
	public interface IToken
	{
		DateTime CreationTime { get; set; }
		string Scope { get; set; }
		string AccessToken { get; set; }
		string TokenType { get; set; }
		int ExpiresIn { get; set; }
		string RefreshToken { get; set; }
		string ObsadexId { get; set; }
		string EmailAddress { get; set; }
		string DisplayName { get; set; }
		string IsActivated { get; set; }
		ObsaDexAccessToken ToObsaDexAccessToken();
	}
}
