/*
 * Names each DayLocker server call by the shared ApiUrl member that holds its address. The calls
 * cover sign-in and tokens, registration, password recovery, profile and notification settings,
 * packages and the locker door.
 */
using SYBEZO.Core;

namespace SYBEZO.SELTETIA.DayLocker
{
    /// <summary>
    /// Keys of the URL table in AppSetup. Each value is the ApiUrl ordinal that the services pass
    /// to GetUrl, so a service's key finds its address.
    /// </summary>
    public enum ApiMethodEnum
    {
        GetProfile = ApiUrl.Auth_GetProfile,
        Login = ApiUrl.Auth_Login,
        LogOut = ApiUrl.Auth_Logout,
        GetDeliveryLockerUsages = ApiUrl.Locker_Reservations,
        OpenDeliveryLockerDoor = ApiUrl.Locker_Open,
        /// <summary>
        /// Pre-sign-in and token refresh go through Accounts_ members, not Auth_ ones.
        /// </summary>
        Prelogin = ApiUrl.Accounts_PreSignin,
        Refreshtoken = ApiUrl.Accounts_RefreshToken,
        ValidateEmail = ApiUrl.Registrations_ValidateEmail,
        SignUpKey = ApiUrl.Registrations_VerifyKey,
        SignUp = ApiUrl.Registrations_Register,
        SetPassword = ApiUrl.Auth_SetPassword,
        Packages = ApiUrl.Packages,
        /// <summary>
        /// Push registration and deregistration map to the two Notification_ members.
        /// </summary>
        RegisterPush = ApiUrl.Notification_Register,
        DeregisterPush = ApiUrl.Notification_Deregister,
        ArchivedPackages = ApiUrl.ParcelAllArchived,
        ActivePackages = ApiUrl.Packages_Active,
        /// <summary>
        /// Names and ApiUrl members cross here: ResetPassword uses Accounts_ChangePassword, while
        /// ForgotPassword uses Accounts_ResetPassword.
        /// </summary>
        ResetPassword = ApiUrl.Accounts_ChangePassword,
        ForgotPassword = ApiUrl.Accounts_ResetPassword,
        ForgotEmailValidation = ApiUrl.Accounts_ValidateEmail,
        ForgotPasswordKey = ApiUrl.Accounts_VerifyKey,
        GetAppSettings = ApiUrl.MobileAppsettings_Type,
        UpdateTermsVersion = ApiUrl.Parcel_History,
        /// <summary>
        /// Each notification channel has its own key and its own Auth_ update member, so the three
        /// settings change separately.
        /// </summary>
        PushNotificationSetting = ApiUrl.Auth_UpdatePushNotificationState,
        EmailNotificationSetting = ApiUrl.Auth_UpdateEmailNotificationState,
        SMSNotificationSetting = ApiUrl.Auth_UpdateSmsNotificationState,
        UpdateResidence = ApiUrl.Auth_UpdateProfile
    }
}
