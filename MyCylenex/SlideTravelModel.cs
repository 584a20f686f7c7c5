/*
 * Settable data holder for one travel entry, shaped like the hotel model but with TravelName.
 */
using Xamarin.Forms;

namespace MyCylenex
{
    public class SlideTravelModel
    {
        public string IDNo { get; set; }
        public string TravelName { get; set; }
        public string Address { get; set; }
        public Xamarin.Forms.ImageSource ImagePath { get; set; }
        public string WebURL { get; set; }
    }
}
