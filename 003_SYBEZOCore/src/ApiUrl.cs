/*
 * Declares the named keys that stand for the application's API calls, grouped by prefixes such as
 * Auth_, Accounts_, Registrations_, Parcel and Locker_.
 */
namespace SYBEZO.Core
{
    /// <summary>
    /// No member has an explicit value, so each is numbered by position, from Auth_Login = 0 to
    /// Locker_Open = 35; inserting or reordering members shifts the numbers of every later member.
    /// </summary>
    public enum ApiUrl
    {
        Auth_Login,
        Auth_Logout,
        Auth_GetProfile,
        Auth_ForgetPassword,
        Auth_ChangePassword,
        Auth_SetPassword,
        Auth_VerifyStudent,
        Auth_SignUp,
        TrackAndTraceSearch,
        SearchAddress,
        PostCode,
        Parcel,
        Parcel_RemotePickup,
        Notification_Register,
        Notification_Deregister,
        ParcelAllArchived,
        Packages_Active,
        Accounts_ChangePassword,
        Accounts_ResetPassword,
        Accounts_ValidateEmail,
        Accounts_VerifyKey,
        MobileAppsettings_Type,
        Packages,
        Parcel_History,
        Locker_Reservations,
        Auth_UpdatePushNotificationState,
        Auth_UpdateEmailNotificationState,
        Auth_UpdateSmsNotificationState,
        Auth_UpdateProfile,
        Parcel_Detail,
        Accounts_PreSignin,
        Accounts_RefreshToken,
        Registrations_ValidateEmail,
        Registrations_VerifyKey,
        Registrations_Register,
        Locker_Open

    }
}
