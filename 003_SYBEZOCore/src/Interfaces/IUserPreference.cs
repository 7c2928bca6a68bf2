namespace SYBEZO.Core.Interfaces
{
    public interface IUserPreference
    {
        /// <summary>
        /// The signed-in user's OAuthToken as JSON; empty when signed out.
        /// </summary>
        string AuthToken { get; set; }
        string UserName { get; set; }
        string DeviceToken { get; set; }
        bool PushNotificationEnabled { get; set; }
        bool EmailNotificationEnabled { get; set; }
        string PushRegistrationId { get; set; }
        string ThemeColor { get; set; }
        string CompanyLogoBase64 { get; set; }
    }
}
