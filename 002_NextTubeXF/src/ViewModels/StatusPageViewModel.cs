/*
 * Shows tube line statuses fetched from the api service. A fetch happens on demand, on activation
 * once a minute has passed since the last refresh, and from a one-shot timer rearmed after each
 * refresh that completes while the page is active. Results are rebuilt into LineStatuses on the
 * main thread: disrupted lines first, then either every good line followed by a show-less row, or
 * a single summary row for the good lines. Tapping either of those rows flips showGoodServices and
 * persists it to the settings service. A semaphore serializes the refresh and toggle paths over
 * the collection. Failures show an error row, or a full-page message, and app suspend and resume
 * events stop and restart the refresh cycle.
 */
using NextTube.Common.Interfaces;
using NextTube.XF.Events;
using NextTube.XF.Interfaces;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using NextTube.Common.Models.CustomApi;
using NextTube.XF.Resources;

namespace NextTube.XF.ViewModels
{
    public class StatusPageViewModel : ChildViewModelBase
    {
        readonly IApiService apiService;
        readonly IPageDialogService dialogService;
        readonly IEventAggregator eventAggregator;
        readonly ISettingsService settingsService;

        /// <summary>
        /// Initial and maximum count of 1 make this an async mutex; each WaitAsync below is paired
        /// with a Release.
        /// </summary>
        SemaphoreSlim statusCollectionLock = new SemaphoreSlim(1, 1);

        /// <summary>
        /// The last non-empty fetch, kept so expanding or collapsing the good lines needs no new
        /// request.
        /// </summary>
        IEnumerable<SimpleLineStatus> tempLineStatuses;

        bool showGoodServices;

        /// <summary>
        /// Starts an hour in the past, so CanAutoRefresh is true on the first activation.
        /// </summary>
        DateTime timeOfLastRefresh = DateTime.Now.Subtract(new TimeSpan(1, 0, 0));
        /// <summary>
        /// One minute: the minimum age before an activation refreshes, and also the timer's due
        /// time.
        /// </summary>
        readonly TimeSpan refreshInterval = new TimeSpan(0, 1, 0);

        /// <summary>
        /// Fires once per arming; CreateAutoRefreshTimer and DestroyAutoRefreshTimer replace and
        /// clear it.
        /// </summary>
        Timer autoRefreshTimer;

        bool isRefreshing;
        public bool IsRefreshing 
        {
            get { return isRefreshing; }
            set { SetProperty(ref isRefreshing, value); }
        }
        
        DelegateCommand refreshCommand;
        /// <summary>
        /// Created on first access; it awaits a full RefreshStatus.
        /// </summary>
        public DelegateCommand RefreshCommand => refreshCommand ?? (refreshCommand = new DelegateCommand(async () => await RefreshStatus()));

        public string RefreshText => AppResources.StatusRefreshBtn;

        string lastUpdateText;
        public string LastUpdateText
        {
            get { return lastUpdateText; }
            set { SetProperty(ref lastUpdateText, value); }
        }

        bool showErrorMessage;
        public bool ShowErrorMessage
        {
            get
            {
                return showErrorMessage;
            }
            set
            {
                SetProperty(ref showErrorMessage, value);
            }
        }

        string errorMessage;
        public string ErrorMessage
        {
            get
            {
                return errorMessage;
            }
            set
            {
                SetProperty(ref errorMessage, value);
            }
        }

        public ObservableCollection<SimpleLineStatus> LineStatuses { get; private set; } = new ObservableCollection<SimpleLineStatus>();

        string fullOrPartialGoodServiceDynamicText;
        public string FullOrPartialGoodServiceDynamicText
        {
            get { return fullOrPartialGoodServiceDynamicText; }
            set { SetProperty(ref fullOrPartialGoodServiceDynamicText, value); }
        }

