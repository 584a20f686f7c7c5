/*
 * Loads one fixed web address into the page's web view when the page is constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MyCylenex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : ContentPage
    {
        public HomePage()
        {
            InitializeComponent();

            var url = "https://cityguide.example/app/Default.aspx";
            webview.Source = url;
        }
    }
}
