/*
 * Reports a question ID and answer text to analytics and returns success.
 */
namespace SnagitCommonDotNet.Survey.Utils
{
    public interface IUserAnalytics
    {
        bool TrackAnswer(string userAnalyticsQuestionId, string userAnalyticsAnswerText);
    }
}
