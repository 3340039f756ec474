using SnagitCommonDotNet.Survey.Model;
using System.Threading.Tasks;

namespace SnagitCommonDotNet.Survey.Utils
{
    public interface ISurveyPersistence
    {
        /// <summary>
        /// Returns the state the answer reached, which can stop short of Complete. A local-only
        /// answer, like a skip, is complete once kept here and never sent to the account.
        /// </summary>
        Task<AnswerSaveState> SaveAnswer(SurveyAnswer answer, bool localOnly = false);
        bool SyncToRemote();
        bool Clear();
        /// <summary>
        /// Answered and skipped are checked separately, so a survey can be neither.
        /// </summary>
        bool IsQuestionAnswered(string surveyId);
        bool IsQuestionSkipped(string surveyId);
    }
}
