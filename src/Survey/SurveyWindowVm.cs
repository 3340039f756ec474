using System;
using System.Windows.Input;
using System.Windows.Interop;
using SnagitCommonDotNet.IdentityIntegration;
using SnagitCommonDotNet.Survey.Model;
using SnagitCommonDotNet.Survey.Utils;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.Survey
{
    /// <summary>
    /// Shows the survey questions and saves the answers, a skip, or the answers followed by a
    /// sign-in that sends them to the account. A signed-in user is not offered the sign-in; a
    /// registered key that may not save to the account (a business licence) keeps its answers here.
    /// </summary>
    public class SurveyWindowVm : ViewModelBase, ISurveyWindowVm
    {
        public enum ExitMode
        {
            None,
            Save,
            SignIn,
            Skip
        }

        private readonly ISurveyPersistence _surveyPersistence;
        private readonly IIdentityService _identityService;
        private ICommand _saveCommand;
        private ICommand _signInToSaveCommand;
        private ICommand _skipCommand;

        public SurveyWindowVm(ISurveyPersistence surveyPersistence, IIdentityService identityService)
        {
            _surveyPersistence = surveyPersistence;
            _identityService = identityService;
        }

        /// <summary>
        /// Raised when a button has ended the survey; the window closes on it.
        /// </summary>
        public event EventHandler CloseRequested;

        public bool UseOneClick { get; set; }
        public bool TrialMode { get; set; }
        public bool IsSignedIn { get; set; }
        public bool CanSaveRegKeyTypeToCloud { get; set; }
        public Model.Survey[] SurveyQuestions { get; set; }
        public ExitMode WindowResult { get; private set; }

        public ICommand SaveCommand => _saveCommand ??= new RelayCommand(() => Exit(ExitMode.Save));

        public ICommand SignInToSaveCommand => _signInToSaveCommand ??= new RelayCommand(() =>
        {
            Exit(ExitMode.SignIn);
            _identityService.SignInAsync();
        }, () => !IsSignedIn);

        public ICommand SkipCommand => _skipCommand ??= new RelayCommand(() => Exit(ExitMode.Skip));

        public void ShowWindow(IntPtr parent)
        {
            WindowResult = ExitMode.None;
            var window = new SurveyWindow { DataContext = this };
            new WindowInteropHelper(window) { Owner = parent };
            EventHandler close = (_, __) => window.Close();
            CloseRequested += close;
            window.ShowDialog();
            CloseRequested -= close;
        }

        public void SaveResponses(bool isSkipped = false)
        {
            foreach (var survey in SurveyQuestions ?? new Model.Survey[0])
            {
                _surveyPersistence.SaveAnswer(new SurveyAnswer
                {
                    SurveyId = survey.Id,
                    QuestionText = survey.Question,
                    AnswerText = isSkipped ? null : survey.SelectedAnswer,
                    IsSkipped = isSkipped
                }, !TrialMode && !CanSaveRegKeyTypeToCloud);
            }
        }

        private void Exit(ExitMode mode)
        {
            WindowResult = mode;
            SaveResponses(mode == ExitMode.Skip);
            CloseRequested?.Invoke(this, EventArgs.Empty);
        }
    }
}
