/*
 * Settable data holder for one hotel entry: ID, name, address, image and web address.
 */
using Xamarin.Forms;

namespace MyCylenex
{
    public class SlideHotelModel
    {
        public string IDNo { get; set; }
        public string HotelName { get; set; }
        public string Address { get; set; }
        public Xamarin.Forms.ImageSource ImagePath { get; set; }
        public string WebURL { get; set; } 
      
    }
}
