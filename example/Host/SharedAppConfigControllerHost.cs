// Stands in for the native host's shared app configuration: the session's capture count and the
// registration-window flag, kept in memory.
using SnagitCommonDotNet.Utilities;

namespace Example.Host
{
    public class SharedAppConfigControllerHost : ISharedAppConfigController
    {
        public int Captures { get; set; }
        public bool? RegistrationWindowShown { get; private set; }

        public int CaptureCount() => Captures;
        public void SetRegistrationWindowShown(bool shownFlag) => RegistrationWindowShown = shownFlag;
    }
}
