/*
 * Xamarin.Forms page whose layout is compiled from its XAML at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NextTube.XF.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class StatusPage : ContentPage
	{
		public StatusPage()
		{
			InitializeComponent();
		}
	}
}
