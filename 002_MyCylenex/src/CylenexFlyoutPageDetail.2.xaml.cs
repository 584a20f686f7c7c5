using System;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace MyCylenex
{
    public partial class CylenexFlyoutPageDetail : ContentPage
    {
        public CylenexFlyoutPageDetail()
        {
            InitializeComponent();
        }

        void TapGestureRecognizer_OnTapped(object sender, EventArgs e)
        {
            Image img = (Image)sender;
            // ClassId is bound to the category Title, so the Title must equal the x:Name of a
            // CarouselView on this page; otherwise the lookup returns null.
            CarouselView CurrentCarousel = this.FindByName<CarouselView>(img.ClassId);
            // Each item in TopBarCarousel.ItemsSource is cast to StackLayout, so any other item
            // type throws InvalidCastException.
            foreach (StackLayout Title in TopBarCarousel.ItemsSource)
            {
                Title.BackgroundColor = Color.White;
                foreach (Xamarin.Forms.View view in Title.Children)
                {
                    if (view.GetType() == typeof(Image))
                    {
                        var imgTop = (Image)(view);
                        imgTop.BackgroundColor = Color.White;
                    }
                    if (view.GetType() == typeof(Label))
                    {
                        var label = (Label)(view);
                        label.BackgroundColor = Color.Transparent;
                    }
                }
            }
            img.BackgroundColor = Color.FromHex("#e6A500");
            // Hide both carousels first so that at most one remains visible after the tapped one
            // is shown.
            CarouselBBSR.IsVisible = false;
            CarouselCuttack.IsVisible = false;
            CarouselView View = this.FindByName<CarouselView>(img.ClassId);
            if (View != null)
            {
                View.IsVisible = true;
                View.ItemsSource = CurrentCarousel.ItemsSource;
            }
        }

        private async void BtnBhubaneswar_Clicked(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            // The button's grandparent must be a StackButton, or this cast throws.
            var StackContent = (Controls.StackButton)btn.Parent.Parent;
            // A visible StackImage means the card is collapsed; this branch expands the card and
            // scrolls to the image.
            if (StackContent.StackImage.IsVisible)
            {
                btn.Text = "Hide <<";
                StackContent.StackImage.IsVisible = false;
                StackContent.StackImage.HeightRequest = this.Height - 180;
                await StackContent.ScrollTo(StackContent.StackImage, animated: true);
            }
            else
            {
                btn.Text = "Show >>";
                StackContent.StackImage.IsVisible = true;
                // Collapsing returns the scroll position to the top.
                await StackContent.ScrollTo(0, 0, animated: true);
            }
        }
    }
}
