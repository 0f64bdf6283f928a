/*
 * Code-behind for a content page that only loads its XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NextTube.XF.Views
{
	public partial class FavouritesPage : ContentPage
	{
		public FavouritesPage()
		{
			InitializeComponent ();
		}
	}
}
