// Stand-in for Xamarin.Essentials (Connectivity, NetworkAccess, Launcher): the network state comes
// from the phone stand-in, and opened URLs go to its log.
using System.Threading.Tasks;
using Phone;

namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        Unknown,
        None,
        Local,
        ConstrainedInternet,
        Internet
    }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess => PhoneState.Network ? NetworkAccess.Internet : NetworkAccess.None;
    }

    public static class Launcher
    {
        public static Task OpenAsync(string uri)
        {
            PhoneState.WriteLog("open url: " + uri);
            return Task.CompletedTask;
        }
    }
}
