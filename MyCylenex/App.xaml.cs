/*
 * Application class that makes the flyout-menu page the root page at startup; the start, sleep and
 * resume hooks do nothing.
 */
using MyCylenex;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MyCylenex
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
            MainPage = new CylenexFlyoutPage();
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
