using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace SnagitCommonDotNet.Survey.Utils
{
    /// <summary>
    /// Reads the surveys file that ships in the Survey folder beside this library.
    /// </summary>
    public class SurveyLoader : ISurveyLoader
    {
        /// <summary>
        /// Returns the questions for trial users or for registered users; none when the file is
        /// missing.
        /// </summary>
        public Model.Survey[] LoadSurveys(string filename, bool trialMode)
        {
            // CodeBase is where the library was loaded from, also when the loader shadow-copies it.
            var folder = Path.GetDirectoryName(new System.Uri(typeof(SurveyLoader).Assembly.CodeBase).LocalPath);
            var path = Path.Combine(folder, "Survey", filename);
            if (!File.Exists(path))
            {
                return new Model.Survey[0];
            }

            var surveys = JsonConvert.DeserializeObject<Model.Survey[]>(File.ReadAllText(path));
            return surveys.Where(survey => survey.TrialMode == trialMode).ToArray();
        }
    }
}
