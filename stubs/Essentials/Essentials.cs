// Stand-in for the device side of Xamarin.Essentials: the phone's build of the package, which the
// head ships in place of the served reference assembly. Only the members the app calls.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
            Console.WriteLine("[phone] open " + uri.OriginalString);
            return Task.CompletedTask;
        }
    }

    public abstract class ShareRequestBase
    {
        public string Title { get; set; }
    }

    public class ShareTextRequest : ShareRequestBase
    {
        public string Uri { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            Console.WriteLine("[phone] share " + request.Title + " " + request.Uri);
            return Task.CompletedTask;
        }
    }
}
