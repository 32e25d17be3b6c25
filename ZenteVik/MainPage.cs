/*
 * Hosts the site in a WebView inside a pull-to-refresh layout and swaps in a plain offline panel
 * when the view model reports no connection. The constructor builds the controls, wires them to
 * MainPageModel's delegates, command and events, then lays them out. ChangeView and RefreshHandler
 * are the callbacks through which the view model drives this page. Appearing rechecks
 * connectivity, picks the view, then asks for device permissions. The hardware back button is
 * grouped by a short timer, so a quick double press asks to close the app while a single press
 * goes back in the web history.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Refractored.XamForms.PullToRefresh;
using SyreRio.Extensions.BaseClass;
using Xamarin.Forms;

namespace ZenteVik
{
    public class MainPage : BaseViewContentPage<MainPageModel, StackLayout>
    {
        #region UserInterface

        //Elements
        public PullToRefreshLayout PullToRefreshLayout;
        public WebView WebView;
        public StackLayout StackLayoutNoInternet;
        public Label NoInternetInfo;
        public Button NoInternetRefresh;
        #endregion

        #region Constructor

        /// <summary>
        /// Back presses counted in the current 500 millisecond window (timeClick);
        /// HandleFuncBackButton sets it back to zero each time it runs.
        /// </summary>
        private int buttonCount;
        private TimeSpan timeClick = new TimeSpan(0, 0, 0, 0, 500);
        public MainPage()
        {
            // Order matters: InitializeItem and SetViewItem use the controls that CreateItem
            // allocates, so running either of them first would hit null fields.
            CreateItem();
            InitializeItem();
            SetViewItem();
        }
        #endregion

        #region SetItems

        //Set Items
        private void CreateItem()
        {
            PullToRefreshLayout = new PullToRefreshLayout();
            WebView = new WebView();
            StackLayoutNoInternet = new StackLayout();
            NoInternetInfo = new Label();
            NoInternetRefresh = new Button();
        }
        private void InitializeItem()
        {
            WebView.Source = "https://zentevik.pl/";
            // Adds the delegates the view model holds right now, which its constructor already
            // filled in SetActions; a delegate is a value, so assigning a new one to the property
            // later does not change what the WebView calls.
            WebView.Navigating += ViewModel.Navigating;
            WebView.Navigated += ViewModel.Navigated;

            // The view model raises this to reload; the spinner is cleared as soon as the reload
            // is started, not when the page finishes loading.
            ViewModel.RefreshHandler += (object sender, EventArgs e) =>
            {
                WebView.Reload();
                PullToRefreshLayout.IsRefreshing = false;
            };
            NoInternetInfo.Text = "Brak internetu";

            NoInternetRefresh.Text = "Odśwież";
            // Binding paths are plain strings resolved against the binding context; they must
            // match MainPageModel property names exactly, or the binding does nothing.
            NoInternetRefresh.SetBinding(Button.CommandProperty, "RefreshCommand");

            PullToRefreshLayout.RefreshColor = Color.FromHex("#3498db");
            PullToRefreshLayout.SetBinding(PullToRefreshLayout.RefreshCommandProperty, "RefreshCommand");
            // OneWay, so the layout reads RefreshIsBusy but its own refreshing state is never
            // written back.
            PullToRefreshLayout.SetBinding(PullToRefreshLayout.IsRefreshingProperty, "RefreshIsBusy", BindingMode.OneWay);

            // Picks the content from the stored IsInternetConnection flag, so callers run
            // CheckInternet first; the warning toast appears on every call that finds no
            // connection, even if the offline panel is already shown.
            ViewModel.ChangeView += (object sender, EventArgs e) =>
            {
                if (ViewModel.IsInternetConnection == true)
                {
                    Content = PullToRefreshLayout;
                }
                else
                {
                    Content = StackLayoutNoInternet;
                    PopUpService.Instance.ShowToastWarning("Brak połączenia z internetem. ", ToastPopUpLenght.Short);
                }
            };
        }
        #endregion

        #region SetView
        //Set View Item
        private void SetViewItem()
        {
            WebView.HorizontalOptions = LayoutOptions.FillAndExpand;
            WebView.VerticalOptions = LayoutOptions.FillAndExpand;

            StackLayoutNoInternet.HorizontalOptions = LayoutOptions.FillAndExpand;
            StackLayoutNoInternet.VerticalOptions = LayoutOptions.FillAndExpand;

            NoInternetInfo.HorizontalOptions = LayoutOptions.CenterAndExpand;
            NoInternetInfo.HorizontalTextAlignment = TextAlignment.Center;
            NoInternetInfo.VerticalOptions = LayoutOptions.Center;

            NoInternetRefresh.VerticalOptions = LayoutOptions.Start;
            NoInternetRefresh.HorizontalOptions = LayoutOptions.Center;

            // Replaces the FillAndExpand set above, so the offline panel ends up centred
            // vertically.
            StackLayoutNoInternet.VerticalOptions = LayoutOptions.CenterAndExpand;

            StackLayoutNoInternet.Children.Add(NoInternetInfo);
            StackLayoutNoInternet.Children.Add(NoInternetRefresh);


            //Set PullToRefreshView
            PullToRefreshLayout.VerticalOptions = LayoutOptions.FillAndExpand;
            PullToRefreshLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
            PullToRefreshLayout.Content = WebView;

        }
        #endregion

        #region events

        protected override void OnAppearing()
        {
            // The flag is refreshed before ChangeView reads it, so the view follows the current
            // network state rather than the last stored one.
            ViewModel.CheckInternet();
            base.OnAppearing();

            ViewModel.ChangeView?.Invoke(null, null);
            
            // Permission prompts run after the appearing call so page display is not held up, on the
            // main thread where their alerts can be shown; any failure inside is swallowed per permission.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Premissions();
            });
            }

        /// <summary>
        /// Always returns true so the platform never handles back itself; going back or closing is
        /// decided later by HandleFuncBackButton.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            // Only the first press in a window starts the timer; later presses just raise the
            // count. Example: presses at 0 ms and 300 ms leave a count of 2 when the timer fires
            // at 500 ms, which takes the double-press branch.
            if (buttonCount < 1)
            {
                Device.StartTimer(timeClick, HandleFuncBackButton);
            }
            buttonCount++;
            return true;
        }
        /// <summary>
        /// Timer callback; returning false makes Device.StartTimer run it once per window.
        /// </summary>
        bool HandleFuncBackButton()
        {
            // Two or more presses in the window ask to close the app; a single press goes back in
            // the web history if there is any, and otherwise asks to close as well.
            if (buttonCount > 1)
            {
                var answer = DisplayAlert("zentevik.pl", "Czy na pewno chcesz zamknąć aplikację?", "Tak", "Nie");
                // The continuation runs after the user answers, so reading answer.Result does not
                // wait; choosing Tak ends the whole process.
                answer.ContinueWith((task) =>
                {
                    if (answer.Result == true)
                    {
                        System.Diagnostics.Process.GetCurrentProcess().Kill();
                        return true;
                    }
                    return true;
                });
                
            }
            else if (WebView.CanGoBack == true)
            {
                WebView.GoBack();
            }
            else
            {
                var answer = DisplayAlert("zentevik.pl", "Czy na pewno chcesz zamknąć aplikację?", "Tak", "Nie");
                answer.ContinueWith((task) =>
                {
                    if(answer.Result == true)
                    {
                        System.Diagnostics.Process.GetCurrentProcess().Kill();
                    }
                });
            }
            buttonCount = 0;
            return false;
        }

        /// <summary>
        /// Handles camera, media library, location, photos and storage in that order, each in its
        /// own try block so an exception for one permission does not stop the rest. A permission is
        /// requested only when it is not already Granted, after an explanatory alert when the
        /// plugin says a rationale should be shown.
        /// </summary>
        async Task Premissions()
        {
            try
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Camera);
                if (status != PermissionStatus.Granted)
                {
                    if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Camera))
                    {
                        await DisplayAlert("Aparat", "Aplikacja do poprawnego działania wymaga dostępu do aparatu", "OK");
                    }
                    var results = await CrossPermissions.Current.RequestPermissionsAsync(new[] { Permission.Camera });
                    // Only one permission was requested, so the first dictionary entry holds its
                    // result.
                    status = results.First().Value;
                }
            }
            catch (Exception)
            {

            }

            try
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.MediaLibrary);
                if (status != PermissionStatus.Granted)
                {
                    if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.MediaLibrary))
                    {
                        await DisplayAlert("Media", "Aplikacja do poprawnego działania wymaga dostępu do mediów", "OK");
                    }
                    var results = await CrossPermissions.Current.RequestPermissionsAsync(new[] { Permission.MediaLibrary });
                    status = results.First().Value;
                }
            }
            catch (Exception)
            {

            }

            try
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Location);
                if (status != PermissionStatus.Granted)
                {
                    if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Location))
                    {
                        await DisplayAlert("Lokalizacja", "Aplikacja do poprawnego działania wymaga dostępu do lokalizacji", "OK");
                    }
                    var results = await CrossPermissions.Current.RequestPermissionsAsync(new[] { Permission.Location });
                    status = results.First().Value;
                }
            }
            catch (Exception)
            {

            }

            try
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Photos);
                if (status != PermissionStatus.Granted)
                {
                    if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Photos))
                    {
                        await DisplayAlert("Zdjęć", "Aplikacja do poprawnego działania wymaga dostępu do zdjęć", "OK");
                    }
                    var results = await CrossPermissions.Current.RequestPermissionsAsync(new[] { Permission.Photos });
                    status = results.First().Value;
                }
            }
            catch (Exception)
            {

            }

            try
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage);
                if (status != PermissionStatus.Granted)
                {
                    if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Storage))
                    {
                        await DisplayAlert("Pamięć", "Aplikacja do poprawnego działania wymaga dostępu do pamięci", "OK");
                    }
                    var results = await CrossPermissions.Current.RequestPermissionsAsync(new[] { Permission.Storage });
                    status = results.First().Value;
                }
            }
            catch (Exception)
            {

            }

            
        }

        #endregion
    }
}
