/*
 * Covers survey answers through identity sign-in, the JSON reading of the save state, and the
 * reusable dialog's button command. The main test starts the host, registers a model from
 * IdentityTests, points user settings at a fresh temporary folder and initializes identity before
 * resolving the survey services. As a result, answers are stored under that folder and synced data
 * reaches the model. The settings path is restored when each test instance is disposed.
 */
using System;
using System.IO;
using Example.Host;
using Newtonsoft.Json;
using ObsaDex.DependencyInjection;
using SnagitCommonDotNet.IdentityIntegration;
using SnagitCommonDotNet.OfflineActivation.ReusableDialog.DataTypes;
using SnagitCommonDotNet.OfflineActivation.ReusableDialog.ViewModel;
using SnagitCommonDotNet.Survey;
using SnagitCommonDotNet.Survey.Model;
using SnagitCommonDotNet.Survey.Utils;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using Xunit;

namespace SnagitCommonDotNet.Tests
{
    public class SurveyTests : IDisposable
    {
        private readonly SavedSettings _saved = new SavedSettings(StringItem.UserSettingsPath);

        public void Dispose() => _saved.Dispose();

        [Fact]
        public void Survey_AnswerKeptLocallyUntilSignIn_ThenSynced_BusinessKeyAndSkipStayLocal()
        {
            Example.Program.Start();
            var c = Dependency.DependencyContainer;
            var model = new IdentityTests.PlainModel();
            c.RegisterInstance<IIdentityModel>(model);
            c.Resolve<IRegistryConfig>().SetValue(StringItem.UserSettingsPath, Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
            c.Resolve<IIdentityService>().Initialize();
            var loader = c.Resolve<ISurveyLoader>();
            var persistence = c.Resolve<ISurveyPersistence>();
            var local = c.Resolve<ILocalSettings>();

            var vm = c.Resolve<ISurveyWindowVm>();
            vm.TrialMode = true;
            // In trial mode, this load yields exactly one question, and Assert.Single enforces
            // that.
            vm.SurveyQuestions = loader.LoadSurveys("JtbdSurvey.json", true);
            var survey = Assert.Single(vm.SurveyQuestions);
            survey.SelectedAnswer = survey.Answers[1];
            // Saving while signed out keeps the answer locally, marked SavedLocally.
            vm.SaveCommand.Execute(null);

            Assert.Equal(SurveyWindowVm.ExitMode.Save, vm.WindowResult);
            Assert.True(persistence.IsQuestionAnswered(survey.Id));
            Assert.Equal(AnswerSaveState.SavedLocally, local.GetSaveState(survey.Id));

            // Completing authentication syncs the local answer. Its state becomes Complete, and
            // the model receives the survey name and the chosen answer text.
            c.Resolve<IIdentityInterop>().CompleteAuthentication("code");
            Assert.Equal(AnswerSaveState.Complete, local.GetSaveState(survey.Id));
            Assert.Equal(survey.Id, model.UserData.Survey.Name);
            Assert.Equal(survey.Answers[1], model.UserData.Survey.SurveyResponses[0].AnswerText);

            // A second window model is resolved fresh. Signed in, it cannot offer sign-in-to-save,
            // and loading with false gives the registered survey.
            var registered = c.Resolve<ISurveyWindowVm>();
            registered.IsSignedIn = true;
            Assert.False(registered.SignInToSaveCommand.CanExecute(null));
            registered.SurveyQuestions = loader.LoadSurveys("JtbdSurvey.json", false);
            // A registered key that may not save to the account (business): kept here only.
            registered.SurveyQuestions[0].SelectedAnswer = registered.SurveyQuestions[0].Answers[0];
            registered.SaveCommand.Execute(null);
            Assert.Equal(AnswerSaveState.Complete, local.GetSaveState(registered.SurveyQuestions[0].Id));
            // The model still holds the first survey's name, so this answer did not reach the
            // account.
            Assert.Equal(survey.Id, model.UserData.Survey.Name);
            // Skipping marks the question as skipped but not answered.
            registered.SkipCommand.Execute(null);
            var skipped = registered.SurveyQuestions[0].Id;
            Assert.True(persistence.IsQuestionSkipped(skipped));
            Assert.False(persistence.IsQuestionAnswered(skipped));
            // Signing out keeps identity state from carrying over to other tests.
            c.Resolve<IIdentityService>().SignOut(false);
        }

        [Fact]
        public void AnswerSaveState_UnknownNameReadsAsUndefined()
        {
            // An unrecognised name reads as Undefined instead of throwing, while a known name maps
            // directly.
            Assert.Equal(AnswerSaveState.Undefined, JsonConvert.DeserializeObject<SurveyAnswer>("{\"SaveState\":\"Lost\"}").SaveState);
            Assert.Equal(AnswerSaveState.Complete, JsonConvert.DeserializeObject<SurveyAnswer>("{\"SaveState\":\"Complete\"}").SaveState);
        }

        [Fact]
        public void ReusableDialog_ButtonClosesWithItsType_OnlyPrimaryConfirms()
        {
            var vm = new ReusableDialogViewModel();
            // Any button records its type, but only the primary button sets DialogResult to true.
            vm.ButtonCommand.Execute(ReusableDialogButtonType.ThirdButton);
            Assert.Equal(ReusableDialogButtonType.ThirdButton, vm.ButtonClicked);
            Assert.False(vm.DialogResult);

            vm.ButtonCommand.Execute(ReusableDialogButtonType.PrimaryButton);
            Assert.True(vm.DialogResult);
        }
    }
}
