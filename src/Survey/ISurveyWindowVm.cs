/*
 * View model contract for a survey window: flags for one-click, trial mode and sign-in, the survey
 * questions, commands for save, sign-in-to-save and skip, and the exit mode read after ShowWindow.
 */
using SnagitCommonDotNet.Survey.Model;
using System;
using System.Windows.Input;

namespace SnagitCommonDotNet.Survey
{
    public interface ISurveyWindowVm
    {
        bool UseOneClick { get; set; }
        bool TrialMode { get; set; }

        bool IsSignedIn { get; set; }
        bool CanSaveRegKeyTypeToCloud { get; set; }

        Survey.Model.Survey[] SurveyQuestions { get; set; }

        ICommand SaveCommand { get; } 
        ICommand SignInToSaveCommand { get; }
        ICommand SkipCommand { get; }
        SurveyWindowVm.ExitMode WindowResult { get; }
        void ShowWindow(IntPtr parent);
        void SaveResponses(bool isSkipped = false);
    }
}
