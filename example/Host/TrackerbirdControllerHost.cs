// Stands in for the native host's usage tracker: the events it is given, kept in a list and
// printed.
using System;
using System.Collections.Generic;
using SnagitCommonDotNet.Trackerbird;

namespace Example.Host
{
    public class TrackerbirdControllerHost : ITrackerbirdController
    {
        public List<string> Events { get; } = new List<string>();

        private void Record(string e)
        {
            Events.Add(e);
            Console.WriteLine("tracked: " + e);
        }

        public void TrackEventUnderGroup(TrackerGroup trackerGroup, TrackerEvent trackerEvent) => Record($"{trackerGroup} {trackerEvent}");
        public void TrackEventUnderGroupNum(TrackerGroup trackerGroup, TrackerEvent trackerEvent, double num) => Record($"{trackerGroup} {trackerEvent} {num}");
        public void TrackEventUnderGroupText(TrackerGroup trackerGroup, TrackerEvent trackerEvent, string text) => Record($"{trackerGroup} {trackerEvent} {text}");
        public string GetNextManualReachOutMessage() => "";
        public bool SyncWithServer(bool forceSync) => false;
        public void RestartTracking() { }
    }
}
