using System.Windows.Input;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.IUE.Coachmarks
{
	public class CoachmarkVm : ViewModelBase
	{
		private int _currentStep = 1;
		private int _totalSteps;
		private bool _isLastStep = false;
		public const int EndingCoachmarkIdx = -1;
		/// <summary>
		/// Hidden on the ending popup; the tour shows progress again when it starts.
		/// </summary>
		private bool _showProgress = true; //We want this to be visible only in WalkthroughMode
		private string _finalButtonText;
		private bool _workflowStartedFromEditor;
		private bool _exitedEarly;
		
		public ICommand ExitWorkflowCommand { get; set; }
		public ICommand NextStepCommand { get; set; }

		public int CurrentStep
		{
			get
			{
				//All on-boardings assume you are in capture to start, so that's where we start counting, but if you started in Editor we have to subtract 1
				return WorkflowStartedFromEditor || _currentStep == 1 ? _currentStep : _currentStep - 1;
			}
			set => SetProperty(ref _currentStep, value);
		}

		public int TotalSteps
		{
			get => _totalSteps;
			set => SetProperty(ref _totalSteps, value);
		}

		public bool IsLastStep
		{
			get => _isLastStep;
			set => SetProperty(ref _isLastStep, value);
		}

		public bool ShowProgress
		{
			get => _showProgress;
			set => SetProperty(ref _showProgress, value);
		}

		public string FinalButtonText
		{
			get => _finalButtonText;
			set => SetProperty(ref _finalButtonText, value);
		}

		public bool WorkflowStartedFromEditor
		{
			get => _workflowStartedFromEditor;
			set => SetProperty(ref _workflowStartedFromEditor, value);
		}

		public bool ExitedEarly
		{
			get => _exitedEarly;
			set => SetProperty(ref _exitedEarly, value);
		}
	}
}
