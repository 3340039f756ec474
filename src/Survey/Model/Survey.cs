using Newtonsoft.Json;

namespace SnagitCommonDotNet.Survey.Model
{
    /// <summary>
    /// One survey question with its answers, as read from the surveys file.
    /// </summary>
    public class Survey
    {
        public string Id { get; set; }
        public string Question { get; set; }
        public string[] Answers { get; set; }

        /// <summary>
        /// True for a question asked of trial users, false for one asked of registered users.
        /// </summary>
        public bool TrialMode { get; set; }

        /// <summary>
        /// The answer the user picked in the survey window.
        /// </summary>
        [JsonIgnore]
        public string SelectedAnswer { get; set; }
    }
}
