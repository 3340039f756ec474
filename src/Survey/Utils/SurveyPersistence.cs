/*
 * An answer goes from Undefined to SavedLocally to Complete: SaveAnswer writes it to the local
 * file and then posts it through IWebApi, and SaveRemote marks it Complete only after the post
 * succeeds. SyncToRemote posts each stored entry that is not yet Complete, blocking on one post at
 * a time.
 */
using System.Linq;
using System.Threading.Tasks;
using SnagitCommonDotNet.Survey.Model;

namespace SnagitCommonDotNet.Survey.Utils
{
    /// <summary>
    /// Saves each answer locally first, then to the account; answers the account did not take yet
    /// are sent again by SyncToRemote. A skip or a local-only answer is only kept locally.
    /// </summary>
    public class SurveyPersistence : ISurveyPersistence
    {
        private readonly ILocalSettings _localSettings;
        private readonly IWebApi _webApi;

        public SurveyPersistence(ILocalSettings localSettings, IWebApi webApi)
        {
            _localSettings = localSettings;
            _webApi = webApi;
        }

        public async Task<AnswerSaveState> SaveAnswer(SurveyAnswer answer, bool localOnly = false)
        {
            // A skip is forced local-only, so it is stored as Complete and never posted.
            localOnly |= answer.IsSkipped;
            if (!_localSettings.SetSaveState(answer, localOnly ? AnswerSaveState.Complete : AnswerSaveState.SavedLocally))
            {
                // When the local write fails, nothing is posted.
                return AnswerSaveState.Undefined;
            }

            if (localOnly)
            {
                return AnswerSaveState.Complete;
            }

            // A failed post leaves the stored state SavedLocally, and SyncToRemote tries it again.
            return await SaveRemote(answer).ConfigureAwait(false);
        }

        /// <summary>
        /// Returns true when every answer has reached the account.
        /// </summary>
        public bool SyncToRemote()
        {
            // Skips and local-only answers are stored as Complete, so they are left out here.
            var pending = _localSettings.GetAnswers().Where(a => a.SaveState != AnswerSaveState.Complete).ToList();
            var states = pending.Select(answer => SaveRemote(answer).GetAwaiter().GetResult()).ToList();
            // With nothing pending, All over the empty list returns true.
            return states.All(state => state == AnswerSaveState.Complete);
        }

        public bool Clear()
        {
            return _localSettings.Clear();
        }

        public bool IsQuestionAnswered(string surveyId)
        {
            // The account is asked only when no local answer that is not a skip is found.
            return _localSettings.GetAnswers().Any(a => a.SurveyId == surveyId && !a.IsSkipped)
                   || _webApi.IsQuestionAnswered(surveyId);
        }

        public bool IsQuestionSkipped(string surveyId)
        {
            return _localSettings.GetAnswers().Any(a => a.SurveyId == surveyId && a.IsSkipped);
        }

        private async Task<AnswerSaveState> SaveRemote(SurveyAnswer answer)
        {
            if (!await _webApi.PostAnswer(answer.SurveyId, answer.QuestionText, answer.AnswerText).ConfigureAwait(false))
            {
                return AnswerSaveState.SavedLocally;
            }

            _localSettings.SetSaveState(answer, AnswerSaveState.Complete);
            return AnswerSaveState.Complete;
        }
    }
}
