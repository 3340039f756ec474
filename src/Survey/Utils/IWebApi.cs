/*
 * Posts a survey answer asynchronously, with an optional email opt-in, and asks whether a survey
 * was answered.
 */
using System.Threading.Tasks;

namespace SnagitCommonDotNet.Survey.Utils
{
    public interface IWebApi
    {
        Task<bool> PostAnswer(string surveyId, string questionText, string answerText,
            bool optUserIntoEmailMarketing = false);

        bool IsQuestionAnswered(string surveyId);
    }
}
