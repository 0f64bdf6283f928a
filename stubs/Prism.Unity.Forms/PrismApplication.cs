// Stand-in for Prism's Unity application base (not served here): builds a Unity container, lets
// the platform and the app register their types, then hands over to OnInitialized.
using System;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Unity;
using Xamarin.Forms;

namespace Prism.Unity
{
    public abstract class PrismApplication : Application
    {
        public IContainerProvider Container { get; }

        public INavigationService NavigationService { get; }

        protected PrismApplication(IPlatformInitializer initializer)
        {
            var unityContainer = new UnityContainer();
            var containerExtension = new UnityContainerExtension(unityContainer);
            Container = containerExtension;
            ViewModelLocator.ViewModelFactory = type => Container.Resolve(type, null);

            NavigationService = new PageNavigationService(this, Container);
            unityContainer.RegisterInstance<IEventAggregator>(new EventAggregator());
            unityContainer.RegisterInstance(NavigationService);
            unityContainer.RegisterInstance<IPageDialogService>(new PageDialogService(this));

            initializer?.RegisterTypes(containerExtension);
            RegisterTypes(containerExtension);
            OnInitialized();
        }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract void OnInitialized();
    }

    /// <summary>
    /// The Prism container interfaces over a Unity container.
    /// </summary>
    public class UnityContainerExtension : IContainerRegistry, IContainerProvider
    {
        private readonly IUnityContainer container;

        public UnityContainerExtension(IUnityContainer container)
        {
            this.container = container;
        }

        public void RegisterSingleton<TFrom, TTo>() where TTo : TFrom
        {
            container.RegisterSingleton<TFrom, TTo>();
        }

        public void RegisterInstance<TInterface>(TInterface instance)
        {
            container.RegisterInstance(instance);
        }

        public void RegisterForNavigation<TView>() where TView : Page
        {
            // Pages register under their type name only; Prism's RegisterForNavigation also
            // accepts an optional name.
            container.RegisterType<object, TView>(typeof(TView).Name);
        }

        public T Resolve<T>()
        {
            return container.Resolve<T>();
        }

        public object Resolve(Type type, string name)
        {
            return container.Resolve(type, name);
        }
    }
}
