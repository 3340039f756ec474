/*
 * Shows the subscription window for a license. Present shows it at once. A license refresh first
 * checks whether user messages may be shown. If they may not, it schedules a one-shot timer retry,
 * which runs again on the UI dispatcher. If they may, it still shows the window only when the
 * subscription-level check allows it. Regaining application focus fires a pending retry
 * immediately, and Dispose discards the timer.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using SnagitCommonDotNet.Logging;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using ObsaDex.DependencyInjection;

namespace SnagitCommonDotNet.Licensing
{
    public class SubscriptionExhibitor : ILicensingInterop, IDisposable
    {
        /// <summary>
        /// May be null when no container or logger is registered, so every use goes through ?.
        /// </summary>
        private readonly ICommonMessageLogger _messageLogger;
        /// <summary>
        /// One-shot timer for the pending retry; it is null when no retry is pending.
        /// </summary>
        private System.Threading.Timer _timer;
        /// <summary>
        /// Set while a retry is scheduled and cleared when its callback runs; OnApplicationFocused
        /// reads it.
        /// </summary>
        private bool _retryActive;
        /// <summary>
        /// Cached delay in seconds; 0 means the setting has not been read yet.
        /// </summary>
        private int _retryMaintenanceInfoDisplayDelay;
        /// <summary>
        /// Captured at construction so the timer callback, which runs on a pool thread, can build
        /// the window on the UI thread.
        /// </summary>
        private readonly Dispatcher _dispatcher;

        public SubscriptionExhibitor()
        {
            // Falls back to the constructing thread's dispatcher when no WPF Application exists.
            _dispatcher = Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher;
            _messageLogger = Dependency.DependencyContainer?.Resolve<ICommonMessageLogger>();
        }

        public void Present(SnagitLicenseInfo licenseInfo)
        {
            ShowSubscriptionWindow(licenseInfo);
        }

        public void OnRefreshLicenseInfo(SnagitLicenseInfo licenseInfo)
        {
            if (licenseInfo == null) return;

            TryShowSubscriptionWindow(licenseInfo);
        }

        public void OnApplicationFocused()
        {
            //when in DDA or user allowed us to retry, and we are following RETRY TIMER (default in CFG File),
            //then when the user gets back to products while retrying, we immediately try and resolve
            //as in probably they just closed the messaging box that was in their way.
            //_retryTimer state is then reset
            if (_retryActive)
            {
                _messageLogger?.LogInfo("Application focus notice: retry timer was active, run immediately now.");
                // A due time of 0 runs the callback now instead of waiting out the rest of the
                // delay.
                _timer?.Change(0, System.Threading.Timeout.Infinite);
            }
        }

        private void RetryOnTimer(SnagitLicenseInfo licenseInfo)
        {
            _retryActive = true;
            _timer = new System.Threading.Timer(_ =>
                                                {
                                                    // The timer disposes itself before retrying, so a
                                                    // further retry gets a fresh timer.
                                                    DiscardTimer();
                                                    _retryActive = false;

                                                    // Invoke blocks this pool thread until the retry
                                                    // finishes on the UI thread. If messages are still
                                                    // blocked, that retry schedules another timer.
                                                    _dispatcher?.Invoke(() => TryShowSubscriptionWindow(licenseInfo));
                                                }, null, (int)TimeSpan.FromSeconds(RetryMaintenanceInfoDisplayDelay).TotalMilliseconds, System.Threading.Timeout.Infinite);
        }

        /// <summary>
        /// The delay is read from the registry once and clamped to at least 1 second, so a stored 0
        /// or -5 becomes 1. Because the clamped value is always positive, it is cached after the
        /// first read.
        /// </summary>
        private int RetryMaintenanceInfoDisplayDelay =>
            _retryMaintenanceInfoDisplayDelay > 0
                ? _retryMaintenanceInfoDisplayDelay
                : _retryMaintenanceInfoDisplayDelay = Math.Max(1, RegistryConfig.GetValue(IntItem.RetryMaintenanceInfoDisplayDelay));

        private void TryShowSubscriptionWindow(SnagitLicenseInfo licenseInfo)
        {
            // A blocked user message leads to a retry, but a refusal by the subscription check
            // drops the message with no retry.
            if (!UserMessagePermitter.CanShowMessage())
            {
                RetryOnTimer(licenseInfo);
                return;
            }

            if (SubscriptionMessagePermitter.CanShowMessage(licenseInfo))
            {
                ShowSubscriptionWindow(licenseInfo);
            }
        }
        
        private void ShowSubscriptionWindow(SnagitLicenseInfo licenseInfo)
        {
            var subViewModelFactory = Dependency.DependencyContainer?.Resolve<ISubscriptionViewModelFactory>();
                 
            // If the factory is not resolved, the window gets a null DataContext.
            var window = new SubscriptionWindow()
            {
                    DataContext = subViewModelFactory?.MakeViewModel(licenseInfo),
            };

            _messageLogger?.LogInfo($"Show Subscription Window: id={licenseInfo.MaintID}, expiration={licenseInfo.ExpirationDate}, url={licenseInfo.MaintenanceWebViewUrl} ");

            // Show is non-modal, so this returns at once.
            window.Show();
        }

        public void Dispose()
        {
            DiscardTimer();
        }

        private void DiscardTimer()
        {
            _timer?.Dispose();
            _timer = null;   
        }
        
    }
}
