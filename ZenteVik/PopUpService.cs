/*
 * Gives one shared entry point for toast messages: every call, default length included, is passed
 * unchanged to the IToastPopUp implementation that DependencyService resolves for the platform.
 * Callers use Instance instead of constructing the class.
 */
using System;
using Xamarin.Forms;

namespace ZenteVik
{
    //this class is responsible for presenting these methods
    public sealed class PopUpService : IToastPopUp
    {
        /// <summary>
        /// Lazy creates the single instance on the first use of Instance, and its default mode lets
        /// only one thread run the factory.
        /// </summary>
        private static readonly Lazy<PopUpService> popUpService = new Lazy<PopUpService>(() => new PopUpService());

        public static PopUpService Instance => popUpService.Value;

        public void ShowCustomToast(string message, string bgColor, string txtColor, ToastPopUpLenght toastLength = ToastPopUpLenght.Short)
        {
            // The platform implementation is looked up again on every call rather than kept here.
            DependencyService.Get<IToastPopUp>().ShowCustomToast(message, bgColor, txtColor, toastLength);
        }

        public void ShowToastError(string message, ToastPopUpLenght toastLength = ToastPopUpLenght.Short)
        {
            DependencyService.Get<IToastPopUp>().ShowToastError(message, toastLength);
        }

        public void ShowToastMessage(string message, ToastPopUpLenght toastLength = ToastPopUpLenght.Short)
        {
            DependencyService.Get<IToastPopUp>().ShowToastMessage(message, toastLength);

        }

        public void ShowToastSuccess(string message, ToastPopUpLenght toastLength = ToastPopUpLenght.Short)
        {
            DependencyService.Get<IToastPopUp>().ShowToastSuccess(message, toastLength);
        }

        public void ShowToastWarning(string message, ToastPopUpLenght toastLength = ToastPopUpLenght.Short)
        {
            DependencyService.Get<IToastPopUp>().ShowToastWarning(message, toastLength);
        }
    }
}
