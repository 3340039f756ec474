// Stands in for the native host's identity controller (its sign-in control and windows), which
// also serves the sign-in SDK as trial manager and unlocker. It prints and records each callback;
// it unlocks nothing.
using System;
using System.Collections.Generic;
using Identity.Product.Services.Interfaces;
using SnagitCommonDotNet.IdentityIntegration;

namespace Example.Host
{
    /// <summary>
    /// One object implements all three interfaces, so callbacks arriving through any of them land
    /// in the same Calls list, in the order they arrive.
    /// </summary>
    public class IdentityControllerHost : IIdentityController, ITrialManager, IUnlocker
    {
        public List<string> Calls { get; } = new List<string>();

        /// <summary>
        /// Every callback goes through here, so Calls and the console show the same entries in the
        /// same order.
        /// </summary>
        private void Record(string call)
        {
            Calls.Add(call);
            Console.WriteLine("host: " + call);
        }

        /// <summary>
        /// Only OnInitialized sets this, and nothing clears it, so it stays true once
        /// initialization has been reported.
        /// </summary>
        public bool IsInitialized { get; private set; }
        public void OnInitialized() { IsInitialized = true; Record("OnInitialized"); }
        public void OnTrialWelcome() => Record("OnTrialWelcome");
        /// <summary>
        /// Only the display name is kept; the avatar URL is dropped, here and in OnSignedIn.
        /// </summary>
        public void NotifySignInRefresh(string userDisplayName, string userAvatarUrl) => Record($"NotifySignInRefresh({userDisplayName})");
        public void RefuseTrialSurveyCompletion() => Record("RefuseTrialSurveyCompletion");
        public void OnSignedIn(string userDisplayName, string userAvatarUrl, bool refresh) => Record($"OnSignedIn({userDisplayName}, refresh={refresh})");
        public void OnSignedOut() => Record("OnSignedOut");
        public void OnSignInAuthenticated() => Record("OnSignInAuthenticated");
        public void OnSignInCanceled() => Record("OnSignInCanceled");
        public void OnSignInError(string message) => Record($"OnSignInError({message})");
        public void OnSignInRefused() => Record("OnSignInRefused");
        public void OnSurveysReceived(string answerText) => Record($"OnSurveysReceived({answerText})");
        /// <summary>
        /// Records neither the key nor fromServer, and returns false for every key.
        /// </summary>
        public bool UnlockWithKey(string key, bool fromServer) { Record("UnlockWithKey"); return false; }
    }
}
