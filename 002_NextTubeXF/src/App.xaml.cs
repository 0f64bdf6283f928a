/*
 * Boots the Prism app: RegisterTypes fills the container with shared single-instance services and
 * navigable pages, then OnInitialized loads XAML, sets the resource culture from the device and
 * opens HomePage. The lifecycle overrides start App Center telemetry, and they publish suspend and
 * resume events through the event aggregator so other code can react without referencing App.
 */
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using NextTube.Common.Interfaces;
using NextTube.Common.Services;
using NextTube.XF.Events;
using NextTube.XF.Interfaces;
using NextTube.XF.Resources;
using NextTube.XF.Services;
using NextTube.XF.ViewModels;
using NextTube.XF.Views;
using Plugin.Multilingual;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using Prism;
using Prism.Events;
using Prism.Ioc;
using Prism.Unity;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NextTube.XF
{
    public partial class App : PrismApplication
    {
        /// <summary>
        /// This is set in OnInitialized and used by OnSleep and OnResume, so those handlers depend
        /// on initialization having already run.
        /// </summary>
        IEventAggregator eventAggregator;

        public App() : this(null) { }

        public App(IPlatformInitializer initializer) : base(initializer) { }

        protected override async void OnInitialized()
        {
            InitializeComponent();

            eventAggregator = this.Container.Resolve<IEventAggregator>();

            // This is set before the first navigation so that pages created afterwards read
            // localized strings in the device's language.
            AppResources.Culture = CrossMultilingual.Current.DeviceCultureInfo;

            await NavigationService.NavigateAsync("HomePage");

        }

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // This registers the plugin's current settings object as an existing instance, so
            // every type resolved from the container that asks for ISettings receives this same
            // object.
            containerRegistry.RegisterInstance<ISettings>(CrossSettings.Current);
            containerRegistry.RegisterSingleton<ISettingsService, SettingsService>();
            containerRegistry.RegisterSingleton<IHttpClientService, HttpClientService>();
            containerRegistry.RegisterSingleton<IApiService, ApiService>();

            // Each page is registered under its class name, which is the key that the "HomePage"
            // string in OnInitialized resolves against.
            containerRegistry.RegisterForNavigation<HomePage>();
            containerRegistry.RegisterForNavigation<NearbyOptionsPage>();
            containerRegistry.RegisterForNavigation<NearbyPage>();
            containerRegistry.RegisterForNavigation<StatusPage>();
            containerRegistry.RegisterForNavigation<SettingsPage>();
            containerRegistry.RegisterForNavigation<FavouritesPage>();
            containerRegistry.RegisterForNavigation<MainPage>();
        }

        protected override void OnStart()
        {
            base.OnStart();
            AppCenter.Start("android={your-app-center-secret};",
            typeof(Analytics), typeof(Crashes));
        }


        protected override void OnSleep()
        {
            base.OnSleep();
            eventAggregator.GetEvent<AppSuspendedEvent>().Publish();
        }

        protected override void OnResume()
        {
            base.OnResume();
            eventAggregator.GetEvent<AppResumingEvent>().Publish();

        }

    }
}
