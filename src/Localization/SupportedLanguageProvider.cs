using System.Linq;

namespace SnagitCommonDotNet.Localization
{
    /// <summary>
    /// The language the product's web pages are asked for.
    /// </summary>
    public interface ISupportedLanguageProvider
    {
        /// <summary>
        /// A two-letter language code that the web pages support.
        /// </summary>
        string GetSupportedLanguage();
    }

    /// <summary>
    /// Uses the application's UI language when the web pages support it, else English.
    /// </summary>
    public class SupportedLanguageProvider : ISupportedLanguageProvider
    {
        private static readonly string[] SupportedLanguages = { "en", "de", "es", "fr", "ja", "pt", "zh" };
        private readonly ICultureRetriever _cultureRetriever;

        public SupportedLanguageProvider(ICultureRetriever cultureRetriever)
        {
            _cultureRetriever = cultureRetriever;
        }

        public string GetSupportedLanguage()
        {
            var language = _cultureRetriever.GetCurrentAppUICulture().TwoLetterISOLanguageName;
            return SupportedLanguages.Contains(language) ? language : "en";
        }
    }
}
