/*
 * Code-behind for a compiled XAML page; the constructor only loads the markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NextTube.XF.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NearbyOptionsPage : ContentPage
    {
        public NearbyOptionsPage()
        {
            // This builds the XAML-declared controls, so it must run before they are used.
            InitializeComponent();
        }
    }
}
