using NextTube.Common.Interfaces;
using NextTube.Common.Models.CustomApi;
using NextTube.XF.Enums;
using NextTube.XF.Events;
using NextTube.XF.Interfaces;
using NextTube.XF.Models;
using NextTube.XF.Resources;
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

namespace NextTube.XF.ViewModels
{
    /// <summary>
    /// Nearby screen. Shows the next vehicles on each platform of one line at one station near the
    /// phone: the nearest until the user chooses another from the options page. While active, the
    /// departures and the position refresh on their own intervals from the settings.
    /// </summary>
    public class NearbyPageViewModel : ChildViewModelBase
    {
        readonly IApiService apiService;
        readonly IPageDialogService dialogService;
        readonly IEventAggregator eventAggregator;
        readonly ISettingsService settingsService;
        readonly ILocationService locationService;

        double latitude;
        double longitude;

        /// <summary>
        /// One option per line at each station of the last answer, in the server's order.
        /// </summary>
        List<NearbyOption> nearbyOptions = new List<NearbyOption>();

        NearbyOption selectedOption;

        /// <summary>
        /// Set once the user picks an option; its station is then asked for by NaptanId so it stays
        /// in the answer.
        /// </summary>
        bool userHasChosen;

        Timer departuresTimer;
        Timer locationTimer;

        bool isRefreshing;
        public bool IsRefreshing
        {
            get { return isRefreshing; }
            set { SetProperty(ref isRefreshing, value); }
        }

        DelegateCommand refreshCommand;
        public DelegateCommand RefreshCommand => refreshCommand ?? (refreshCommand = new DelegateCommand(async () => await Reload()));

        DelegateCommand moreOptionsCommand;
        public DelegateCommand MoreOptionsCommand => moreOptionsCommand ?? (moreOptionsCommand = new DelegateCommand(async () => await ShowMoreOptions()));

        public string RefreshText => AppResources.NearbyRefreshBtn;

        public string MoreOptionsText => AppResources.NearbyMoreOptions;

        public ObservableCollection<VehicleGroup> VehicleGroups { get; private set; } = new ObservableCollection<VehicleGroup>();

        bool hasMultipleStationLines;
        public bool HasMultipleStationLines
        {
            get { return hasMultipleStationLines; }
            set { SetProperty(ref hasMultipleStationLines, value); }
        }

        StationLine selectedStationLine;
        public StationLine SelectedStationLine
        {
            get { return selectedStationLine; }
            set { SetProperty(ref selectedStationLine, value); }
        }

        string selectedStationLineComboName;
        public string SelectedStationLineComboName
        {
            get { return selectedStationLineComboName; }
            set { SetProperty(ref selectedStationLineComboName, value); }
        }

        string selectedStationLineStatus;
        public string SelectedStationLineStatus
        {
            get { return selectedStationLineStatus; }
            set { SetProperty(ref selectedStationLineStatus, value); }
        }

        bool showLongErrorMessage;
        public bool ShowLongErrorMessage
        {
            get { return showLongErrorMessage; }
            set { SetProperty(ref showLongErrorMessage, value); }
        }

        string longErrorMessage;
        public string LongErrorMessage
        {
            get { return longErrorMessage; }
            set { SetProperty(ref longErrorMessage, value); }
        }

        bool showRefreshWithLongErrorMsg;
        public bool ShowRefreshWithLongErrorMsg
        {
            get { return showRefreshWithLongErrorMsg; }
            set { SetProperty(ref showRefreshWithLongErrorMsg, value); }
        }

        bool showShortErrorMessage;
        public bool ShowShortErrorMessage
        {
            get { return showShortErrorMessage; }
            set { SetProperty(ref showShortErrorMessage, value); }
        }

        string shortErrorMessage;
        public string ShortErrorMessage
        {
            get { return shortErrorMessage; }
            set { SetProperty(ref shortErrorMessage, value); }
        }

        public NearbyPageViewModel(INavigationService navigationService, IApiService apiService, IPageDialogService dialogService,
            IEventAggregator eventAggregator, ISettingsService settingsService, ILocationService locationService) : base(navigationService)
        {
            this.apiService = apiService;
            this.dialogService = dialogService;
            this.eventAggregator = eventAggregator;
            this.settingsService = settingsService;
            this.locationService = locationService;
            Title = AppResources.Nearby;

            IsActiveChanged += HandleIsActiveTrue;
            IsActiveChanged += HandleIsActiveFalse;
        }

