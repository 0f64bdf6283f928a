/*
 * Code-behind for a plain content page that just loads its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NextTube.XF.Views
{
	public partial class MainPage : ContentPage
	{
		public MainPage()
		{
			InitializeComponent();
		}	
	}
}
