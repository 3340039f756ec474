using System;

namespace SnagitCommonDotNet.Licensing
{
    /// <summary>
    /// Serializable trial state; DaysToExpiration is meaningful only for trials or evaluations that
    /// have a day limit.
    /// </summary>
    [Serializable]
    public class SnagitTrialInfo
    {
        public bool IsRegistered { get; set; }//does a key exist for this product and license type
        public bool IsExpired { get; set; }//trial or evaluation with maxDays
        public int DaysToExpiration { get; set; }//used for evaluate or trial with maxDays
        public int EvaluationDaysInTrial { get; set; }
        public int ExtensionDaysCount { get; set; }
        public bool IsExtendedTrial { get; set; } //If they extended trial by email it is marked as extended trial and convert to evaluation
        public bool IsTrialStarted { get; set; }
    }
}
