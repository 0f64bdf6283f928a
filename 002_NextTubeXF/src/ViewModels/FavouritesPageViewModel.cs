/*
 * View model for the favourites page, titled from the localized resources. It subscribes two
 * handlers to the inherited IsActiveChanged event when constructed and unsubscribes them in
 * Destroy. The inherited HasInitialized flag makes repeated navigations to the page skip its
 * one-time setup.
 */
using Prism.Navigation;
using System;
using NextTube.XF.Resources;

namespace NextTube.XF.ViewModels
{
    public class FavouritesPageViewModel 
        : ChildViewModelBase
    {
        #region Constructors
        public FavouritesPageViewModel(INavigationService navigationService)
            : base(navigationService)
        {
            Title = AppResources.Favourites;

            IsActiveChanged += HandleIsActiveTrue;
            IsActiveChanged += HandleIsActiveFalse;
        }
        #endregion

        #region INavigationAware Implementation

        public override void OnNavigatingTo(NavigationParameters parameters)
        {
            // Later navigations return here, because the flag stays set for the life of this
            // instance.
            if (HasInitialized)
                return;

            HasInitialized = true;
        }
        #endregion

        #region EventHandlers

        void HandleIsActiveTrue(object sender, EventArgs args)
        {
            var isActive = IsActive;
        }


        void HandleIsActiveFalse(object sender, EventArgs args)
        {
            var isActive = IsActive;
        }
        #endregion

        #region Destroy
        public override void Destroy()
        {
            IsActiveChanged -= HandleIsActiveTrue;
            IsActiveChanged -= HandleIsActiveFalse;
        }
        #endregion
    }
}
