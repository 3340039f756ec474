// Stand-in for the sign-in SDK (Identity.Product.*), which no registry serves. A plain stand-in
// that lets the product's code run: it keeps the account and profile it is given in memory and
// calls the listener back as a sign-in service would. It talks to no server, shows no window and
// grants no licence (key polling never finds a key).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Identity.Product.Services.Interfaces;
using Identity.Product.Services.Model;
using Identity.Product.UI.Controls;
using Identity.Product.UI.Interfaces;

namespace Identity.Product.Services
{
    public enum WindowEnum { None, Account, Registration, SoftwareKey, TrialReminder, TrialWelcome, SignedInWelcome }

    public static class ServiceScope
    {
        public const string ScopeDefault = "default";
        public const string SurveyRead = "survey:read";
        public const string SurveyWrite = "survey:write";
        public const string Feedback = "feedback";
        public const string FolderRead = "folder:read";
        public const string FolderWrite = "folder:write";
        public const string UserRead = "user:read";
        public const string MediaSetRead = "mediaset:read";
        public const string MediaSetWrite = "mediaset:write";
        public const string MediaSetDelete = "mediaset:delete";
        public const string VideoUploadWrite = "videoupload:write";
        public const string VideoUploadRead = "videoupload:read";
        public const string MediaRead = "media:read";
        public const string MediaDelete = "media:delete";
        public const string EntitlementsRead = "entitlements:read";
        public const string OfflineAccess = "offline_access";
        public const string Id = "openid";
    }

    public class AccountController
    {
        public enum TokenEnum { AccessToken, RefreshToken }
        public enum ServerEnum { Beta, Staging, Prod }

        /// <summary>The in-memory profile cache of the process, one profile per product cache folder.</summary>
        private static readonly Dictionary<string, UserProfile> CachedProfiles = new Dictionary<string, UserProfile>();

        private readonly UserProfile _profile;
        private readonly IAccountListener _listener;
        private readonly string _cacheFolder;

        public AccountController(ProductData productData, UserProfile userProfile, ITrialManager trialManager,
            IUserAction userAction, IUnlocker unlocker, IAccountListener listener, IContentProvider contentProvider,
            SignInControl signInControl, IWindowFactory windowFactory, Func<IntPtr> parentWindowHandle,
            IServerAccess serverAccess, ServerEnum server, IKeyConveyor keyConveyor, IBrowser browser)
        {
            _profile = userProfile;
            _listener = listener;
            _cacheFolder = productData.ProfileCacheFolders.FirstOrDefault() ?? string.Empty;
        }

        public bool HasAccount() => _profile.HasAccount;

        public bool IsSignedIn() => _profile.IsSignedIn;

        public bool IsOffline() => false;

        public string GetToken(TokenEnum token)
        {
            if (!_profile.IsSignedIn || _profile.Token == null)
                return null;
            return token == TokenEnum.AccessToken ? _profile.Token.AccessToken : _profile.Token.RefreshToken;
        }

        public TokenData GetFullAccessToken() => _profile.Token;

        /// <summary>Opens the sign-in flow; it ends when the product hands back the code.</summary>
        public Task SignInToAccountAsync() => Task.CompletedTask;

        /// <summary>Trades the code from the sign-in flow for a token and signs the account in.</summary>
        public Task CompleteAuthenticationAsync(string authCode)
        {
            if (string.IsNullOrWhiteSpace(authCode))
            {
                _listener?.OnSignInError("No authorization code.");
                return Task.CompletedTask;
            }
            _listener?.OnSignInAuthenticated();
            _profile.Token = new TokenData { AccessToken = authCode, RefreshToken = authCode };
            _profile.HasAccount = true;
            _profile.IsSignedIn = true;
            _listener?.OnSignedIn();
            return Task.CompletedTask;
        }

        /// <summary>An account with a refresh token that is not signed in needs a refresh.</summary>
        public bool SignInNeedsRefresh() =>
            _profile.HasAccount && !_profile.IsSignedIn && !string.IsNullOrEmpty(_profile.Token?.RefreshToken);

        public Task RefreshSignInAsync()
        {
            if (string.IsNullOrEmpty(_profile.Token?.RefreshToken))
            {
                _listener?.OnSignInError("No refresh token.");
                return Task.CompletedTask;
            }
            _profile.IsSignedIn = true;
            _listener?.OnSignedIn();
            return Task.CompletedTask;
        }

        /// <summary>Signing out forgets the account on this machine.</summary>
        public bool SignOut(bool signOutOfBrowser)
        {
            if (!_profile.IsSignedIn)
                return false;
            _profile.IsSignedIn = false;
            _profile.HasAccount = false;
            _profile.Token = null;
            _profile.User = new UserInfo();
            _listener?.OnSignedOut();
            return true;
        }

        public void ShowWindow(WindowEnum window)
        {
        }

        public void HideWindow(WindowEnum window)
        {
        }

        public void ShowIdentityWindowAtStartUp()
        {
        }

        /// <summary>Keeps the key with the account; there is no server to send it to.</summary>
        public Task SendKeyAsync() => Task.CompletedTask;

        /// <summary>No key is ever entered elsewhere, so polling ends without a callback.</summary>
        public Task KeyPollingAsync() => Task.CompletedTask;

        /// <summary>Reports the survey the profile holds.</summary>
        public Task GetSurveysWantedAsync()
        {
            _listener?.OnSurveysReceived();
            return Task.CompletedTask;
        }

        /// <summary>Only a signed-in account takes survey answers.</summary>
        public Task<bool> SendSurveyAsync(bool optUserIntoEmailMarketing) => Task.FromResult(_profile.IsSignedIn);

        public void CacheUserProfile()
        {
            CachedProfiles[_cacheFolder] = new UserProfile
            {
                HasAccount = _profile.HasAccount,
                IsSignedIn = _profile.IsSignedIn,
                User = _profile.User,
                Token = _profile.Token
            };
        }

        public void RestoreUserProfileFromCache()
        {
            if (!CachedProfiles.TryGetValue(_cacheFolder, out var cached))
                return;
            _profile.HasAccount = cached.HasAccount;
            _profile.IsSignedIn = cached.IsSignedIn;
            _profile.User = cached.User;
            _profile.Token = cached.Token;
        }
    }
}
