/*
 * Parameterless bindable view model for the home page, holding no state.
 */
using Prism.Mvvm;

namespace NextTube.XF.ViewModels
{
    public class HomePageViewModel : BindableBase
    {
        public HomePageViewModel()
        {
        }
    }
}
