// Stand-in for the phone: the Android and Xamarin.Forms platform parts that MainActivity calls.
// The phone itself (its Main, main thread and text screen) is in Phone.cs beside this file.
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        // Nothing to relink: the ids in the Resource designer files keep their values.
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Activity
    {
        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState)
        {
        }

        internal void Create(Android.OS.Bundle savedInstanceState) => OnCreate(savedInstanceState);
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        protected void LoadApplication(Application application)
        {
            Application.Current = application;
            global::Android.App.Phone.Screen.Show(application);
        }
    }
}

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init(global::Android.App.Activity activity, global::Android.OS.Bundle bundle)
        {
            Device.PlatformServices = new global::Android.App.PhoneServices();
            DependencyService.Register<ISystemResourcesProvider, global::Android.App.PhoneResources>();
        }
    }
}
