// Stand-in for the phone: its Main, its main thread, the platform services that Xamarin.Forms asks
// for, and a text screen that shows the page on top and takes taps (see shared/DESIGN.md).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Android.App
{
    public static class Phone
    {
        public static Screen Screen { get; private set; }

        public static void Main()
        {
            var screen = Start();
            Console.Write(screen.Draw());
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                Console.Write(screen.Do(line));
        }

        // Starts the app as a phone does: creates the activity marked MainLauncher and calls its
        // OnCreate on the main thread.
        public static Screen Start()
        {
            Screen = new Screen(new MainThread());
            var launcher = Assembly.GetExecutingAssembly().GetTypes().Single(t =>
                t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            var activity = (Activity)Activator.CreateInstance(launcher);
            Screen.Run(() => activity.Create(null));
            return Screen;
        }
    }

    // The one main thread: runs posted work inline when the screen pumps it, and counts the async
    // void operations still going, so that the screen is drawn once the page's handlers are done.
    public class MainThread : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback Callback, object State)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
        int operations;
        public Thread Thread { get; private set; }

        public override void Post(SendOrPostCallback d, object state) => queue.Add((d, state));
        public override void Send(SendOrPostCallback d, object state) => d(state);
        public override void OperationStarted() => Interlocked.Increment(ref operations);
        public override void OperationCompleted() => Interlocked.Decrement(ref operations);
        public override SynchronizationContext CreateCopy() => this;

        /// <summary>
        /// Android's main looper runs for the app's whole life, but this one runs the action and
        /// then pumps posted work only until no async void operation is left or the limit passes,
        /// so the caller gets control back.
        /// </summary>
        public void Run(Action action, TimeSpan limit)
        {
            Thread = Thread.CurrentThread;
            SetSynchronizationContext(this);
            action();
            var end = DateTime.UtcNow + limit;
            while (true)
            {
                while (queue.TryTake(out var work))
                    work.Callback(work.State);
                var left = end - DateTime.UtcNow;
                if (Volatile.Read(ref operations) == 0 || left <= TimeSpan.Zero)
                    return;
                if (queue.TryTake(out var next, left))
                    next.Callback(next.State);
            }
        }
    }

    public class PhoneServices : IPlatformServices
    {
        class PhoneTicker : Ticker
        {
            /// <summary>
            /// Both are empty, so this ticker never sends frame signals and Ticker-driven
            /// animations don't step, unlike Android, whose ticker signals each frame while it is
            /// enabled.
            /// </summary>
            protected override void EnableTimer() { }
            protected override void DisableTimer() { }
        }

        public bool IsInvokeRequired => Thread.CurrentThread != Phone.Screen.Main.Thread;
        public string RuntimePlatform => Device.Android;
        /// <summary>
        /// Always Light, unlike Android, which reports the device's current light or dark mode.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => Phone.Screen.Main.Post(_ => action(), null);
        public Ticker CreateTicker() => new PhoneTicker();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);
        public string GetMD5Hash(string input) =>
            string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        /// <summary>
        /// Every named size gives 14 here, whatever the size or element, unlike Android, which
        /// gives different sizes for Micro, Small, Medium and Large.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
        /// <summary>
        /// Every name gives Color.Default, unlike Android, which looks the name up among the
        /// platform's colors.
        /// </summary>
        public Color GetNamedColor(string name) => Color.Default;
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) =>
            new HttpClient().GetStreamAsync(uri, cancellationToken);
        public IIsolatedStorageFile GetUserStoreForApplication() => new PhoneStorage();
        /// <summary>
        /// Prints a [phone] open line instead of starting an Android activity for the URI.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.WriteLine("[phone] open " + uri.OriginalString);
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => BeginInvokeOnMainThread(() =>
            {
                if (!callback())
                    timer.Dispose();
            }), null, interval, interval);
        }
        public void QuitApplication() { }
        /// <summary>
        /// Gives an empty SizeRequest, zero wide and high, for any view, unlike Android, which
        /// measures the native view.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
    }

    public class PhoneResources : ISystemResourcesProvider
    {
        /// <summary>
        /// An empty dictionary, so the system styles that Android supplies, such as
        /// Device.Styles.TitleStyle, are not defined here.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    // The app's own storage: a folder under the temp directory.
    public class PhoneStorage : IIsolatedStorageFile
    {
        /// <summary>
        /// Files go to a folder under the temp directory, not to the app's private storage as on
        /// Android.
        /// </summary>
        static readonly string Root = Path.Combine(Path.GetTempPath(), "MyCylenex.storage");
        static string Full(string path) => Path.Combine(Root, path);

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Full(path)));
            return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }
    }

    // The text screen: draws the page on top, one line per visible element, and numbers what a
    // user can touch.
    public class Screen
    {
        static readonly TimeSpan Settle = TimeSpan.FromSeconds(5);
        readonly List<Action> touchable = new List<Action>();
        readonly Dictionary<int, Picker> pickers = new Dictionary<int, Picker>();
        readonly Dictionary<ItemsView, (IEnumerable Source, Dictionary<object, View> Views)> items = new Dictionary<ItemsView, (IEnumerable, Dictionary<object, View>)>();
        readonly HashSet<ScrollView> scrollViews = new HashSet<ScrollView>();
        Application app;

        public MainThread Main { get; }

        // One subscription for the process, so that an app started again prints each alert once.
        static Screen()
        {
            MessagingCenter.Subscribe<Page, AlertArguments>(typeof(Screen), Page.AlertSignalName, (page, alert) =>
            {
                Console.WriteLine("[phone] alert " + alert.Title + ": " + alert.Message + " [" + alert.Cancel + "]");
                // Prints the alert and answers it at once with false, as a Cancel would, unlike
                // Android, which shows a dialog and waits for the user.
                alert.SetResult(false);
            });
        }

        public Screen(MainThread main)
        {
            Main = main;
        }

        internal void Show(Application application) => app = application;

        public void Run(Action action) => Main.Run(action, Settle);

        // Runs one command and returns what the screen shows after it.
        public string Do(string command)
        {
            var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int Argument(int i) => words.Length > i && int.TryParse(words[i], out var n) ? n : -1;
            Run(() =>
            {
                switch (words.FirstOrDefault())
                {
                    case "tap":
                        if (Argument(1) >= 1 && Argument(1) <= touchable.Count)
                            touchable[Argument(1) - 1]();
                        break;
                    case "pick":
                        if (pickers.TryGetValue(Argument(1), out var picker) && Argument(2) >= 0 && Argument(2) < picker.Items.Count)
                            picker.SelectedIndex = Argument(2);
                        break;
                    case "menu":
                        ((FlyoutPage)app.MainPage).IsPresented = true;
                        break;
                    case "back":
                        if (app.NavigationProxy.ModalStack.Count > 0)
                            app.NavigationProxy.PopModalAsync();
                        else
                            Current(((FlyoutPage)app.MainPage).Detail).Navigation.PopAsync();
                        break;
                }
            });
            return Draw();
        }

        static Page Current(Page page) => page is NavigationPage navigation ? navigation.CurrentPage : page;

        Page Top()
        {
            var modal = app.NavigationProxy.ModalStack.LastOrDefault();
            if (modal != null)
                return Current(modal);
            if (app.MainPage is FlyoutPage flyout)
                return flyout.IsPresented ? flyout.Flyout : Current(flyout.Detail);
            return Current(app.MainPage);
        }

        public string Draw()
        {
            touchable.Clear();
            pickers.Clear();
            var text = new StringBuilder();
            var page = Top();
            text.AppendLine("== " + page.Title + " ==");
            Draw(page, 0, text);
            return text.ToString();
        }

        string Number(Action action)
        {
            touchable.Add(action);
            return "[" + touchable.Count + "] ";
        }

        static string Source(ImageSource source) =>
            source is UriImageSource uri ? uri.Uri?.OriginalString : (source as FileImageSource)?.File;

        void Draw(Element element, int depth, StringBuilder text)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            var indent = new string(' ', depth * 2);
            var taps = (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().ToList() ?? new List<TapGestureRecognizer>();
            var number = taps.Count > 0 ? Number(() => taps.ForEach(tap => tap.SendTapped((View)element))) : "";
            if (element is ScrollView scroll && scrollViews.Add(scroll))
                ((IScrollViewController)scroll).ScrollToRequested += (sender, e) => ((IScrollViewController)sender).SendScrollFinished();
            switch (element)
            {
                case Label label:
                    if (!string.IsNullOrEmpty(label.Text) || number != "")
                        text.AppendLine(indent + number + label.Text);
                    return;
                case Button button:
                    text.AppendLine(indent + Number(button.SendClicked) + "Button: " + button.Text);
                    return;
                case ImageButton imageButton:
                    text.AppendLine(indent + Number(imageButton.SendClicked) + "ImageButton: " + Source(imageButton.Source));
                    return;
                case Image image:
                    text.AppendLine(indent + number + "Image: " + Source(image.Source));
                    return;
                case WebView web:
                    text.AppendLine(indent + number + "WebView: " + (web.Source as UrlWebViewSource)?.Url);
                    return;
                case Picker picker:
                    var pick = Number(() => { });
                    pickers[touchable.Count] = picker;
                    text.AppendLine(indent + pick + "Picker: " + picker.Title + " = " + picker.SelectedItem
                        + " (items: " + string.Join(" | ", picker.Items) + ")");
                    return;
                case ListView list:
                    foreach (var item in list.ItemsSource ?? new object[0])
                    {
                        var cell = (Cell)list.ItemTemplate.CreateContent();
                        cell.BindingContext = item;
                        var row = Number(() => list.SelectedItem = item);
                        if (cell is TextCell textCell)
                            text.AppendLine(indent + row + textCell.Text);
                        else
                        {
                            text.AppendLine(indent + row);
                            Draw(((ViewCell)cell).View, depth + 1, text);
                        }
                    }
                    return;
                case ItemsView itemsView:
                    if (number != "")
                        text.AppendLine(indent + number + element.GetType().Name);
                    foreach (var view in ItemViews(itemsView))
                        Draw(view, depth + 1, text);
                    return;
            }
            if (number != "")
                text.AppendLine(indent + number + element.GetType().Name);
            foreach (var child in ((IElementController)element).LogicalChildren)
                Draw(child, depth + 1, text);
        }

        // The views of a CarouselView's items, made through its ItemTemplate and kept while its
        // ItemsSource stays the same, so that a card keeps its state.
        IEnumerable<View> ItemViews(ItemsView itemsView)
        {
            if (itemsView.ItemsSource == null)
                return new View[0];
            if (!items.TryGetValue(itemsView, out var known) || known.Source != itemsView.ItemsSource)
                items[itemsView] = known = (itemsView.ItemsSource, new Dictionary<object, View>());
            return itemsView.ItemsSource.Cast<object>().Select(item =>
            {
                if (!known.Views.TryGetValue(item, out var view))
                {
                    view = (View)itemsView.ItemTemplate.CreateContent();
                    view.BindingContext = item;
                    known.Views[item] = view;
                }
                return view;
            }).ToList();
        }
    }
}
