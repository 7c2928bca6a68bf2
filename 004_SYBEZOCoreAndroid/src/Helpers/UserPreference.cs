/*
 * Persists notification switches, subscription flags, session strings and branding values in one
 * private Android shared-preferences file, exposed to composition through a single shared
 * instance. Every getter checks whether its key exists and otherwise returns a fixed default: true
 * for the notification flags, false for the subscription flags, zero for the category and an empty
 * string for text. Every setter opens its own editor and commits just its one key, so a value
 * written is readable at once by any later getter. The class keeps no fields; each access looks
 * the file up again by name through the application context.
 */
using Android.App;
using Android.Content;
using SYBEZO.Core.Interfaces;
using System;
using Android.OS;
using System.Text;
using System.Composition;

namespace SYBEZO.Core.Android.Helpers
{
    /// <summary>
    /// Shared makes the composition container hand the same instance to every import of the
    /// interface.
    /// </summary>
    [Export(typeof(IUserPreferenceEx))]
    [Shared]
    public class UserPreference : IUserPreferenceEx
    {
        /// <summary>
        /// Resolved through the application context on every access, so callers never pass a
        /// Context; Android hands back the same preferences object for the same file name.
        /// </summary>
        private ISharedPreferences preference
        {
            get
            {
                // Private mode limits the file to this app; every key below lives in this one
                // file.
                return Application.Context.GetSharedPreferences("RunningAssistant.preferences", FileCreationMode.Private);
            }
        }
        public bool PushNotificationEnabled
        {
            get
            {
                // A key never written reads as true, so push notifications are on until explicitly
                // turned off; the default passed to GetBoolean gives the same result.
                if (preference.Contains("PushNotificationsEnabled"))
                {
                    return preference.GetBoolean("PushNotificationsEnabled", true);
                }
                else
                {
                    return true;
                }
            }

            set
            {
                var editor = preference.Edit();

                // The stored key is spelled with a plural, unlike the property and the email and
                // SMS keys; values already saved are found only under this exact string.
                editor.PutBoolean("PushNotificationsEnabled", value);
                // Commit writes to storage before returning, blocking the calling thread, and each
                // setter's separate editor makes every property its own write.
                editor.Commit();
            }
        }
        public bool EmailNotificationEnabled
        {
            get
            {
                // Email follows the same rule: an absent key reads as enabled.
                if (preference.Contains("EmailNotificationEnabled"))
                {
                    return preference.GetBoolean("EmailNotificationEnabled", true);
                }
                else
                {
                    return true;
                }
            }

            set
            {
                var editor = preference.Edit();
                editor.PutBoolean("EmailNotificationEnabled", value);
                editor.Commit();
            }
        }

        public bool SmsNotificationEnabled
        {
            get
            {
                // SMS also reads as enabled while its key is absent.
                if (preference.Contains("SmsNotificationEnabled"))
                {
                    return preference.GetBoolean("SmsNotificationEnabled", true);
                }
                else
                {
                    return true;
                }
            }

            set
            {
                var editor = preference.Edit();
                editor.PutBoolean("SmsNotificationEnabled", value);
                editor.Commit();
            }
        }

        public bool SmsNotificationHasValue
        {
            get
            {
                // This flag also defaults to true, so a fresh install reports true before anything
                // has been stored.
                if (preference.Contains("SmsNotificationHasValue"))
                {
                    return preference.GetBoolean("SmsNotificationHasValue", true);
                }
                else
                {
                    return true;
                }
            }

            set
            {
                var editor = preference.Edit();
                editor.PutBoolean("SmsNotificationHasValue", value);
                editor.Commit();
            }
        }

        public string LockerAccessCode
        {
            get
            {
                if (preference.Contains("LockerAccessCode"))
                {
                    // Text values fall back to an empty string, never null, when the key is
                    // absent.
                    return preference.GetString("LockerAccessCode", string.Empty);
                }
                else
                {
                    return string.Empty;
                }
            }

            set
            {
                var editor = preference.Edit();
                // Android's editor treats a null string as removing the key, so assigning null
                // makes the getter return an empty string.
                editor.PutString("LockerAccessCode", value);
                editor.Commit();
            }
        }

