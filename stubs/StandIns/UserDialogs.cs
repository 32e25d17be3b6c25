// Stand-in for Acr.UserDialogs, which is not served here: keeps the loading dialog's state so that
// the phone can show it.
namespace Acr.UserDialogs
{
    public enum MaskType
    {
        Gradient
    }

    public static class UserDialogs
    {
        /// <summary>The dialogs of the phone that runs the app; the phone puts a fresh one in place at start.</summary>
        public static UserDialogsImplementation Instance { get; set; } = new UserDialogsImplementation();
    }

    public class UserDialogsImplementation
    {
        /// <summary>The title of the loading dialog on screen, or null when none is shown.</summary>
        public string Loading { get; private set; }

        public void ShowLoading(string title = null, MaskType? maskType = null)
        {
            Loading = title ?? string.Empty;
        }

        public void HideLoading()
        {
            Loading = null;
        }
    }
}
