// Stands in for the native host: the share-history controller it hands in when it creates the
// history window (the interface has no members yet).
using SnagitCommonDotNet;

namespace Example.Host
{
    public class ShareHistoryControllerHost : IShareHistoryController
    {
    }
}
