/*
 * Describes one share accessory for binding: its id, title, description, supported share types,
 * menu and icon, plus a shared None entry. GenerateThumbnail turns an icon handle supplied from
 * outside into a WPF bitmap and then destroys the handle. IdToAccessoryConverter lets a binding
 * hold an accessory id string while showing the matching AccessoryVm. It looks the id up in the
 * AccessoriesVm from the dependency container and falls back to None.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using CodeGeneration;
using RestSharp.Extensions;
using SnagitCommonDotNetRes;
using SnagitCommonDotNet.Utilities;
using ObsaDex.DependencyInjection;
using WPFCommonControls.ExtensionMethods;
using WPFCommonControls.Utilities;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace AccessoryManager
{
    [GenerateInteropDataObject]
    public class AccessoryVm : ViewModelBase
    {
        /// <summary>
        /// This is the shared sentinel for no accessory. Its Id "0" is matched by the id lookups
        /// and the converter before any list is searched, and it accepts the combined image and
        /// video share type.
        /// </summary>
        public static readonly AccessoryVm None = new AccessoryVm {Title = Resources.AccessoryNoneTitle,ShareTypes = DocumentShareType.ImageAndVideoShareType, Id="0", Description=""};
        
        public void GenerateThumbnail()
        {
            //generate thumbnail from icon handle
            if (IconHandle != IntPtr.Zero)
            {
                // The handle is destroyed right after conversion and then cleared, so a second
                // call does nothing and the icon is never freed twice.
                _iconBitmap = CreateBitmap(IconHandle);
                SnagitCommonDotNet.Utilities.NativeMethods.DestroyIcon(IconHandle);
                IconHandle = IntPtr.Zero;
            }
        }
        
        // Kept apart so that GenerateThumbnail also runs where WPF is absent (no handle, no bitmap).
        private static object CreateBitmap(IntPtr iconHandle) =>
            Imaging.CreateBitmapSourceFromHIcon(iconHandle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

        public void UpdateMenu(IEnumerable<AccessoryMenuItem> menu)
        {
            Menu = menu.ToObservableCollection();
            // Menu is an auto-property with no notification of its own, so the change is raised
            // here.
            OnPropertyChanged("Menu");
        }

        // Held as object so the class loads where WPF is absent.
        private object _iconBitmap;
        /// <summary>
        /// Returns null until GenerateThumbnail has run with a non-zero handle.
        /// </summary>
        public BitmapSource IconBitmap { get => (BitmapSource)_iconBitmap; set => _iconBitmap = value; }
        public ObservableCollection<AccessoryMenuItem> Menu { get; set; }

        public bool HasMenu { get; set; }
        public bool HasOptions { get; set; }
        public IntPtr IconHandle { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Id { get; set; }
        public DocumentShareType ShareTypes { get; set; }
    }

    [ValueConversion(typeof (string), typeof (AccessoryVm))]
    public class IdToAccessoryConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var id = (string) value;
            if (id == AccessoryVm.None.Id)
            {
                return AccessoryVm.None;
            }

            // Searches Accessories, then MyPlaces, of the AccessoriesVm resolved from the
            // dependency container. An id found in neither converts to None rather than null.
            return Dependency.DependencyContainer.Resolve<AccessoriesVm>().Accessories.FirstOrDefault(x => x.Id == id) ??
                    Dependency.DependencyContainer.Resolve<AccessoriesVm>().MyPlaces.FirstOrDefault(x => x.Id == id) ??
                    AccessoryVm.None;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var acc = (AccessoryVm) value;
            if (acc == null)
            {
                // A null selection is written back as the None id "0".
                return AccessoryVm.None.Id;
            }
            return acc.Id;
        }
    }
}
