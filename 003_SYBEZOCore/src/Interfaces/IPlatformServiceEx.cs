/*
 * Extends IPlatformService with push registration and removal, token revocation, badge clearing
 * and formatting a UTC DateTime as display text.
 */
using System;
using System.Threading.Tasks;

namespace SYBEZO.Core.Interfaces
{
    public interface IPlatformServiceEx : IPlatformService
    {
        Task RegisterPushNotification();
        Task UnRegisterPushNotification();
        void RevokeTokens();
        void ClearNotificationBadge();
        string ConvertUtcToFormattedString(DateTime dateTimeUtc);
    }
}
