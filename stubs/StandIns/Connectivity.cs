// Stand-in for Xamarin.Essentials' Connectivity, which throws off a phone: the stand-in phone's
// network state, switched by the phone's user.
namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        Unknown, None, Local, ConstrainedInternet, Internet
    }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess { get; set; } = NetworkAccess.Internet;
    }
}
