using System;
using System.Threading.Tasks;
using SnagitCommonDotNet.IdentityIntegration;

namespace SnagitCommonDotNet.Survey.Utils
{
    /// <summary>
    /// Sends survey answers to the user's account through the sign-in service.
    /// </summary>
    public class WebApi : IWebApi
    {
        private readonly IIdentityService _identityService;
        private readonly IIdentityModel _model;

        public WebApi(IIdentityService identityService, IIdentityModel model)
        {
            _identityService = identityService;
            _model = model;
        }

        /// <summary>
        /// The answer becomes the profile's survey, which the service sends; false when it was not
        /// taken (for example when no one is signed in).
        /// </summary>
        public async Task<bool> PostAnswer(string surveyId, string questionText, string answerText,
            bool optUserIntoEmailMarketing = false)
        {
            if (_model.UserData == null)
            {
                return false;
            }

            var survey = new Identity.Product.Services.Model.Survey { Name = surveyId };
            survey.SurveyResponses.Add(new Identity.Product.Services.Model.SurveyResponse
            {
                QuestionText = questionText,
                AnswerText = answerText
            });
            _model.UserData.Survey = survey;
            return await _identityService.SendSurveyAsync(optUserIntoEmailMarketing).ConfigureAwait(false);
        }

        /// <summary>
        /// True when the account's survey holds an answer to this survey.
        /// </summary>
        public bool IsQuestionAnswered(string surveyId)
        {
            var survey = _model.UserData?.Survey;
            return survey != null && string.Equals(survey.Name, surveyId, StringComparison.Ordinal)
                   && survey.SurveyResponses.Count > 0;
        }
    }
}
