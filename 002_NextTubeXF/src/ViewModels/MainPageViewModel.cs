/*
 * View model for the main page that only sets a fixed title through the shared base.
 */
using Prism.Navigation;

namespace NextTube.XF.ViewModels
{
    public class MainPageViewModel : ViewModelBase
    {
        public MainPageViewModel(INavigationService navigationService)
            : base(navigationService)
        {
            Title = "Main Page";
        }

    }
}
