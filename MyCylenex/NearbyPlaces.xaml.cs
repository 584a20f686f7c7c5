/*
 * Code-behind page whose constructor only loads its compiled XAML layout, nothing more.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MyCylenex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NearbyPlaces : ContentPage
    {
        public NearbyPlaces()
        {
            InitializeComponent();
        }
    }
}
