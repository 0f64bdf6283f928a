/*
 * Lists nearby options passed in by the previous page and sends the user's choice back to it.
 * Options arrive in the navigation parameters in OnNavigatedTo and fill a bound collection.
 * Selecting one navigates back with it as a parameter, while cancelling navigates back with none.
 */
using Prism.Commands;
using Prism.Navigation;
using NextTube.XF.Enums;
using NextTube.XF.Models;
using NextTube.XF.Resources;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace NextTube.XF.ViewModels
{
    public class NearbyOptionsPageViewModel : ViewModelBase
    {
        #region Properties

        public ObservableCollection<NearbyOption> NearbyOptions { get; private set; }
            = new ObservableCollection<NearbyOption>();

        #region NavigationCommands
        DelegateCommand cancelCommand;
        /// <summary>
        /// Created on first read and cached, so every binding gets the same command instance.
        /// </summary>
        public DelegateCommand CancelCommand =>
            cancelCommand ?? (cancelCommand = new DelegateCommand(async () => {
                await OnCancel();
            }));

        DelegateCommand<object> optionSelectedCommand;
        public DelegateCommand<object> OptionSelectedCommand =>
            optionSelectedCommand ?? (optionSelectedCommand = new DelegateCommand<object>(async (o) => {
                await OnOptionSelected(o);
            }));
        #endregion
        #endregion

        #region Public

        #region UI Strings
        public string SelectAnOptionText => AppResources.NearbyOptionsSelectAnOption;
        public string CancelText => AppResources.NearbyOptionsCancel;
        #endregion
        #endregion


        #region Constructors
        public NearbyOptionsPageViewModel(INavigationService navigationService) 
            : base(navigationService)
        {
        }

        public override void OnNavigatedTo(NavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // The key is the enum member's name, so the sending page must store the list under the
            // same NavParamNames value.
            var nearbyOptions = parameters.GetValue<List<NearbyOption>>(NavParamNames.NearbyOptions.ToString());

            // Appends in list order without clearing, so entries already in the collection remain.
            foreach(var option in nearbyOptions)
            {
                NearbyOptions.Add(option);
            }
        }

        async Task OnOptionSelected(object o)
        {
            // A null or non-NearbyOption parameter returns without navigating.
            if (!(o is NearbyOption selectedOption))
                return;

            var param = new NavigationParameters();
            param.Add(NavParamNames.NearbySelectedOption.ToString(), selectedOption);

            await NavigationService.GoBackAsync(param);
        }

        async Task OnCancel()
        {
            await NavigationService.GoBackAsync();
        }
        #endregion
    }
}
