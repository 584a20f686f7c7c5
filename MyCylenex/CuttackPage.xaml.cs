/*
 * Page built wholly from its compiled XAML; the constructor only loads it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MyCylenex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CuttackPage : ContentPage
    {
        public CuttackPage()
        {
            InitializeComponent();
        }
    }
}
