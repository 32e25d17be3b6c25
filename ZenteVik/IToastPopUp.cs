/*
 * Declares the toast calls the shared code makes, from plain messages to ones with custom colours,
 * each taking a length that defaults to short.
 */
namespace ZenteVik
{
    //this interface is responsible for the toast pop-up
    public interface IToastPopUp
    {
        void ShowCustomToast(string message, string bgColor, string txtColor, ToastPopUpLenght toastLength = ToastPopUpLenght.Short);
        void ShowToastMessage(string message, ToastPopUpLenght toastLength = ToastPopUpLenght.Short);
        void ShowToastError(string message, ToastPopUpLenght toastLength = ToastPopUpLenght.Short);
        void ShowToastWarning(string message, ToastPopUpLenght toastLength = ToastPopUpLenght.Short);
        void ShowToastSuccess(string message, ToastPopUpLenght toastLength = ToastPopUpLenght.Short);
    }
    /// <summary>
    /// Display duration passed to every toast method; Short is the default everywhere.
    /// </summary>
    public enum ToastPopUpLenght
    {
        Short, Long
    }
}