        /// <summary>
        /// Gets the position, then the departures around it.
        /// </summary>
        private async Task Reload()
        {
            IsRefreshing = true;
            DestroyTimers();

            if (await UpdateLocation())
            {
                await RefreshDepartures();
            }

            IsRefreshing = false;
        }

        /// <summary>
        /// Returns whether a position was had. Without one, the reason replaces the page and
        /// nothing refreshes until the page is next active or resumed.
        /// </summary>
        private async Task<bool> UpdateLocation()
        {
            var location = await locationService.GetLocationAsync();

            if (!IsActive || appSuspended)
            {
                return false;
            }

            if (location.Status == LocationStatus.Available)
            {
                latitude = location.Latitude;
                longitude = location.Longitude;
                CreateLocationTimer();
                return true;
            }

            DestroyTimers();
            LongErrorMessage = location.Status == LocationStatus.PermissionDenied ? AppResources.NearbyLocServicesDeniedMsg
                : location.Status == LocationStatus.Disabled ? AppResources.NearbyLocServicesDisabledMsg
                : AppResources.NearbyLocServicesUnavailableMsg;
            ShowRefreshWithLongErrorMsg = false;
            ShowLongErrorMessage = true;
            return false;
        }

        private async Task RefreshDepartures()
        {
            DestroyDeparturesTimer();

            var naptanIds = userHasChosen ? new[] { selectedOption.NaptanId } : new string[0];
            var departures = await apiService.GetDepartures(latitude, longitude, naptanIds);

            // As on the status page, an answer that arrives after the page went inactive or the app
            // suspended is dropped and no timer is set.
            if (!IsActive || appSuspended)
            {
                return;
            }

            CreateDeparturesTimer();

            if (departures?.Stations?.Any() ?? false)
            {
                ShowDepartures(departures);
            }
            else
            {
                await ShowDeparturesError();
            }
        }

        private void ShowDepartures(Departures departures)
        {
            nearbyOptions = departures.Stations
                .SelectMany(s => s.StationLines.Select(l => new NearbyOption { NaptanId = l.NaptanId, LineName = l.LineName, StationName = s.Name }))
                .ToList();

            // The user's choice stays chosen while the answer still holds it; otherwise the first,
            // the nearest station's first line, is shown.
            var chosenOption = userHasChosen
                ? nearbyOptions.FirstOrDefault(o => o.NaptanId == selectedOption.NaptanId && o.LineName == selectedOption.LineName)
                : null;
            userHasChosen = chosenOption != null;
            selectedOption = chosenOption ?? nearbyOptions.First();

            HasMultipleStationLines = nearbyOptions.Count > 1;
            SelectedStationLine = departures.Stations.SelectMany(s => s.StationLines)
                .First(l => l.NaptanId == selectedOption.NaptanId && l.LineName == selectedOption.LineName);
            SelectedStationLineComboName = selectedOption.StationLineComboName;

            var lineStatus = departures.LineStatuses?.FirstOrDefault(s => s.Name == selectedOption.LineName);
            SelectedStationLineStatus = lineStatus != null ? string.Format(AppResources.NearbyLineStatus, lineStatus.Summary) : string.Empty;

            // Vehicles come soonest first, so the first few are the next to arrive.
            VehicleGroups.Clear();
            foreach (var platform in SelectedStationLine.Platforms ?? new List<Platform>())
            {
                VehicleGroups.Add(new VehicleGroup(platform.Vehicles.Take(settingsService.MaxTrainsPerPlatform)) { PlatformName = platform.Name });
            }

            var hasVehicles = VehicleGroups.Any(g => g.Any());
            ShortErrorMessage = hasVehicles ? string.Empty : AppResources.NearbyNoArrivalsAtSelectedStationLineMsg;
            ShowShortErrorMessage = !hasVehicles;
            ShowLongErrorMessage = false;
            ShowRefreshWithLongErrorMsg = false;
        }

        /// <summary>
        /// With departures on screen they stay, under a short message and, once, an alert. With
        /// nothing shown, a full-page message with a Refresh button takes the page.
        /// </summary>
        private async Task ShowDeparturesError()
        {
            if (SelectedStationLine == null || ShowLongErrorMessage)
            {
                LongErrorMessage = AppResources.NearbyLongErrorMessage;
                ShowRefreshWithLongErrorMsg = true;
                ShowLongErrorMessage = true;
                return;
            }

            ShortErrorMessage = AppResources.NearbyShortErrorMessage;
            ShowShortErrorMessage = true;

            if (canAutoShowErrorMsgDialog)
            {
                canAutoShowErrorMsgDialog = false;
                await dialogService.DisplayAlertAsync(AppResources.NearbyErrorMsgPopupTitle, AppResources.NearbyErrorMsgPopupDetails, AppResources.PopupOK);
            }
        }

