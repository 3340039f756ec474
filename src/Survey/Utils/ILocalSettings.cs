/*
 * Local store of survey answers and their save state per survey, with a success flag from each
 * write and from Clear.
 */
using SnagitCommonDotNet.Survey.Model;
using System.Collections.Generic;

namespace SnagitCommonDotNet.Survey.Utils
{
    public interface ILocalSettings
    {
        List<SurveyAnswer> GetAnswers();
        bool SaveAnswer(SurveyAnswer answer);

        AnswerSaveState GetSaveState(string surveyId);
        bool SetSaveState(SurveyAnswer answer, AnswerSaveState saveState);
        bool Clear();
    }
}
