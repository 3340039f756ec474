/*
 * Bindable state for the subscription and account view: license maintenance details, expiration
 * date, sign-in state and the user's profile. Each setter goes through SetProperty, which updates
 * the field and notifies bindings. A single command opens the account page, building its URL from
 * the supported language and the server environment resolved from the container.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows.Input;
using System.Windows.Media;
using SnagitCommonDotNet.Localization;
using SnagitCommonDotNet.Redirect;
using SnagitCommonDotNet.ObsaDexServerEnvironment;
using ObsaDex.DependencyInjection;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.Licensing
{
    public class SubscriptionViewModel : ViewModelBase
    {
        private string _maintenanceIdentifier;
        private DateTime _expirationDate;
        private string _maintenanceInfoUrl;
        private bool _signedIn;
        private string _userFullName;
        private string _userEmail;
        private ImageSource _userAvatar;
        /// <summary>
        /// Starts empty so bindings have a collection before the factory assigns the real one.
        /// </summary>
        private ObservableCollection<string> _licenseMaintenanceInfo = new ObservableCollection<string>();
        private bool _maintenanceIsAutoRenewing;

        public string MaintenanceIdentifier
        {
            get => _maintenanceIdentifier;
            set => SetProperty(ref _maintenanceIdentifier, value);
        }

        public DateTime ExpirationDate
        {
            get => _expirationDate;
            set => SetProperty(ref _expirationDate, value);
        }

        public string MaintenanceInfoUrl
        {
            get => _maintenanceInfoUrl;
            set => SetProperty(ref _maintenanceInfoUrl, value);
        }

        public ObservableCollection<string> LicenseMaintenanceInfo
        {
            get => _licenseMaintenanceInfo;
            set => SetProperty(ref _licenseMaintenanceInfo, value);
        }

        public bool SignedIn
        {
            get => _signedIn;
            set => SetProperty(ref _signedIn, value);
        }

        public string UserFullName
        {
            get => _userFullName;
            set => SetProperty(ref _userFullName, value);
        }

        public string UserEmail
        {
            get => _userEmail;
            set => SetProperty(ref _userEmail, value);
        }

        public ImageSource UserAvatar
        {
            get => _userAvatar;
            set => SetProperty(ref _userAvatar, value);
        }

        public bool MaintenanceIsAutoRenewing
        {
            get => _maintenanceIsAutoRenewing;
            set => SetProperty(ref _maintenanceIsAutoRenewing, value);
        }

        private ICommand _accountRadiatorSignInLearnMoreCommand;
        public ICommand AccountRadiatorSignInLearnMoreCommand
        {
            // Created on first access and then reused; its can-execute check always returns true.
            get => _accountRadiatorSignInLearnMoreCommand ??
                   (_accountRadiatorSignInLearnMoreCommand = new RelayCommand(SignInLearnMorePage, () => true));
        }

        /// <summary>
        /// Exits quietly when the language provider or the environment manager cannot be resolved,
        /// because RedirectUrl needs both.
        /// </summary>
        private static void SignInLearnMorePage()
        {
            var supportLanguage = Dependency.DependencyContainer?.Resolve<ISupportedLanguageProvider>();
            if (supportLanguage == null)
            {
                return;
            }
            var environmentManager = Dependency.DependencyContainer?.Resolve<IServerEnvironmentManager>();
            if (environmentManager == null)
            {
                return;
            }
            var redirectUrl = new RedirectUrl(supportLanguage, environmentManager);

            var uri = redirectUrl.FromTarget( Redirects.IdentityMyAccount);
            // Nothing is launched unless the redirect produced a URI whose original string is well
            // formed.
            if ((uri == null) || !uri.IsWellFormedOriginalString())
            {
                return;
            }

            // Passes the absolute form of the URI to Process.Start so the page opens outside the
            // application.
            Process.Start(uri.AbsoluteUri);
        }
    }
}
