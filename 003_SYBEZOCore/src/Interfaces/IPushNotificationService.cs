using System;
using System.Threading.Tasks;

namespace SYBEZO.Core.Interfaces
{
    /// <summary>
    /// Both calls report their outcome only through the callback.
    /// </summary>
    public interface IPushNotificationService
    {
        Task Register(string deviceToken, string platform, Action<bool, string> callback, bool isRetry = false);
        Task UnRegister(string deviceToken, string pushRegistrationId, Action<bool> callback, bool isRetry = false);
    }
}
