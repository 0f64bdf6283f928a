/*
 * A tabbed home page that forwards navigation parameters to its tabs.
 */
using Prism.Common;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NextTube.XF.Views
{
	public partial class HomePage : TabbedPage, INavigatingAware
    {
		public HomePage()
		{
			InitializeComponent ();
		}

        /// <summary>
        /// Relays the parameters so that every tab page, and its binding context if it is
        /// navigation-aware, receives them as well.
        /// </summary>
        public void OnNavigatingTo(NavigationParameters parameters)
        {
            foreach (var page in Children)
            {
                PageUtilities.OnNavigatingTo(page, parameters);
            }
        }
    }
}
