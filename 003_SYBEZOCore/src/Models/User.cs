/*
 * Carries a user's name, notification preferences, resident profiles and locker access code for
 * JSON. The ResidentProfiles key maps to Profiles, and the other JsonProperty names match their
 * properties.
 */
using System.Collections.Generic;
using Prism.Mvvm;
using Newtonsoft.Json;

namespace SYBEZO.Core.Models
{
    public class User : BindableBase
    {
        public string Name { get; set; }

        [JsonProperty("PushNotifications")]
        public bool PushNotifications { get; set; }  //Push Notifications on mobile?

        [JsonProperty("EmailNotifications")]
        public bool EmailNotifications { get; set; }  //Email Notifications for Deliveries (POD)?

        /// <summary>
        /// Nullable, so a missing or null value stays null rather than false, unlike the two flags
        /// above.
        /// </summary>
        [JsonProperty("SmsNotifications")]
        public bool? SmsNotifications { get; set; }  //Sms Notifications on mobile?

        //PersonalLockers:
        [JsonProperty("ResidentProfiles")]
        public List<Profile> Profiles { get; set; }

        public string LockerAccessCode { get; set; } 
    }
}