        /// <summary>
        /// ShowMoreDetails sets this back to null after handling a tap, so the same row can be
        /// tapped again.
        /// </summary>
        object selectedLineStatus;
        public object SelectedLineStatus
        {
            get
            {
                return selectedLineStatus;
            }
            set
            {
                SetProperty(ref selectedLineStatus, value);
            }
        }

        DelegateCommand<object> showMoreDetailsCommand;
        /// <summary>
        /// The argument is the tapped item; anything that is not a SimpleLineStatus is ignored.
        /// </summary>
        public DelegateCommand<object> ShowMoreDetailsCommand => showMoreDetailsCommand ?? (showMoreDetailsCommand = new DelegateCommand<object>(async (object o) => await ShowMoreDetails(o)));

        public StatusPageViewModel(INavigationService navigationService, IApiService apiService, IPageDialogService dialogService,
            IEventAggregator eventAggregator, ISettingsService settingsService) : base(navigationService)
        {
            this.apiService = apiService;
            this.dialogService = dialogService;
            this.eventAggregator = eventAggregator;
            this.settingsService = settingsService;
            Title = AppResources.Status;

            // Both handlers share the event, and each one filters on IsActive.
            IsActiveChanged += HandleIsActiveTrue;
            IsActiveChanged += HandleIsActiveFalse;
        }

        /// <summary>
        /// Hides any error and stops the timer so it cannot start a second refresh while this one
        /// awaits the fetch. The result is only applied, and the timer only rearmed, if the page is
        /// still active and the app is not suspended; otherwise the result is dropped. IsRefreshing
        /// is cleared either way.
        /// </summary>
        private async Task RefreshStatus()
        {
            ShowErrorMessage = false;

            IsRefreshing = true;

            DestroyAutoRefreshTimer();

            var simpleLineStatuses = await apiService.GetTubeStatus();

            if (IsActive && !appSuspended)
            {
                // Stamped before the result is checked, so on an empty result the error text
                // reports the time of this attempt.
                timeOfLastRefresh = DateTime.Now;
                CreateAutoRefreshTimer();
                // This runs off the main thread, so the page may have gone inactive or the app
                // suspended since the check above; the timer then stops as they would have stopped it.
                if (!IsActive || appSuspended)
                {
                    DestroyAutoRefreshTimer();
                }

                // The lock spans the call, which computes counts and posts the collection edits to
                // the main thread.
                await statusCollectionLock.WaitAsync();
                UpdateLineStatusCollection(simpleLineStatuses);
                statusCollectionLock.Release();
            }
            
            IsRefreshing = false;
        }

