/*
 * Flyout menu page: once its XAML is loaded, it fills the list with three entries, each pairing a
 * title with the page type it names.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MyCylenex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CylenexFlyoutPageFlyout : ContentPage
    {
        public CylenexFlyoutPageFlyout()
        {
            InitializeComponent();
            // InitializeComponent has to run first, because ListView is the list named in the XAML
            // and is only set by that call.
            ListView.ItemsSource = new[]
            {
                new CylenexFlyoutPageFlyoutMenuItem { Title = "My Cylenex", TargetType = typeof(CylenexFlyoutPageDetail) },
                new CylenexFlyoutPageFlyoutMenuItem { Title = "Home", TargetType = typeof(HomePage) },
                new CylenexFlyoutPageFlyoutMenuItem { Title = "Search In Cylenex", TargetType = typeof(MainPage) },
            };
        }
    }
}
