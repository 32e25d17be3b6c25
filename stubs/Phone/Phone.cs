// Stand-in for the phone that hosts the app: it does the platform's part for Xamarin.Forms (main
// thread, timers, system resources), shows toasts, the web view's page loads, alerts, the loading
// dialog and permission requests as text, and takes the user's typed commands. It is no renderer:
// a page load succeeds when the phone is online, as the user asks it to.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Plugin.Permissions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using ZenteVik;

public class Phone : IPlatformServices, ISystemResourcesProvider, IToastPopUp
{
    public const string Commands = "online, offline, back, back back, pull, tap, load URL, fail URL, grant, deny, cancel, resume, an alert's button (Tak, Nie, OK), quit";

    readonly object ui = new object();
    readonly TextWriter output;
    readonly List<string> history = new List<string>();
    readonly List<AlertArguments> alerts = new List<AlertArguments>();
    // Timers and main-thread actions that have yet to run.
    int pendingWork;
    bool busy = true;
    bool rendered;

    public App App { get; }
    public MainPage Page { get; }

    public Phone(TextWriter output, bool online = true)
    {
        this.output = TextWriter.Synchronized(output);
        Device.PlatformServices = this;
        DependencyService.RegisterSingleton<ISystemResourcesProvider>(this);
        DependencyService.RegisterSingleton<IToastPopUp>(this);
        Connectivity.NetworkAccess = online ? NetworkAccess.Internet : NetworkAccess.None;
        CrossPermissions.Current = new PermissionsImplementation();
        CrossPermissions.Current.Requested += (sender, e) => ShowWhenIdle();
        UserDialogs.Instance = new UserDialogsImplementation();
        MessagingCenter.Subscribe<Page, AlertArguments>(this, Xamarin.Forms.Page.AlertSignalName, (page, alert) =>
        {
            if (page != Page) return;
            lock (alerts) alerts.Add(alert);
            ShowWhenIdle();
        });
        lock (ui)
        {
            App = new App();
            Page = (MainPage)App.MainPage;
            Page.IsPlatformEnabled = true;
            IWebViewController web = Page.WebView;
            web.ReloadRequested += (sender, e) => Load(history.LastOrDefault() ?? ((UrlWebViewSource)Page.WebView.Source).Url, true, WebNavigationEvent.Refresh);
            web.GoBackRequested += (sender, e) =>
            {
                history.RemoveAt(history.Count - 1);
                Load(history.Last(), true, WebNavigationEvent.Back);
            };
            // The web view's renderer is made, and loads the page, when the view first comes on screen.
            Page.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(ContentPage.Content) && Page.Content == Page.PullToRefreshLayout && !rendered)
                {
                    rendered = true;
                    Load(((UrlWebViewSource)Page.WebView.Source).Url, true, WebNavigationEvent.NewPage);
                }
            };
            App.SendStart();
            Page.SendAppearing();
        }
        Settle();
    }

    /// <summary>Does what the user types, waits until the app is done with it, then shows the screen.</summary>
    public void Do(string command)
    {
        busy = true;
        var words = command.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        var verb = words.FirstOrDefault()?.ToLowerInvariant();
        lock (ui)
        {
            switch (verb)
            {
                case "online": Connectivity.NetworkAccess = NetworkAccess.Internet; break;
                case "offline": Connectivity.NetworkAccess = NetworkAccess.None; break;
                case "back":
                    foreach (var press in command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) Page.SendBackButtonPressed();
                    break;
                case "pull" when Page.Content == Page.PullToRefreshLayout: Page.PullToRefreshLayout.Pull(); break;
                case "tap" when Page.Content == Page.StackLayoutNoInternet: ((IButtonController)Page.NoInternetRefresh).SendClicked(); break;
                case "load" when words.Length > 1: Load(words[1], true, WebNavigationEvent.NewPage); break;
                case "fail" when words.Length > 1: Load(words[1], false, WebNavigationEvent.NewPage); break;
                case "grant" when CrossPermissions.Current.Pending != null: CrossPermissions.Current.Answer(true); break;
                case "deny" when CrossPermissions.Current.Pending != null: CrossPermissions.Current.Answer(false); break;
                case "cancel" when CrossPermissions.Current.Pending != null: CrossPermissions.Current.Cancel(); break;
                case "resume":
                    Page.SendDisappearing();
                    Page.SendAppearing();
                    break;
                default:
                    if (!Answer(command.Trim())) output.WriteLine("Not on this screen. Commands: " + Commands);
                    break;
            }
        }
        Settle();
    }

    bool Answer(string button)
    {
        lock (alerts)
        {
            var alert = alerts.FirstOrDefault();
            var accept = string.Equals(alert?.Accept, button, StringComparison.OrdinalIgnoreCase);
            if (alert == null || !accept && !string.Equals(alert.Cancel, button, StringComparison.OrdinalIgnoreCase)) return false;
            alerts.Remove(alert);
            alert.SetResult(accept);
            return true;
        }
    }

    /// <summary>What the web view's renderer does on a load: navigating, then navigated with its result.</summary>
    void Load(string url, bool succeeds, WebNavigationEvent navigation)
    {
        IWebViewController web = Page.WebView;
        var source = new UrlWebViewSource { Url = url };
        web.SendNavigating(new WebNavigatingEventArgs(navigation, source, url));
        output.WriteLine($"web view: loading {url}" + (UserDialogs.Instance.Loading != null ? $" (loading dialog: {UserDialogs.Instance.Loading})" : ""));
        var result = succeeds && Connectivity.NetworkAccess == NetworkAccess.Internet ? WebNavigationResult.Success : WebNavigationResult.Failure;
        if (result == WebNavigationResult.Success && navigation == WebNavigationEvent.NewPage) history.Add(url);
        web.CanGoBack = history.Count > 1;
        output.WriteLine($"web view: {url} {(result == WebNavigationResult.Success ? "loaded" : "failed to load")}");
        web.SendNavigated(new WebNavigatedEventArgs(navigation, source, url, result));
    }

    void Settle()
    {
        while (Volatile.Read(ref pendingWork) > 0) Thread.Sleep(10);
        Thread.Sleep(200);
        busy = false;
        Show();
    }

    void ShowWhenIdle()
    {
        if (!busy) Show();
    }

    public void Show()
    {
        var screen = new List<string>();
        lock (ui)
        {
            if (Page.Content == Page.PullToRefreshLayout)
            {
                screen.Add("web view: " + (history.LastOrDefault() ?? "(empty)") + (Page.PullToRefreshLayout.IsRefreshing ? " (refreshing)" : ""));
            }
            else if (Page.Content is Layout<View> layout)
            {
                screen.Add(string.Join(" ", layout.Children.Select(view => view is Button button ? $"[{button.Text}]" : (view as Label)?.Text)));
            }
        }
        if (UserDialogs.Instance.Loading != null) screen.Add("loading dialog: " + UserDialogs.Instance.Loading);
        lock (alerts)
        {
            screen.AddRange(alerts.Select(alert => $"alert: {alert.Title}: {alert.Message} " + string.Join(" ", new[] { alert.Accept, alert.Cancel }.Where(button => button != null).Select(button => $"[{button}]"))));
        }
        var pending = CrossPermissions.Current.Pending;
        if (pending != null) screen.Add($"permission request: {string.Join(", ", pending)} (grant, deny or cancel)");
        output.WriteLine("--- screen ---" + Environment.NewLine + string.Join(Environment.NewLine, screen));
    }

    void Toast(string kind, string message, ToastPopUpLenght length)
    {
        output.WriteLine($"toast ({kind}, {length}): {message}");
    }

    public void ShowCustomToast(string message, string bgColor, string txtColor, ToastPopUpLenght toastLength = ToastPopUpLenght.Short) => Toast($"custom {bgColor} on {txtColor}", message, toastLength);
    public void ShowToastMessage(string message, ToastPopUpLenght toastLength = ToastPopUpLenght.Short) => Toast("message", message, toastLength);
    public void ShowToastError(string message, ToastPopUpLenght toastLength = ToastPopUpLenght.Short) => Toast("error", message, toastLength);
    public void ShowToastWarning(string message, ToastPopUpLenght toastLength = ToastPopUpLenght.Short) => Toast("warning", message, toastLength);
    public void ShowToastSuccess(string message, ToastPopUpLenght toastLength = ToastPopUpLenght.Short) => Toast("success", message, toastLength);

    /// <summary>
    /// Gives an empty dictionary, while the Xamarin.Forms platforms supply system styles here.
    /// </summary>
    public IResourceDictionary GetSystemResources() => new ResourceDictionary();

    // The main thread is whoever holds the ui lock.
    public bool IsInvokeRequired => !Monitor.IsEntered(ui);

    /// <summary>
    /// Runs the action on a pool thread under the ui lock instead of posting it to a platform UI
    /// thread, so it can run before the caller continues.
    /// </summary>
    public void BeginInvokeOnMainThread(Action action) => Pend(() =>
    {
        lock (ui) action();
        return Task.CompletedTask;
    });

    /// <summary>
    /// Each tick runs the callback on a pool thread under the ui lock rather than on a UI thread,
    /// and the loop keeps Settle waiting until the callback returns false.
    /// </summary>
    public void StartTimer(TimeSpan interval, Func<bool> callback) => Pend(async () =>
    {
        bool again;
        do
        {
            await Task.Delay(interval);
            lock (ui) again = callback();
        } while (again);
    });

    /// <summary>Runs work off the caller's thread, and Settle waits for it to end.</summary>
    void Pend(Func<Task> work)
    {
        Interlocked.Increment(ref pendingWork);
        Task.Run(async () =>
        {
            try
            {
                await work();
            }
            finally
            {
                Interlocked.Decrement(ref pendingWork);
            }
        });
    }

    public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

    /// <summary>
    /// Always Android, whatever the host runs on, where a platform reports its own.
    /// </summary>
    public string RuntimePlatform => Device.Android;

    /// <summary>
    /// Fixed at Light, where a device reports the theme its user chose.
    /// </summary>
    public OSAppTheme RequestedTheme => OSAppTheme.Light;

    public void QuitApplication() => Environment.Exit(0);

    /// <summary>
    /// Every named size is 14 here, while a platform gives a size per NamedSize and element type.
    /// </summary>
    public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;

    /// <summary>
    /// These throw, where a platform implements them, so app code that needs a ticker (animations),
    /// a hash, a named color, a stream, isolated storage or opening a URI fails under this phone.
    /// </summary>
    public Ticker CreateTicker() => throw new NotSupportedException();
    public string GetHash(string input) => throw new NotSupportedException();
    public string GetMD5Hash(string input) => throw new NotSupportedException();
    public Color GetNamedColor(string name) => throw new NotSupportedException();
    public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
    public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
    public void OpenUriAction(Uri uri) => throw new NotSupportedException();
    public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
}
