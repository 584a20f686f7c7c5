/*
 * Loads a map for one location by appending the constructor's MapURL argument, as given, to a
 * fixed query string in the web view.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MyCylenex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LocationMapPage : ContentPage
    {
        public LocationMapPage(string MapURL)
        {
            InitializeComponent();
            var weburl = "https://tourmaps.example/gmap.aspx?MapInfo=" + MapURL;
            webview.Source = weburl;
        }
    }
}
