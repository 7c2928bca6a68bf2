/*
 * Plain data object for a resident profile. UnitNumber is read from and written as the JSON key
 * UnitNo.
 */
using System;
using Newtonsoft.Json;

namespace SYBEZO.Core.Models
{
    public class Profile
    {
        public Guid ResidentId { get; set; }

        public string PropertyName { get; set; }

        public string BuildingName { get; set; }

        [JsonProperty("UnitNo")]
        public string UnitNumber { get; set; }

        public bool OutOfTown { get; set; }
    }
}
