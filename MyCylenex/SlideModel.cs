/*
 * Settable data holder for one slide: a title, an image and a description.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MyCylenex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class SlideModel
    {
        public string Title { get; set; }
        public Xamarin.Forms.ImageSource ImagePath { get; set; }
        public string Description { get; set; }
    }
}
