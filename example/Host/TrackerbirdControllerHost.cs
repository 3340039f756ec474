// Stands in for the native host's usage tracking: it keeps the events it is given in a list.
using System.Collections.Generic;
using SnagitCommonDotNet.Trackerbird;

namespace Example.Host
{
    public class TrackerbirdControllerHost : ITrackerbirdController
    {
        public List<string> Events { get; } = new List<string>();

        public void TrackEventUnderGroup(TrackerGroup trackerGroup, TrackerEvent trackerEvent) => Events.Add($"{trackerGroup}/{trackerEvent}");

        public void TrackEventUnderGroupNum(TrackerGroup trackerGroup, TrackerEvent trackerEvent, double num) => Events.Add($"{trackerGroup}/{trackerEvent}={num}");

        public void TrackEventUnderGroupText(TrackerGroup trackerGroup, TrackerEvent trackerEvent, string text) => Events.Add($"{trackerGroup}/{trackerEvent}={text}");

        public string GetNextManualReachOutMessage() => "";

        public bool SyncWithServer(bool forceSync) => false;

        public void RestartTracking() { }
    }
}
