/*
 * Holds a user's organisation record as read from JSON, with ids, names, terms text and boolean
 * subscription flags. The logo arrives as base64 text under OrganisationLogo and is decoded on
 * demand by CompanyLogo.
 */
using System;
using Newtonsoft.Json;

namespace SYBEZO.Core.Models
{
    public class Residency
    {
        public Guid UserId { get; set; }

        public Guid OrganisationId { get; set; }

        public string OrganisationName { get; set; }

        public string OrganisationSystemName { get; set; }

        [JsonProperty("OrganisationLogo")]
        public string CompanyLogoBase64 { get; set; }

        /// <summary>
        /// Decodes on every read and returns a new array each time. Blank text gives an empty
        /// array, and text that is not valid base64 makes Convert.FromBase64String throw
        /// FormatException. Only the base64 string goes to and from JSON.
        /// </summary>
        [JsonIgnore]
        public byte[] CompanyLogo
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(CompanyLogoBase64))
                    return Convert.FromBase64String(CompanyLogoBase64);
                else
                    return new byte[0];
            }
        }

        public string TermsAndConditions { get; set; }

        public bool AlreadyRegistered { get; set; }

        public int OrganisationCategory { get; set; }

        public bool IsSubscribedForMobileApp { get; set; }

        public bool IsSubscribedForLastMileWorkflow { get; set; }

        public bool IsSubscribedForFirstMileWorkflow { get; set; }

        public bool IsSubscribedForDryCleaningWorkflow { get; set; }

        public bool IsSubscribedForServicesWorkflow { get; set; }

        public bool IsSubscribedForPersonalLockers { get; set; }
    }
}
