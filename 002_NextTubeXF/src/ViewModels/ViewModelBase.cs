/*
 * Base class for page view models. It keeps the navigation service for subclasses and provides a
 * Title whose changes are raised through SetProperty. It also supplies empty virtual navigation
 * and destroy hooks, so subclasses override only the ones they need.
 */
using Prism;
using Prism.Mvvm;
using Prism.Navigation;

namespace NextTube.XF.ViewModels
{
    public class ViewModelBase : BindableBase, INavigationAware, IDestructible
    {
        protected INavigationService NavigationService { get; private set; }

        private string _title;
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        public ViewModelBase(INavigationService navigationService)
        {
            NavigationService = navigationService;
        }

        public virtual void OnNavigatedFrom(NavigationParameters parameters)
        {

        }

        public virtual void OnNavigatedTo(NavigationParameters parameters)
        {

        }

        public virtual void OnNavigatingTo(NavigationParameters parameters)
        {

        }

        public virtual void Destroy()
        {

        }
    }
}
