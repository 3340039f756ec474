/*
 * Stores a history of share events as XML in the app data folder and presents it as a sortable
 * list. ShareEvent is the serialized record, with a thumbnail resized to 80 by 60 and a WPF image
 * built from that thumbnail on first use. ShareHistoryVm loads the file on construction and drops
 * events that are 90 days old or older. It keeps ShareEvents ordered by one column, swapping in a
 * newly sorted collection each time rather than reordering in place. Read and write exceptions are
 * caught and ignored.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Media.Imaging;
using System.Xml;
using SnagitCommonDotNetRes;
using ObsaDex.Win32;
using WPFCommonControls.ExtensionMethods;
using WPFCommonControls.Utilities;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using Clipboard = System.Windows.Clipboard;

namespace SnagitCommonDotNet
{
    [DataContract]
    public class ShareEvent
    {
        private BitmapSource _thumbnailSource;

        public ShareEvent()
        {
        }

        public ShareEvent(string docTitle, string destName, string destLink, Bitmap thumbnail)
        {
            DocumentTitle = docTitle;
            DestinationName = destName;
            Link = destLink;
            Thumbnail = BitmapUtils.ResizeBitmap(thumbnail, 80, 60, true);
            // Stamps local time, which the 90-day age filter in LoadShareHistory compares against.
            EventTime = DateTime.Now;
        }

        [DataMember]public string DocumentTitle { get; set; }
        [DataMember]public string DestinationName { get; set; }
        [DataMember]public string Link { get; set; }
        [DataMember]public DateTime EventTime { get;  set; }
        [DataMember]public Bitmap Thumbnail { get; set; }
        public string TimeString
        {
            // Shows the month name with a two-digit day and a lower-cased 12-hour time, so 3:05 PM
            // appears as 03:05pm. Both parts are inserted into the localized ShareHistoryTimeText
            // pattern.
            get { return String.Format(Resources.ShareHistoryTimeText, EventTime.ToString("MMMM dd"), EventTime.ToString("hh:mmtt").ToLower()); }
        }

        public BitmapSource ThumbnailSource
        {
            get
            {
                // Built once from Thumbnail and cached. The GDI bitmap handle from GetHbitmap is
                // deleted right after the conversion, so it is not held for the life of the
                // object.
                if (_thumbnailSource == null)
                {
                    var hBitmap = Thumbnail.GetHbitmap();
                    _thumbnailSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                        hBitmap,
                        IntPtr.Zero,
                        System.Windows.Int32Rect.Empty,
                        BitmapSizeOptions.FromEmptyOptions());
                    GDI32.DeleteObject(hBitmap);
                }
                return _thumbnailSource;
            }
            set { _thumbnailSource = value; }
        }
    }

    public class ShareHistoryVm : ViewModelBase
    {
        private readonly string _shareHistoryXml;
        private ObservableCollection<ShareEvent> _shareEvents;
        private readonly IShareHistoryController _controller;
        private SortingType _currentSortingType = SortingType.Date; //is current column
        private bool _sortAscending = false;
        private RelayCommand<String> _copyLinkCommand;
        private RelayCommand<ShareEvent> _removeShareEventCommand;
        public ShareHistoryVm(IShareHistoryController controller, string appDataDir)
        {
            _controller = controller;
            _shareHistoryXml = Path.Combine(appDataDir, @"ShareHistory.xml");
            _currentSortingType = SortingType.Date;
            _sortAscending = false;
            // Loading and then sorting with Date descending makes the list start newest first.
            LoadShareHistory();
            SortShareHistory();
        }

        public void LoadShareHistory()
        {
            if (File.Exists(_shareHistoryXml))
            {
                var dcs = new DataContractSerializer(typeof(ObservableCollection<ShareEvent>));
                try
                {
                    using(var stream = File.Open(_shareHistoryXml, FileMode.Open, FileAccess.Read))
                    {
                        // A file that does not hold this collection type reads as null because of
                        // the as cast.
                        ShareEvents = dcs.ReadObject(stream) as ObservableCollection<ShareEvent>;
                    }
                }
                catch (Exception)
                {
                }
            }
            if (ShareEvents != null)
            {
                DateTime rightNow = DateTime.Now;
                TimeSpan ageThreshold = TimeSpan.FromDays(90);
                // Keeps only events younger than 90 days: an event 89 days old stays, and one 91
                // days old is dropped. The result is a new collection.
                ShareEvents = ShareEvents.Where(x => rightNow - x.EventTime < ageThreshold).ToObservableCollection();
            }
            else
            {
                // This branch is reached when there is no file, a read failed before any list was
                // set, or the file held nothing usable. ShareEvents is therefore never null after
                // this method returns.
                ShareEvents = new ObservableCollection<ShareEvent>();
            }
        }

        public void SaveShareHistory()
        {
            try
            {
                // FileMode.Create truncates any previous file, so the whole list is rewritten on
                // every save.
                using (Stream stream = File.Open(_shareHistoryXml, FileMode.Create, FileAccess.Write))
                {

                    // Entitize writes line breaks inside values as character references, so they
                    // are kept when the file is read back.
                    var xws = new XmlWriterSettings {Indent = true, NewLineHandling = NewLineHandling.Entitize};
                    
                    var dcs = new DataContractSerializer(typeof(ObservableCollection<ShareEvent>));
                    using (XmlWriter writer = XmlWriter.Create(stream, xws))
                    {
                        dcs.WriteObject(writer, ShareEvents);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public void SortShareHistory()
        {
            // Only Date, Name and Destination are handled; any other value leaves the order
            // unchanged. With _sortAscending false the largest value comes first, for example the
            // newest date.
            switch(CurrentSortingType)
            {
            case SortingType.Date:
                ShareEvents = _sortAscending ? ShareEvents.OrderBy(x => x.EventTime).ToObservableCollection() : ShareEvents.OrderByDescending(x => x.EventTime).ToObservableCollection();
                break;
            case SortingType.Name:
                ShareEvents = _sortAscending ? ShareEvents.OrderBy(x => x.DocumentTitle).ToObservableCollection() : ShareEvents.OrderByDescending(x => x.DocumentTitle).ToObservableCollection();
                break;
            case SortingType.Destination:
                ShareEvents = _sortAscending ? ShareEvents.OrderBy(x => x.DestinationName).ToObservableCollection() : ShareEvents.OrderByDescending(x => x.DestinationName).ToObservableCollection();
                break;
            }
        }

        public ObservableCollection<ShareEvent> ShareEvents
        {
            get { return _shareEvents; }
            set { SetProperty(ref _shareEvents, value, "ShareEvents"); }
        }

        public SortingType CurrentSortingType
        {
            get { return _currentSortingType; }
            set
            {
                // Picking the current column again flips the direction, and picking a new column
                // starts it descending. Example: from Date descending, Date gives Date ascending,
                // then Name gives Name descending. In every case the list is re-sorted.
                if (_currentSortingType == value)
                {
                    SortAscending = !SortAscending;
                }
                else
                {
                    _currentSortingType = value;
                    SortAscending = false;
                    OnPropertyChanged("CurrentSortingType");
                }
                SortShareHistory();
            }
        }

        public bool SortAscending
        {
            get { return _sortAscending; }
            set { SetProperty(ref _sortAscending, value, "SortAscending"); }
        }

        public RelayCommand<String> CopyLinkCommand
        {
            get { return _copyLinkCommand ?? (_copyLinkCommand = new RelayCommand<string>(OnCopyLink, (unused)=>true)); }
        }

        private void OnCopyLink(String link)
        {
            Clipboard.SetText(link);
        }

        public RelayCommand<ShareEvent> RemoveShareEventCommand
        {
            get { return _removeShareEventCommand ?? (_removeShareEventCommand = new RelayCommand<ShareEvent>(OnRemoveShareEvent, (unused) => true)); }
        }

        private void OnRemoveShareEvent(ShareEvent shareEvent)
        {
            // The removal is not saved here; it reaches the file only when SaveShareHistory next
            // runs.
            ShareEvents.Remove(shareEvent);
        }
    }
}