        private void UpdateLineStatusCollection(IEnumerable<SimpleLineStatus> simpleLineStatuses)
        {
            // Null and empty results both go to the error branch.
            if (simpleLineStatuses?.Any() ?? false)
            {
                
                LastUpdateText = string.Format(AppResources.StatusLastUpdateText, timeOfLastRefresh.ToLongTimeString());

                tempLineStatuses = simpleLineStatuses;
                // Summaries are compared without regard to case. This counts the good lines, and
                // the count picks the summary row text below.
                var numberOfGoodLines = simpleLineStatuses.Count(s => s.Summary.Equals(AppResources.StatusGoodService, StringComparison.InvariantCultureIgnoreCase));
                var totalNumberOfLines = simpleLineStatuses.Count();

                Device.BeginInvokeOnMainThread(() =>
                {
                    // Rebuilt from scratch so disrupted lines always come first and the tap row
                    // always comes last.
                    LineStatuses.Clear();

                    if (showGoodServices)
                    {
                        foreach (var status in simpleLineStatuses.Where(s => !s.Summary.Equals(AppResources.StatusGoodService, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            LineStatuses.Add(status);
                        }
                        foreach (var status in simpleLineStatuses.Where(s => s.Summary.Equals(AppResources.StatusGoodService, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            LineStatuses.Add(status);
                        }
                        // The show-less row must stay last, because
                        // AddRemoveGoodServicesFromStatusCollection removes the last row as the
                        // tap row.
                        LineStatuses.Add(new SimpleLineStatus { Name = AppResources.StatusShowLess, Summary = AppResources.StatusShowLess });

                    }
                    else
                    {
                        foreach (var status in simpleLineStatuses.Where(s => !s.Summary.Equals(AppResources.StatusGoodService, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            LineStatuses.Add(status);
                        }

                        // Example: 11 lines with 11 good gives the all-lines text, 9 good gives
                        // the some-lines text, and 0 good gives an empty string.
                        FullOrPartialGoodServiceDynamicText =
                            totalNumberOfLines == numberOfGoodLines ? AppResources.StatusGoodServiceOnAllLines :
                            numberOfGoodLines > 0 ? AppResources.StatusGoodServiceOnSomeLines :
                            string.Empty;

                        // Named with the good-service text, because ShowMoreDetails matches on
                        // Name to expand the good lines.
                        LineStatuses.Add(new SimpleLineStatus
                        {
                            Name = AppResources.StatusGoodService,
                            Summary = FullOrPartialGoodServiceDynamicText,
                            Details = FullOrPartialGoodServiceDynamicText
                        });
                    }
                    
                });
            }
            else // couldn't get any statuses
            {
                // Async lambda so the alert can be awaited on the main thread.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // If rows are already shown, they stay and an error row goes on top of them;
                    // with nothing shown, the page-level message is used instead.
                    if (LineStatuses.Any())
                    {
                        if (LineStatuses.First().Name == AppResources.StatusErrorMsgRowName)
                        {
                            // remove any existing time outs
                            LineStatuses.RemoveAt(0);
                        }

                        // show a message even user has scrolled down...(not applicable for popups)
                        var errorSimpleStatus = new SimpleLineStatus
                        {
                            Name = AppResources.StatusErrorMsgRowName,
                            Summary = string.Format(AppResources.StatusErrorMsgRowSummary, timeOfLastRefresh.ToLongTimeString()),
                            Details = AppResources.StatusErrorMsgPopupDetails
                        };
                        // Index 0 keeps a single error row at the top, since any earlier error row
                        // was removed just above.
                        LineStatuses.Insert(0, errorSimpleStatus);

                        // auto popup to show time out since last request, but only do it once...(not applicable for popups)...
                        if (canAutoShowErrorMsgDialog)
                        {
                            // Cleared before the await, so only the first failure handled by this
                            // instance opens an alert; later failures only update the row.
                            canAutoShowErrorMsgDialog = false;
                            await dialogService.DisplayAlertAsync(errorSimpleStatus.Summary, errorSimpleStatus.Details, AppResources.PopupOK);
                        }
                    }
                    else
                    {
                        // The two resources are joined first, and then the refresh time fills the
                        // joined text's placeholder, the same argument the error row's summary
                        // receives.
                        ErrorMessage = string.Format($"{AppResources.StatusErrorMsgRowSummary}{Environment.NewLine}{Environment.NewLine}{AppResources.StatusErrorMsgPopupDetails}", timeOfLastRefresh.ToLongTimeString());
                        ShowErrorMessage = true;
                    }
                });
            }
        }

        /// <summary>
        /// Assumes the last row is the tap row (show-less or summary) and removes it. Expanding
        /// appends the good lines from tempLineStatuses and a new show-less row. Collapsing takes
        /// the good rows out of the list and appends a summary row. Example: [A, B, summary]
        /// expands to [A, B, good1..good9, show less].
        /// </summary>
        private void AddRemoveGoodServicesFromStatusCollection()
        {
            if (!LineStatuses.Any())
            {
                // With no rows there is nothing to rearrange; the caller's new showGoodServices
                // value still applies to the next full rebuild.
                return;
            }
            // remove tap cell
            LineStatuses.RemoveAt(LineStatuses.Count - 1);

            if (showGoodServices)
            {
                foreach (var status in tempLineStatuses.Where(s => s.Summary.Equals(AppResources.StatusGoodService, StringComparison.InvariantCultureIgnoreCase)))
                {
                    LineStatuses.Add(status);
                }
                LineStatuses.Add(new SimpleLineStatus { Name = AppResources.StatusShowLess, Summary = AppResources.StatusShowLess });
            }
            else
            {
                var goodServicesList = LineStatuses.Where(s => s.Summary.Equals(AppResources.StatusGoodService, StringComparison.InvariantCultureIgnoreCase)).ToList();
                var numberOfGoodLines = goodServicesList.Count;
                // Counts every fetched line, disrupted ones included, so the all-lines text
                // appears only when every line is good.
                var totalNumberOfLines = tempLineStatuses.Count();

                FullOrPartialGoodServiceDynamicText = totalNumberOfLines == numberOfGoodLines ? 
                    AppResources.StatusGoodServiceOnAllLines 
                    : numberOfGoodLines > 0 ? 
                    AppResources.StatusGoodServiceOnSomeLines 
                    : string.Empty;

                // Collected into a list first, because LineStatuses cannot be modified while it is
                // being enumerated.
                foreach (var status in goodServicesList)
                {
                    LineStatuses.Remove(status);
                }

                LineStatuses.Add(new SimpleLineStatus {
                    Name = AppResources.StatusGoodService,
                    Summary = FullOrPartialGoodServiceDynamicText,
                    Details = FullOrPartialGoodServiceDynamicText 
                });
            }
        }

        /// <summary>
        /// Dispatches on the tapped row's Name: the summary row expands, the show-less row
        /// collapses, the error row repeats its alert, and any other line shows its details.
        /// </summary>
        private async Task ShowMoreDetails(object obj)
        {
            if (!(obj is SimpleLineStatus lineStatus))
            {
                return;
            }

            if (AppResources.StatusGoodService == lineStatus.Name)
            {
                // Waits for any in-flight collection update, so the toggle never interleaves with
                // a rebuild.
                await statusCollectionLock.WaitAsync();
                showGoodServices = true;
                // Persisted so HandleIsActiveTrue can bring this or a later activation back in
                // line with the setting.
                settingsService.ShowGoodLines = true;
                AddRemoveGoodServicesFromStatusCollection();
                statusCollectionLock.Release();
            }
            else if (AppResources.StatusShowLess == lineStatus.Name)
            {
                await statusCollectionLock.WaitAsync();
                showGoodServices = false;
                settingsService.ShowGoodLines = false;
                AddRemoveGoodServicesFromStatusCollection();
                statusCollectionLock.Release();
            }
            else if (AppResources.StatusErrorMsgRowName == lineStatus.Name)
            {
                await dialogService.DisplayAlertAsync($"{lineStatus.Summary}", lineStatus.Details, AppResources.PopupOK);
            }
            else
            {
                await dialogService.DisplayAlertAsync($"{lineStatus.Name} - {lineStatus.Summary}", lineStatus.Details, AppResources.PopupOK);
            }
            SelectedLineStatus = null;
        }

        private bool CanAutoRefresh()
        {
            // Example: last refresh at 10:00:00; at 10:00:59 this is false and only the timer is
            // armed, and at 10:01:00 it is true.
            return DateTime.Now.Subtract(timeOfLastRefresh) >= refreshInterval;
        }

        #region navigation events

        public override void OnNavigatingTo(NavigationParameters parameters)
        {
            if(HasInitialized)
            {
                return;
            }

            HasInitialized = true;
        }

        async void HandleIsActiveTrue(object sender, EventArgs args)
        {
            if (!IsActive)
            {
                return;
            }

            // The setting may have been changed while the page was inactive, so the list is
            // brought back in line with it first.
            if (showGoodServices != settingsService.ShowGoodLines)
            {
                await statusCollectionLock.WaitAsync();
                showGoodServices = settingsService.ShowGoodLines;
                AddRemoveGoodServicesFromStatusCollection();
                statusCollectionLock.Release();
            }

            if (CanAutoRefresh())
            {    // need to be careful here firstly not to refresh twice especially when resumed from background...,that why refresh await the call, and namely the timer needs to be destroyed with we are refreshing...
                // Not awaited: the refresh runs on the thread pool and the suspend subscription
                // below happens right away. RefreshStatus stops the timer itself before it
                // fetches.
                Task.Run(async () => await RefreshStatus());
            }
            else
            {
                // Armed for a full interval rather than the time remaining: a refresh 30 seconds
                // ago leads to the next one about 90 seconds after it.
                CreateAutoRefreshTimer();
            }
            // Subscribed on each activation; OnAppSuspending and HandleIsActiveFalse both
            // unsubscribe it.
            eventAggregator.GetEvent<AppSuspendedEvent>().Subscribe(OnAppSuspending);
        }

        void HandleIsActiveFalse(object sender, EventArgs args)
        {
            if (IsActive)
            {
                return;
            }

            // if loading the refresh will be destroyed waiting for a request to arrive...but that's ok since new instance will be created with Active=true and will load in full so no need to worry thats whats happening here 

            DestroyAutoRefreshTimer();

            // Stops suspend notifications while the page is inactive; the next activation
            // subscribes again.
            eventAggregator.GetEvent<AppSuspendedEvent>().Unsubscribe(OnAppSuspending);
        }

        #endregion

        #region auto refresh timer

        private void CreateAutoRefreshTimer()
        {
            // A due time of 60000 ms with an infinite period fires once on a thread-pool thread;
            // RefreshStatus then rearms it, which forms a chain of one-shot timers.
            autoRefreshTimer = new Timer(async (o) => await RefreshStatus(), null, (int)refreshInterval.TotalMilliseconds, Timeout.Infinite);
        }

        private void DestroyAutoRefreshTimer()
        {
            // The null-conditional call covers the case where no timer is armed.
            autoRefreshTimer?.Dispose();
            autoRefreshTimer = null;
        }

        #endregion

        #region destroy

        public override void Destroy()
        {
            IsActiveChanged -= HandleIsActiveTrue;
            IsActiveChanged -= HandleIsActiveFalse;

            // Cleanup order: the event handlers and timer go first, then the lock, then both
            // app-lifecycle subscriptions.
            DestroyAutoRefreshTimer();

            statusCollectionLock?.Dispose();
            statusCollectionLock = null;

            eventAggregator.GetEvent<AppSuspendedEvent>().Unsubscribe(OnAppSuspending);
            eventAggregator.GetEvent<AppResumingEvent>().Unsubscribe(OnAppResuming);
        }

        #endregion

        #region App Suspending / Resuming

        bool appSuspended;

        bool canAutoShowErrorMsgDialog = true;

        /// <summary>
        /// Swaps subscriptions so resume is only listened for after a suspend. Setting the flag
        /// makes any refresh already in flight drop its result.
        /// </summary>
        void OnAppSuspending()
        {
            eventAggregator.GetEvent<AppSuspendedEvent>().Unsubscribe(OnAppSuspending);
            eventAggregator.GetEvent<AppResumingEvent>().Subscribe(OnAppResuming);
            appSuspended = true;
            DestroyAutoRefreshTimer();
        }

        void OnAppResuming()
        {
            eventAggregator.GetEvent<AppResumingEvent>().Unsubscribe(OnAppResuming);
            appSuspended = false;
            // Reruns the activation path: it reconciles the good-lines setting, refreshes if the
            // last refresh is a minute old or else arms the timer, and subscribes to suspend
            // again. It does nothing if the page is no longer active.
            HandleIsActiveTrue(this, new EventArgs());
        }
       
        #endregion
    }
}
