/*
 * Declares the core app contract: an event aggregator, registration of the IAppBase, navigation to
 * the main page with a sign-out flag, push registration, logo bytes and a read-only login state.
 */
using Prism.Events;
using System.Threading.Tasks;

namespace SYBEZO.Core
{
    public interface IAppCore
    {
        IEventAggregator EventAggregator { get; set; }
        void RegisterAppBase(IAppBase appBase);
        Task GoToMainPage(bool isSignOut = false);
        Task UpdatePushRegistration(bool isRegister);
        byte[] CompanyLogoBytes { get; set; }
        bool IsUserLoggedIn { get; }
    }
}
