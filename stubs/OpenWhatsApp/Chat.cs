// Stand-in for the Xamarin.Forms.OpenWhatsApp package, which is not served here: opens a WhatsApp
// chat link through Xamarin.Forms' open-URI path, so the phone is asked to open https://wa.me/...
using System;

namespace Xamarin.Forms.OpenWhatsApp
{
    public static class Chat
    {
        public static void Open(string number, string message)
        {
            Device.OpenUri(new Uri("https://wa.me/" + number.TrimStart('+') + "?text=" + Uri.EscapeDataString(message)));
        }
    }
}
