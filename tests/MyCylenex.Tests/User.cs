using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MyCylenex.Tests
{
    // A user at the phone's screen: starts the app as the phone does, types commands and reads
    // what the phone printed and the screen showed after each.
    public class User
    {
        readonly Android.App.Screen screen = Android.App.Phone.Start();

        public string Shown { get; private set; }

        public static Xamarin.Forms.Page Modal => Xamarin.Forms.Application.Current.NavigationProxy.ModalStack.Last();

        public User()
        {
            Shown = screen.Draw();
        }

        public string Do(string command)
        {
            var printed = new StringWriter();
            Console.SetOut(printed);
            Shown = screen.Do(command);
            return printed + Shown;
        }

        // Opens a page over the app, as a modal push from the app's own code does.
        public string Show(Xamarin.Forms.Page page)
        {
            screen.Run(() => Xamarin.Forms.Application.Current.MainPage.Navigation.PushModalAsync(page));
            return Shown = screen.Draw();
        }

        // Taps the nth touchable line that holds the text.
        public string Tap(string text, int nth = 0) => Do("tap " + Number(text, nth));

        public int Number(string text, int nth = 0)
        {
            var line = Shown.Split('\n').Where(l => l.Contains(text) && l.TrimStart().StartsWith("[")).ElementAt(nth).Trim();
            return int.Parse(line.Substring(1, line.IndexOf(']') - 1));
        }
    }
}
