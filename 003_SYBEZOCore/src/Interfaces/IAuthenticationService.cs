using System.Threading.Tasks;

namespace SYBEZO.Core.Interfaces
{
    public interface IAuthenticationService
    {
        bool IsUserAuthenticated();
        Task<bool> RefreshToken(bool forced = false);
        /// <summary>
        /// True while the server still accepts the stored token.
        /// </summary>
        Task<bool> ValidateCredentials();
        Task<bool> Login(string email, string password);
        Task<bool> Logout();
    }
}
