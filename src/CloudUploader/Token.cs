/*
 * Mutable holder for an OAuth token pair and the signed-in user's details, passed to
 * WebAppUploader as an IToken. ToObsaDexAccessToken copies all ten properties one to one into a
 * new ObsaDexAccessToken. That object seeds the access token provider shared by the upload
 * clients. Values are copied as set, with no checks.
 */
using System;
using ObsaDex.CloudServices.Api.OAuth;

namespace SnagitCommonDotNet.CloudUploader
{
    public class Token : IToken
    {
        public Token()
        {

        }

        public DateTime CreationTime { get; set; }
        public string Scope { get; set; }
        public string AccessToken { get; set; }
        public string TokenType { get; set; }
        public int ExpiresIn { get; set; }
        public string RefreshToken { get; set; }
        public string ObsadexId { get; set; }
        public string EmailAddress { get; set; }
        public string DisplayName { get; set; }
        public string IsActivated { get; set; }
        /// <summary>
        /// Each call returns a new object, so later changes to this token are not seen by a
        /// provider already built from an earlier copy.
        /// </summary>
        public ObsaDexAccessToken ToObsaDexAccessToken()
        {
            return new ObsaDexAccessToken()
            {
                CreationTime = this.CreationTime,
                Scope = this.Scope,
                AccessToken = this.AccessToken,
                TokenType = this.TokenType,
                ExpiresIn = this.ExpiresIn,
                RefreshToken = this.RefreshToken,
                ObsadexId = this.ObsadexId,
                EmailAddress = this.EmailAddress,
                DisplayName = this.DisplayName,
                IsActivated = this.IsActivated
            };
        }
    }
}
