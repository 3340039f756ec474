namespace SnagitCommonDotNet.Survey.Model
{
    /// <summary>
    /// The user's answer to one survey, or the record that it was skipped, and how far it has been
    /// saved.
    /// </summary>
    public class SurveyAnswer
    {
        public string SurveyId { get; set; }
        public string QuestionText { get; set; }
        public string AnswerText { get; set; }
        public bool IsSkipped { get; set; }
        public AnswerSaveState SaveState { get; set; }
    }
}