        private async Task ShowMoreOptions()
        {
            foreach (var option in nearbyOptions)
            {
                option.IsSelected = option == selectedOption;
            }

            var parameters = new NavigationParameters();
            parameters.Add(NavParamNames.NearbyOptions.ToString(), nearbyOptions.ToList());

            await NavigationService.NavigateAsync(PageKeys.NearbyOptionsPage.ToString(), parameters);
        }

        #region navigation events

        public override void OnNavigatingTo(NavigationParameters parameters)
        {
            if (HasInitialized)
            {
                return;
            }

            HasInitialized = true;
        }

        /// <summary>
        /// Coming back from the options page: a chosen option is shown at once; a cancel, which
        /// sends no option, changes nothing.
        /// </summary>
        public override async void OnNavigatedTo(NavigationParameters parameters)
        {
            var option = parameters.GetValue<NearbyOption>(NavParamNames.NearbySelectedOption.ToString());
            if (option == null)
            {
                return;
            }

            selectedOption = option;
            userHasChosen = true;
            await Reload();
        }

        async void HandleIsActiveTrue(object sender, EventArgs args)
        {
            if (!IsActive)
            {
                return;
            }

            // Subscribed on activation and removed on deactivation or suspend, as on the status
            // page.
            eventAggregator.GetEvent<AppSuspendedEvent>().Subscribe(OnAppSuspending);
            await Reload();
        }

        void HandleIsActiveFalse(object sender, EventArgs args)
        {
            if (IsActive)
            {
                return;
            }

            DestroyTimers();

            eventAggregator.GetEvent<AppSuspendedEvent>().Unsubscribe(OnAppSuspending);
        }

        #endregion

        #region refresh timers

        /// <summary>
        /// One-shot timers, re-armed after each answer. Their callbacks hand the work to the main
        /// thread, where the page's collections are changed.
        /// </summary>
        private void CreateDeparturesTimer()
        {
            DestroyDeparturesTimer();
            departuresTimer = new Timer((o) => Device.BeginInvokeOnMainThread(async () => await RefreshDepartures()), null,
                settingsService.RefreshArrivalsEveryXSeconds * 1000, Timeout.Infinite);
        }

        private void CreateLocationTimer()
        {
            DestroyLocationTimer();
            locationTimer = new Timer((o) => Device.BeginInvokeOnMainThread(async () => await UpdateLocation()), null,
                settingsService.UpdateLocationEveryXSeconds * 1000, Timeout.Infinite);
        }

        private void DestroyDeparturesTimer()
        {
            departuresTimer?.Dispose();
            departuresTimer = null;
        }

        private void DestroyLocationTimer()
        {
            locationTimer?.Dispose();
            locationTimer = null;
        }

        private void DestroyTimers()
        {
            DestroyDeparturesTimer();
            DestroyLocationTimer();
        }

        #endregion

        #region destroy

        public override void Destroy()
        {
            IsActiveChanged -= HandleIsActiveTrue;
            IsActiveChanged -= HandleIsActiveFalse;

            DestroyTimers();

            eventAggregator.GetEvent<AppSuspendedEvent>().Unsubscribe(OnAppSuspending);
            eventAggregator.GetEvent<AppResumingEvent>().Unsubscribe(OnAppResuming);
        }

        #endregion

        #region App Suspending / Resuming

        bool appSuspended;

        bool canAutoShowErrorMsgDialog = true;

        void OnAppSuspending()
        {
            eventAggregator.GetEvent<AppSuspendedEvent>().Unsubscribe(OnAppSuspending);
            eventAggregator.GetEvent<AppResumingEvent>().Subscribe(OnAppResuming);
            appSuspended = true;
            DestroyTimers();
        }

        void OnAppResuming()
        {
            eventAggregator.GetEvent<AppResumingEvent>().Unsubscribe(OnAppResuming);
            appSuspended = false;
            // Resume reuses activation: the position and departures are fetched again.
            HandleIsActiveTrue(this, new EventArgs());
        }

        #endregion
    }
}
