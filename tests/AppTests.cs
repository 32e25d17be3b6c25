// ZenteVik's jobs (1-6), driven through the phone stand-in as a user drives it.
using System.Diagnostics;
using System.IO;
using System.Threading;
using Acr.UserDialogs;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Xamarin.Forms;
using Xunit;
using ZenteVik;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test builds a new Phone, which replaces static state (Device.PlatformServices, dependency
/// registrations, Connectivity, CrossPermissions, UserDialogs); tests sharing those statics is why
/// parallel runs are turned off for the assembly.
/// </summary>
public class AppTests
{
    readonly StringWriter screen = new StringWriter();

    // The app runs as in the phone's console start, without the test runner's own context.
    Phone Start(bool online = true)
    {
        SynchronizationContext.SetSynchronizationContext(null);
        return new Phone(screen, online);
    }

    /// <summary>
    /// Reading also empties the writer, so each check sees only output written since the previous
    /// call.
    /// </summary>
    string Shown()
    {
        var shown = screen.ToString();
        screen.GetStringBuilder().Clear();
        return shown;
    }

    [Fact]
    public void StartShowsTheSiteOnlineAndTheOfflineScreenWithAWarningOffline()
    {
        var phone = Start();
        Assert.Same(phone.Page.PullToRefreshLayout, phone.Page.Content);
        Assert.Contains("web view: https://zentevik.pl/ loaded", Shown());

        // The second Phone replaces the first one's statics, and the earlier Shown emptied the
        // writer, so the warning checked below can only come from this offline start.
        phone = Start(online: false);
        Assert.Same(phone.Page.StackLayoutNoInternet, phone.Page.Content);
        Assert.Contains("toast (warning, Short): Brak połączenia z internetem.", Shown());
    }

    [Fact]
    public void NavigationShowsTheLoadingDialogAndAFailureReloadsOnlineOrSwapsToTheOfflineScreen()
    {
        var phone = Start();
        phone.Do("load https://zentevik.pl/kontakt");
        // The dialog title appears in the loading line, so the dialog is open while the page
        // loads, and it is closed again once the navigated event is handled.
        Assert.Contains("loading https://zentevik.pl/kontakt (loading dialog: Wczytywanie)", Shown());
        Assert.Null(UserDialogs.Instance.Loading);

        phone.Do("fail https://zentevik.pl/blad");
        // Online, the failure asks for a reload, which Phone serves from the last URL in its
        // history, the contact page, so LastUrl and the web view stay put.
        Assert.Equal("https://zentevik.pl/kontakt", phone.Page.ViewModel.LastUrl);
        Assert.Same(phone.Page.PullToRefreshLayout, phone.Page.Content);

        phone.Do("offline");
        phone.Do("fail https://zentevik.pl/blad");
        Assert.Same(phone.Page.StackLayoutNoInternet, phone.Page.Content);

        // Online, a site that keeps failing is reloaded once, not over and over.
        phone.Do("online");
        // A separate model keeps this count free of the page's own handlers; the handler fires the
        // failure again until reloads reaches 5, so a count of 1 shows the model ignored the
        // repeated failure.
        var model = new MainPageModel();
        var reloads = 0;
        var failed = new WebNavigatedEventArgs(WebNavigationEvent.Refresh, null, "https://zentevik.pl/", WebNavigationResult.Failure);
        model.RefreshHandler += (sender, e) => { if (++reloads < 5) model.Navigated(model, failed); };
        model.Navigated(model, failed);
        Assert.Equal(1, reloads);
    }

    [Fact]
    public void PullAndTheRefreshButtonCheckTheNetworkReloadAndSwapTheView()
    {
        var phone = Start();
        phone.Do("offline");
        // Pull sets the spinner on; offline the page shows the no-internet layout and turns the
        // spinner off again.
        phone.Do("pull");
        Assert.Same(phone.Page.StackLayoutNoInternet, phone.Page.Content);
        Assert.False(phone.Page.PullToRefreshLayout.IsRefreshing);

        phone.Do("online");
        // Clears the output so the loaded line checked below comes from the tap, not from the
        // start.
        Shown();
        phone.Do("tap");
        Assert.Same(phone.Page.PullToRefreshLayout, phone.Page.Content);
        Assert.Contains("web view: https://zentevik.pl/ loaded", Shown());
    }

    [Fact]
    public void BackGoesBackInHistoryOrAsksToCloseAndNieKeepsTheApp()
    {
        const string question = "alert: zentevik.pl: Czy na pewno chcesz zamknąć aplikację? [Tak] [Nie]";
        var phone = Start();
        phone.Do("load https://zentevik.pl/kontakt");
        Shown();
        // History holds the root and the contact page, so back drops the contact page and loads
        // the root without asking.
        phone.Do("back");
        Assert.Equal("https://zentevik.pl/", phone.Page.ViewModel.LastUrl);
        Assert.DoesNotContain(question, Shown());

        // Only one page is left in history, so back now raises the close question.
        phone.Do("back");
        Assert.Contains(question, Shown());
        phone.Do("Nie");
        Assert.DoesNotContain(question, Shown());

        phone.Do("load https://zentevik.pl/kontakt");
        // Phone sends one press per word, both while holding the ui lock, so the app handles both
        // before anything settles.
        phone.Do("back back");
        Assert.Contains(question, Shown());
        phone.Do("Nie");
        Assert.Equal("https://zentevik.pl/kontakt", phone.Page.ViewModel.LastUrl);
    }

    [Fact]
    public void TakOnTheCloseQuestionEndsTheProcess()
    {
        // Runs the phone program in a process of its own, because Tak quits through
        // Environment.Exit, which would end the test runner too.
        var start = new ProcessStartInfo("dotnet", $"\"{typeof(Phone).Assembly.Location}\"") { RedirectStandardInput = true, RedirectStandardOutput = true };
        using var process = Process.Start(start);
        process.StandardInput.WriteLine("back");
        process.StandardInput.WriteLine("Tak");
        process.StandardInput.WriteLine("pull");
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        Assert.Contains("Czy na pewno chcesz zamknąć aplikację?", output);
        Assert.NotEqual(0, process.ExitCode);
    }

    [Fact]
    public void PermissionsAreAskedInTurnWithTheRationaleOnceDeniedAndAFailureSkipsOnlyItsOwn()
    {
        var phone = Start();
        // Start asks for one permission at a time, Camera first; deny stores Denied, cancel stores
        // nothing, and either way the next one is asked.
        Assert.Equal(new[] { Permission.Camera }, CrossPermissions.Current.Pending);
        phone.Do("deny");
        Assert.Equal(new[] { Permission.MediaLibrary }, CrossPermissions.Current.Pending);
        phone.Do("cancel");
        Assert.Equal(new[] { Permission.Location }, CrossPermissions.Current.Pending);
        phone.Do("grant");
        Assert.Equal(new[] { Permission.Photos }, CrossPermissions.Current.Pending);
        phone.Do("grant");
        Assert.Equal(new[] { Permission.Storage }, CrossPermissions.Current.Pending);
        phone.Do("grant");
        Assert.Null(CrossPermissions.Current.Pending);

        Shown();
        // Resume makes the page appear again; Camera is Denied, so the rationale check is true and
        // its alert comes before any request, while MediaLibrary, cancelled and so still Unknown,
        // needs no rationale.
        phone.Do("resume");
        Assert.Contains("alert: Aparat: Aplikacja do poprawnego działania wymaga dostępu do aparatu [OK]", Shown());
        Assert.Null(CrossPermissions.Current.Pending);
        phone.Do("OK");
        // OK on the rationale leads to the Camera request; once it is granted, MediaLibrary is
        // asked again.
        Assert.Equal(new[] { Permission.Camera }, CrossPermissions.Current.Pending);
        phone.Do("grant");
        Assert.Equal(new[] { Permission.MediaLibrary }, CrossPermissions.Current.Pending);
    }

    [Fact]
    public void PopUpServiceForwardsEachToastKindToThePlatform()
    {
        Start();
        Shown();
        // Only the first toast passes Long; the others take the Short default, as the expected
        // lines show.
        PopUpService.Instance.ShowToastMessage("wiadomość", ToastPopUpLenght.Long);
        PopUpService.Instance.ShowToastError("błąd");
        PopUpService.Instance.ShowToastSuccess("sukces");
        PopUpService.Instance.ShowToastWarning("uwaga");
        PopUpService.Instance.ShowCustomToast("własny", "#000000", "#ffffff");
        Assert.Equal(new[]
        {
            "toast (message, Long): wiadomość",
            "toast (error, Short): błąd",
            "toast (success, Short): sukces",
            "toast (warning, Short): uwaga",
            "toast (custom #000000 on #ffffff, Short): własny",
        }, Shown().TrimEnd().Split(System.Environment.NewLine));
    }
}