        public string PushRegistrationId
        {
            get
            {
                // Stored under "AzureRegistrationID" rather than the property name; saved
                // registrations are read back only while this key string stays the same.
                if (preference.Contains("AzureRegistrationID"))
                {
                    return preference.GetString("AzureRegistrationID", string.Empty);
                }
                else
                {
                    return string.Empty;
                }
            }

            set
            {
                var editor = preference.Edit();
                editor.PutString("AzureRegistrationID", value);
                editor.Commit();
            }
        }

        public string AuthToken
        {
            get
            {
                if (preference.Contains("AuthToken"))
                {
                    return preference.GetString("AuthToken", string.Empty);
                }
                else
                {
                    // Callers test the token for empty rather than null, since an absent token
                    // comes back as an empty string.
                    return string.Empty;
                }
            }

            set
            {
                var editor = preference.Edit();
                editor.PutString("AuthToken", value);
                editor.Commit();
            }
        }

        public string UserName
        {
            get
            {
                if (preference.Contains("UserName"))
                {
                    return preference.GetString("UserName", string.Empty);
                }
                else
                {
                    return string.Empty;
                }
            }

            set
            {
                var editor = preference.Edit();
                editor.PutString("UserName", value);
                editor.Commit();
            }
        }

        public string DeviceToken
        {
            get
            {
                if (preference.Contains("DeviceToken"))
                {
                    return preference.GetString("DeviceToken", string.Empty);
                }
                else
                {
                    return string.Empty;
                }
            }

            set
            {
                var editor = preference.Edit();
                editor.PutString("DeviceToken", value);
                editor.Commit();
            }
        }

        public string ThemeColor
        {
            get
            {
                if (preference.Contains("ThemeColor"))
                {
                    return preference.GetString("ThemeColor", string.Empty);
                }
                else
                {
                    return string.Empty;
                }
            }

            set
            {
                var editor = preference.Edit();
                editor.PutString("ThemeColor", value);
                editor.Commit();
            }
        }

        public string CompanyLogoBase64
        {
            get
            {
                if (preference.Contains("CompanyLogoBase64"))
                {
                    // The whole encoded logo is kept as one string value in the same file as every
                    // other key.
                    return preference.GetString("CompanyLogoBase64", string.Empty);
                }
                else
                {
                    return string.Empty;
                }
            }

            set
            {
                var editor = preference.Edit();
                editor.PutString("CompanyLogoBase64", value);
                editor.Commit();
            }
        }

        public int OrganisationCategory
        {
            get
            {
                if (preference.Contains("OrganisationCategory"))
                {
                    // Falls back to 0 when absent, so a stored 0 cannot be told apart from a
                    // category that was never set.
                    return preference.GetInt("OrganisationCategory", 0);
                }
                else
                {
                    return 0;
                }
            }

            set
            {
                var editor = preference.Edit();
                editor.PutInt("OrganisationCategory", value);
                editor.Commit();
            }
        }

        public bool IsSubscribedForMobileApp
        {
            get
            {
                if (preference.Contains("IsSubscribedForMobileApp"))
                {
                    // Subscription flags default to false, the opposite of the notification flags:
                    // a key never written reads as not subscribed.
                    return preference.GetBoolean("IsSubscribedForMobileApp", false);
                }
                else
                {
                    return false;
                }
            }

            set
            {
                var editor = preference.Edit();
                editor.PutBoolean("IsSubscribedForMobileApp", value);
                editor.Commit();
            }
        }

        public bool IsSubscribedForLastMileWorkflow
        {
            get
            {
                if (preference.Contains("IsSubscribedForLastMileWorkflow"))
                {
                    // Same rule: absent means not subscribed.
                    return preference.GetBoolean("IsSubscribedForLastMileWorkflow", false);
                }
                else
                {
                    return false;
                }
            }

            set
            {
                var editor = preference.Edit();
                editor.PutBoolean("IsSubscribedForLastMileWorkflow", value);
                editor.Commit();
            }
        }

        public bool IsSubscribedForPersonalLockers
        {
            get
            {
                if (preference.Contains("IsSubscribedForPersonalLockers"))
                {
                    // Absent likewise reads as not subscribed.
                    return preference.GetBoolean("IsSubscribedForPersonalLockers", false);
                }
                else
                {
                    return false;
                }
            }

            set
            {
                var editor = preference.Edit();
                editor.PutBoolean("IsSubscribedForPersonalLockers", value);
                // Writes only this key; the other subscription flags keep their stored values.
                editor.Commit();
            }
        }
    }
}
