/*
 * Click handler on the flyout detail page that opens a CuttackPage.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MyCylenex
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CylenexFlyoutPageDetail : ContentPage
	{
        async void BtnCuttack_Clicked(object sender, EventArgs e)
        {
            // Each click pushes a new page instance onto the navigation stack.
            await Navigation.PushAsync(new CuttackPage());
        }
    }
}
