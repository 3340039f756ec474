using System.Windows;

namespace SnagitCommonDotNet.Survey
{
    public partial class SurveyWindow : Window
    {
        public SurveyWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Closes the window from outside, for example when the parent window closes or the survey
        /// is no longer needed after a sign-in; the view model's result stays as it was.
        /// </summary>
        public void CloseForced()
        {
            Close();
        }
    }
}
