/*
 * Every call reads the whole answers file through the serializer, and every change rewrites the
 * full list, so no list is kept between calls.
 */
using System.Collections.Generic;
using System.Linq;
using SnagitCommonDotNet.Survey.Model;
using SnagitCommonDotNet.Utilities;

namespace SnagitCommonDotNet.Survey.Utils
{
    /// <summary>
    /// Keeps the survey answers, one per survey id, in a settings file.
    /// </summary>
    public class LocalSettings : ILocalSettings
    {
        private const string AnswersFileName = "SurveyAnswers.json";
        private readonly ISettingsSerializer<List<SurveyAnswer>> _serializer;

        public LocalSettings(ISettingsSerializer<List<SurveyAnswer>> serializer)
        {
            _serializer = serializer;
        }

        public List<SurveyAnswer> GetAnswers()
        {
            // A null from the serializer becomes an empty list, so callers never get null.
            return _serializer.DeserializeWithoutMigrating(AnswersFileName) ?? new List<SurveyAnswer>();
        }

        /// <summary>
        /// Replaces an earlier answer to the same survey.
        /// </summary>
        public bool SaveAnswer(SurveyAnswer answer)
        {
            var answers = GetAnswers();
            // Removing before adding keeps at most one entry per survey id, with the newest at the
            // end of the list.
            answers.RemoveAll(a => a.SurveyId == answer.SurveyId);
            answers.Add(answer);
            return _serializer.Serialize(AnswersFileName, answers);
        }

        public AnswerSaveState GetSaveState(string surveyId)
        {
            return GetAnswers().FirstOrDefault(a => a.SurveyId == surveyId)?.SaveState ?? AnswerSaveState.Undefined;
        }

        public bool SetSaveState(SurveyAnswer answer, AnswerSaveState saveState)
        {
            // The state is set on the caller's object, which then replaces the stored entry, so
            // the object and the file agree.
            answer.SaveState = saveState;
            return SaveAnswer(answer);
        }

        public bool Clear()
        {
            return _serializer.Serialize(AnswersFileName, new List<SurveyAnswer>());
        }
    }
}
