/*
 * Shows one image on its own page. The constructor's string is converted implicitly into
 * LargeImage's source.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MyCylenex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ZoomPage : ContentPage
    {

        public ZoomPage(String Source)
        {
            InitializeComponent();
            LargeImage.Source = Source;
        }
    }
}
