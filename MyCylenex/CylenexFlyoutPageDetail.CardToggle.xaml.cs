/*
 * Toggles a card's image when its button is clicked, flipping the button text and either showing
 * the image and scrolling to it or hiding it and scrolling the card back to its top.
 */
using System;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace MyCylenex
{
    public partial class CylenexFlyoutPageDetail : ContentPage
    {
        private async void BtnBhubaneswar_Clicked(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            // The cast throws unless the button's grandparent is a StackButton.
            var StackContent = (Controls.StackButton)btn.Parent.Parent;
            // A hidden StackImage means the card is collapsed; this branch expands the card and
            // scrolls to the image.
            if (!StackContent.StackImage.IsVisible)
            {
                btn.Text = "Hide <<";
                StackContent.StackImage.IsVisible = true;
                // A page 800 units tall gives the image 620.
                StackContent.StackImage.HeightRequest = this.Height - 180;
                await StackContent.ScrollTo(StackContent.StackImage, animated: true);
            }
            else
            {
                btn.Text = "Show >>";
                StackContent.StackImage.IsVisible = false;
                await StackContent.ScrollTo(0, 0, animated: true);
            }
        }
    }
}
