/*
 * Exposes two refresh-interval settings as picker indices over the settings service's lists of
 * allowed values, plus a command that opens a mail link. The index getters recompute the position
 * of the service's current value on every read, and the setters map an index back to a value and
 * store it in the service. When the page becomes active, the label collections are filled once
 * from the same value lists through ConvertIntSecondsToWords, so label i always matches value i.
 * The index properties are then raised so the bound pickers reselect after their items exist.
 * Event handlers are attached in the constructor and detached in Destroy.
 */
using NextTube.XF.Interfaces;
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Prism.Services;
using NextTube.XF.Resources;

namespace NextTube.XF.ViewModels
{
    public class SettingsPageViewModel : ChildViewModelBase
    {
        private int locationUpdateSelectedIndex;
        public int LocationUpdateSelectedIndex
        {
            get
            {
                // Recomputed from the service on every read, so the backing field always mirrors
                // the stored value before SetProperty compares against it; a value missing from
                // the list gives -1, which means no selection.
                locationUpdateSelectedIndex = SettingsService.UpdateLocationEveryXSecondsValues.ToList().IndexOf(SettingsService.UpdateLocationEveryXSeconds);
                return locationUpdateSelectedIndex;
            }
            set
            {
                // A picker with no selection writes -1; the stored value then stays. The service is
                // written before the change is raised.
                if (value < 0)
                {
                    return;
                }

                // ElementAt throws if value is at or beyond the end of the list, so indices must
                // come from a picker bound to the matching label collection.
                SettingsService.UpdateLocationEveryXSeconds = SettingsService.UpdateLocationEveryXSecondsValues.ElementAt(value);
                SetProperty(ref locationUpdateSelectedIndex, value);
            }
        }

        private int arrivalsUpdateSelectedIndex;
        public int ArrivalsUpdateSelectedIndex
        {
            get
            {
                // Same scheme as LocationUpdateSelectedIndex, over the arrivals list.
                arrivalsUpdateSelectedIndex = SettingsService.RefreshArrivalsEveryXSecondsValues.ToList().IndexOf(SettingsService.RefreshArrivalsEveryXSeconds);
                return arrivalsUpdateSelectedIndex;
            }
            set
            {
                if (value < 0)
                {
                    return;
                }

                SettingsService.RefreshArrivalsEveryXSeconds = SettingsService.RefreshArrivalsEveryXSecondsValues.ElementAt(value);
                // The service already holds the new value at this point, so listeners reading the
                // getter see the updated index.
                SetProperty(ref arrivalsUpdateSelectedIndex, value);
            }
        }

        private DelegateCommand contactUsCommand;
        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public DelegateCommand ContactUsCommand => contactUsCommand ?? (contactUsCommand = new DelegateCommand(OnContactUs));

        /// <summary>
        /// Filled in HandleIsActiveTrue in the same order as UpdateLocationEveryXSecondsValues, so
        /// a picker index is also a valid index into that value list.
        /// </summary>
        public ObservableCollection<string> LocationUpdateConvertedValues { get; set; } = new ObservableCollection<string>();
        public ObservableCollection<string> ArrivalsUpdateConvertedValues { get; set; } = new ObservableCollection<string>();

        public ISettingsService SettingsService { get; private set; }

        public SettingsPageViewModel(INavigationService navigationService, ISettingsService settingsService) : base(navigationService)
        {
            SettingsService = settingsService;
            Title = AppResources.Settings;

            // Both handlers listen to the same event, and each one checks IsActive so it only
            // reacts to one direction of the change.
            IsActiveChanged += HandleIsActiveTrue;
            IsActiveChanged += HandleIsActiveFalse;
        }

        private void OnContactUs()
        {
            Device.OpenUri(new System.Uri("mailto:support@contact.example"));
        }

        public override void OnNavigatingTo(NavigationParameters parameters)
        {
            if (HasInitialized)
            {
                return;
            }

            // Later navigations to this view model return early above.
            HasInitialized = true;
        }

        private void HandleIsActiveTrue(object sender, EventArgs args)
        {
            if (!IsActive)
            {
                return;

            }

            // Filling happens only while a collection is empty, so the labels are built on the
            // first activation and reused on later ones.
            if (!ArrivalsUpdateConvertedValues.Any())
            {
                foreach (var arrivalValue in SettingsService.RefreshArrivalsEveryXSecondsValues)
                {
                    ArrivalsUpdateConvertedValues.Add(ConvertIntSecondsToWords(arrivalValue));
                }
                // Raised after the labels exist so bindings read the index again once there are
                // items for it to point at.
                RaisePropertyChanged(nameof(ArrivalsUpdateSelectedIndex));
            }
                       
            if (!LocationUpdateConvertedValues.Any())
            {
                foreach (var updateValues in SettingsService.UpdateLocationEveryXSecondsValues)
                {
                    LocationUpdateConvertedValues.Add(ConvertIntSecondsToWords(updateValues));
                }
                
                RaisePropertyChanged(nameof(LocationUpdateSelectedIndex));
            }

        }

        private void HandleIsActiveFalse(object sender, EventArgs args)
        {
            if (IsActive)
            {
                return;
            }
        }

        /// <summary>
        /// Converts seconds to a localized label. Examples: 45 gives SettingsXSeconds with 45. 60
        /// gives SettingsOneMinute. 120 gives SettingsXMinutes with 2. 90 splits into 1 minute and
        /// 30 seconds and gives SettingsOneMinuteAndXSeconds with 30. 150 splits into 2 and 30 and
        /// gives SettingsXMinutesAndXSeconds.
        /// </summary>
        private string ConvertIntSecondsToWords(int totalSeconds)
        {
            if (totalSeconds < 60)
            {
                return string.Format(AppResources.SettingsXSeconds, totalSeconds);
            }
            else
            {
                // DivRem returns the whole minutes and puts the leftover seconds in the out value:
                // 150 gives 2 minutes and 30 seconds.
                int totalMinutes = Math.DivRem(totalSeconds, 60, out int seconds);
                if (seconds == 0)
                {
                    return totalMinutes == 1 ? AppResources.SettingsOneMinute : string.Format(AppResources.SettingsXMinutes, totalMinutes);
                }
                else if (totalMinutes == 1)
                {
                    return string.Format(AppResources.SettingsOneMinuteAndXSeconds, seconds);
                }
                else
                {
                    return string.Format(AppResources.SettingsXMinutesAndXSeconds, totalMinutes, seconds);
                }
            }
        }

        #region destroy

        /// <summary>
        /// Detaches the handlers attached in the constructor.
        /// </summary>
        public override void Destroy()
        {
            IsActiveChanged -= HandleIsActiveTrue;
            IsActiveChanged -= HandleIsActiveFalse;
        }

        #endregion
    }
}
