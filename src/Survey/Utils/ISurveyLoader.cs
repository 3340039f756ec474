/*
 * Loads the survey array from a named file, given the trial-mode flag.
 */
using SnagitCommonDotNet.Survey.Model;

namespace SnagitCommonDotNet.Survey.Utils
{
    public interface ISurveyLoader
    {
        Model.Survey[] LoadSurveys(string filename, bool trialMode);
    }
}
