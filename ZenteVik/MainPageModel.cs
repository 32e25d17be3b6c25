/*
 * Keeps the connection state and the WebView navigation handlers for MainPage, and asks the page
 * to act through two plain delegates: RefreshHandler reloads the browser and ChangeView swaps
 * between the online and offline views. SetActions, run from the constructor, fills the navigation
 * delegates and the refresh command before the page subscribes to them.
 */
using System;
using SyreRio.Extensions.BaseClass;
using SyreRio.Extensions.Interface;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Essentials;
using Acr.UserDialogs;

namespace ZenteVik
{
    public class MainPageModel : BaseViewModel, IViewModel
    {
        public bool IsInternetConnection { get; set; }
        public string LastUrl { get; set; }

        private EventHandler<WebNavigatingEventArgs> navigating;
        /// <summary>
        /// The handler is kept as a delegate property; += on it reads the getter, combines, and
        /// writes back through SetProperty, which is how SetActions fills it.
        /// </summary>
        public EventHandler<WebNavigatingEventArgs> Navigating
        {
            get
            {
                return navigating;
            }
            set
            {
                SetProperty(ref navigating, value);
            }
        }
        private EventHandler<WebNavigatedEventArgs> navigated;
        public EventHandler<WebNavigatedEventArgs> Navigated
        {
            get
            {
                return navigated;
            }
            set
            {
                SetProperty(ref navigated, value);
            }
        }

        private ICommand refreshCommand;
        public ICommand RefreshCommand
        {
            get
            {
                return refreshCommand;
            }
            set
            {
                SetProperty(ref refreshCommand, value);
            }
        }
        
        public EventHandler RefreshHandler;
        public EventHandler ChangeView;

        /// <summary>
        /// Allows one automatic reload per run of failures: a failed load reloads and sets this, a
        /// second failure leaves the page as it is, and any successful load clears it.
        /// </summary>
        private bool reloadedAfterFailure;

        private bool refreshIsBusy;
        public bool RefreshIsBusy
        {
            get
            {
                return refreshIsBusy;
            }
            set
            {
                SetProperty(ref refreshIsBusy, value);
            }
        }
        
        public MainPageModel()
        {
            SetActions();
        }

        public void SetActions()
        {
            // Every navigation rechecks the network, shows a loading overlay and records the
            // target URL; the Navigated handler hides that overlay whatever the result.
            Navigating += (object sender, WebNavigatingEventArgs e) =>
            {
                CheckInternet();
                UserDialogs.Instance.ShowLoading("Wczytywanie", MaskType.Gradient);
                LastUrl = e.Url;
            };

            Navigated += (object sender, WebNavigatedEventArgs e) =>
            {
                if(e.Result == WebNavigationResult.Success)
                {
                    LastUrl = e.Url;
                    reloadedAfterFailure = false;
                }
                
                // On a failed load, reconnect status decides the view; if the network is actually
                // up the page is reloaded once more, and a failed reload is not reloaded again.
                if (e.Result != WebNavigationResult.Success)
                {
                    CheckInternet();
                    ChangeView?.Invoke(null, null);

                    if (IsInternetConnection == true && !reloadedAfterFailure)
                    {
                        reloadedAfterFailure = true;
                        RefreshHandler?.Invoke(null, null);
                    }
                }
                UserDialogs.Instance.HideLoading();
            };
            // Shared by the offline panel's button and pull-to-refresh: it rechecks the network,
            // reloads, then lets the page pick its view from the new flag.
            RefreshCommand = new Command(() =>
            {
                CheckInternet();
                RefreshHandler?.Invoke(null, null);
                ChangeView.Invoke(null, null);
            });
        }
        /// <summary>
        /// Only NetworkAccess.Internet counts as connected; local-only, constrained, none or
        /// unknown access all leave the flag false.
        /// </summary>
        public void CheckInternet()
        {
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                IsInternetConnection = true;
            }
            else
            {
                IsInternetConnection = false;
            }
        }
    }
}
