/*
 * Code-behind for a Xamarin.Forms page whose layout comes from compiled XAML.
 */
using NextTube.Common.Models.CustomApi;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NextTube.XF.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NearbyPage : ContentPage
	{
		public NearbyPage()
		{
			// Builds the XAML-defined controls, so it must run before any named element is used.
			InitializeComponent();
		}
	}
}
