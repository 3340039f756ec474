/*
 * Stages of saving a survey answer, with Complete set apart at 10 and a JSON converter given
 * Undefined.
 */
using Newtonsoft.Json;
using SnagitCommonDotNet.Utilities;

namespace SnagitCommonDotNet.Survey.Model
{
    [JsonConverter(typeof(TolerantStringEnumConverter), AnswerSaveState.Undefined)]
    public enum AnswerSaveState
    {
        Undefined = 0,
        SavedLocally = 1,
        SavedToUserAnalytics = 2,
        Complete = 10
    }
}
