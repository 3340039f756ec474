// Stand-in for the sign-in SDK (Identity.Product.*), which no registry serves: the data types the
// product hands to the SDK and reads back. Called members only.
using System.Collections.Generic;
using Identity.Product.UI.Interfaces;

namespace Identity.Product.Services.Model
{
    public class ProductData
    {
        public string Name { get; set; }
        public string Version { get; set; }
        /// <summary>Kept as given (an image on Windows); the stand-in shows no window.</summary>
        public object Icon { get; set; }
        public bool AllowKeyPolling { get; set; }
        public bool ShowUninstallInformation { get; set; }
        public Colors ProductColors { get; set; }
        public OAuth2Credentials Credentials { get; set; }
        public List<string> ProfileCacheFolders { get; } = new List<string>();

        public class Colors
        {
        }
    }

    public class OAuth2Credentials
    {
        public string ClientIdentifier { get; set; }
        public string ClientSecretKey { get; set; }
        public ICollection<string> Scopes { get; } = new List<string>();
    }

    public class LicenseProfile
    {
        public bool IsRegistered { get; set; }
        public int TrialLength { get; set; }
        public int TrialDaysLeft { get; set; }
        public bool TrialIsExtended { get; set; }
        public int TrialExtensionDays { get; set; }
        public License License { get; set; }
    }

    public class UserProfile : LicenseProfile
    {
        public bool HasAccount { get; set; }
        public bool IsSignedIn { get; set; }
        public bool TrialIsStarted { get; set; }
        public UserInfo User { get; set; } = new UserInfo();
        public TokenData Token { get; set; }
        public Survey Survey { get; set; }
    }

    public class UserInfo
    {
        public string DisplayName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailAddress { get; set; }
        public string ProfilePictureUrl { get; set; }
    }

    public class TokenData
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
    }

    public class License
    {
        public enum KeyTypeEnum { None, Personal, Company, MultiUse }
        public enum KeySourceEnum { Email }

        public string Key { get; set; }
        public KeyTypeEnum KeyType { get; set; }
        public KeySourceEnum KeySource { get; set; }
        public int ProductId { get; set; }
        public string ProductVersion { get; set; }
    }

    public class Survey
    {
        public string Name { get; set; }
        public List<SurveyResponse> SurveyResponses { get; } = new List<SurveyResponse>();
    }

    public class SurveyResponse
    {
        public string QuestionText { get; set; }
        public string AnswerText { get; set; }
    }

    public class ContentData : IContent
    {
        public string Headline { get; set; }
        public string BodyText { get; set; }
        /// <summary>Kept as given (an image on Windows).</summary>
        public object Image { get; set; }
        public bool ImageAboveHeadline { get; set; }
    }
}

namespace Identity.Product.Services.Extensions
{
    public static class CollectionExtensions
    {
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
                collection.Add(item);
        }
    }
}
