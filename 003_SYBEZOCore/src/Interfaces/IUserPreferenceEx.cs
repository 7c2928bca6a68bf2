/*
 * Extends IUserPreference with the SMS notification state and its HasValue flag, a locker access
 * code, an organisation category and three subscription flags.
 */
namespace SYBEZO.Core.Interfaces
{
    public interface IUserPreferenceEx : IUserPreference
    {
        bool SmsNotificationEnabled { get; set; }
        bool SmsNotificationHasValue { get; set; }

        string LockerAccessCode { get; set; }

        int OrganisationCategory { get; set; }

        bool IsSubscribedForMobileApp { get; set; }
        bool IsSubscribedForLastMileWorkflow { get; set; }
        bool IsSubscribedForPersonalLockers { get; set; }
    }
}
