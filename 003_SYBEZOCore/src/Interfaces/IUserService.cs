/*
 * Reads and updates the user profile, the push, email and SMS notification switches and the
 * password, returning IApiResponse results. It also covers an email verification-code path that
 * looks up the account and resets the password.
 */
using System;
using System.Threading.Tasks;
using SYBEZO.Core.Models;

namespace SYBEZO.Core.Interfaces
{
    public interface IUserService
    {
        Task<IApiResponse<User>> GetProfile(bool isRetry = false);
        Task<IApiResponse<bool>> UpdateProfile(Profile profile, bool isRetry = false);
        Task<IApiResponse<bool>> UpdateProfileNotificationState(bool bPushNotificationEnabled, bool isRetry = false);
        Task<IApiResponse<bool>> UpdateEmailNotificationState(bool bEmailNotificationEnabled, bool isRetry = false);
        Task<IApiResponse<bool>> UpdateSmsNotificationState(bool bSmsNotificationEnabled, bool isRetry = false);
        Task<IApiResponse<bool>> UpdatePassword(string currentPassword, string newPassword, bool isRetry = false);
        /// <summary>
        /// These two calls return a bare bool, unlike the profile calls, so the caller gets no
        /// response detail; ResetPassword also needs the organisation and user GUIDs besides the
        /// code.
        /// </summary>
        Task<bool> SendVerificationCode(string email);
        Task<bool> ResetPassword(string email, string verificationCode, string password, Guid organisationId, Guid userId);
        Task<IApiResponse<Account>> GetAccount(string email, string verificationCode);
    }
}
