// Stand-in for the Prism MVVM library (not served here): navigation by registered page name.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism.Common;
using Prism.Ioc;
using Prism.Mvvm;
using Xamarin.Forms;

namespace Prism.Navigation
{
    public class NavigationParameters
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void Add(string key, object value)
        {
            values.Add(key, value);
        }

        /// <summary>
        /// A missing key gives the type's default.
        /// </summary>
        public T GetValue<T>(string key)
        {
            return values.TryGetValue(key, out var value) ? (T)value : default(T);
        }
    }

    public interface INavigatingAware
    {
        void OnNavigatingTo(NavigationParameters parameters);
    }

    public interface INavigationAware : INavigatingAware
    {
        void OnNavigatedFrom(NavigationParameters parameters);

        void OnNavigatedTo(NavigationParameters parameters);
    }

    public interface IDestructible
    {
        void Destroy();
    }

    public interface INavigationService
    {
        Task NavigateAsync(string name, NavigationParameters parameters = null);

        Task GoBackAsync(NavigationParameters parameters = null);
    }

    /// <summary>
    /// The first page navigated to becomes the application's main page; later ones are pushed
    /// modally over it. A tabbed page shown this way keeps its current tab's view model active.
    /// </summary>
    public class PageNavigationService : INavigationService
    {
        private readonly Application application;
        private readonly IContainerProvider container;

        public PageNavigationService(Application application, IContainerProvider container)
        {
            this.application = application;
            this.container = container;
        }

        /// <summary>
        /// Only a single registered page name is taken, not a navigation URI with segments or query
        /// parameters as in Prism. OnNavigatedFrom is never called on the page being left, here or
        /// in GoBackAsync, whereas Prism calls it.
        /// </summary>
        public async Task NavigateAsync(string name, NavigationParameters parameters = null)
        {
            parameters = parameters ?? new NavigationParameters();
            var page = (Page)container.Resolve(typeof(object), name);
            if (page.BindingContext == null)
            {
                ViewModelLocator.SetAutowireViewModel(page, true);
            }

            PageUtilities.OnNavigatingTo(page, parameters);
            if (application.MainPage == null)
            {
                application.MainPage = page;
            }
            else
            {
                await application.MainPage.Navigation.PushModalAsync(page);
            }

            if (page is TabbedPage tabbedPage)
            {
                TrackActiveTab(tabbedPage);
            }

            PageUtilities.OnNavigatedTo(page, parameters);
        }

        public async Task GoBackAsync(NavigationParameters parameters = null)
        {
            var navigation = application.MainPage.Navigation;
            // Only the popped page's view model is destroyed. Prism also destroys the page itself
            // when the page implements IDestructible.
            var popped = await navigation.PopModalAsync();
            (popped.BindingContext as IDestructible)?.Destroy();

            var current = PageUtilities.GetCurrentPage(application);
            if (current is TabbedPage tabbedPage)
            {
                current = tabbedPage.CurrentPage;
            }

            PageUtilities.OnNavigatedTo(current, parameters ?? new NavigationParameters());
        }

        private static void TrackActiveTab(TabbedPage tabbedPage)
        {
            var activePage = tabbedPage.CurrentPage;
            SetIsActive(activePage, true);
            tabbedPage.CurrentPageChanged += (sender, args) =>
            {
                SetIsActive(activePage, false);
                activePage = tabbedPage.CurrentPage;
                SetIsActive(activePage, true);
            };
        }

        private static void SetIsActive(Page page, bool isActive)
        {
            if (page?.BindingContext is IActiveAware activeAware)
            {
                activeAware.IsActive = isActive;
            }
        }
    }
}

namespace Prism.Common
{
    using Prism.Navigation;

    public static class PageUtilities
    {
        /// <summary>
        /// Calls the page, then its view model, where either takes part.
        /// </summary>
        public static void OnNavigatingTo(object page, NavigationParameters parameters)
        {
            (page as INavigatingAware)?.OnNavigatingTo(parameters);
            ((page as BindableObject)?.BindingContext as INavigatingAware)?.OnNavigatingTo(parameters);
        }

        /// <summary>
        /// The page in front: the last page pushed modally, else the main page.
        /// </summary>
        public static Page GetCurrentPage(Application application)
        {
            return application.MainPage?.Navigation.ModalStack.LastOrDefault() ?? application.MainPage;
        }

        public static void OnNavigatedTo(object page, NavigationParameters parameters)
        {
            (page as INavigationAware)?.OnNavigatedTo(parameters);
            ((page as BindableObject)?.BindingContext as INavigationAware)?.OnNavigatedTo(parameters);
        }
    }
}
