// Stand-in for the locker server's database: the records it keeps in memory, loaded from the
// seed file. JSON names are the ones the app's models read (003 Models/*.cs).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace LockerServer
{
    public class Store
    {
        /// <summary>Day the seed's dates were written for; they are moved so that it becomes today.</summary>
        public DateTime? SeedDate { get; set; }
        public List<UserRec> Users { get; set; } = new List<UserRec>();
        public List<ReservationRec> Reservations { get; set; } = new List<ReservationRec>();
        public List<PackageRec> Packages { get; set; } = new List<PackageRec>();
        /// <summary>Content texts by ContentType value ("32", "33", ...).</summary>
        public Dictionary<string, string> Contents { get; set; } = new Dictionary<string, string>();
        public List<PushRegistration> PushRegistrations { get; set; } = new List<PushRegistration>();

        public Dictionary<string, Session> Sessions { get; set; } = new Dictionary<string, Session>();
        /// <summary>Verification codes sent by registrations/validateemail, by email.</summary>
        public Dictionary<string, string> SignUpCodes { get; set; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>Verification codes sent by accounts/validateemail, by email.</summary>
        public Dictionary<string, string> ResetCodes { get; set; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public static Store Load(string path)
        {
            var store = JsonConvert.DeserializeObject<Store>(File.ReadAllText(path));
            store.ShiftDates();
            return store;
        }

        private void ShiftDates()
        {
            if (SeedDate == null) return;
            var shift = DateTime.UtcNow.Date - SeedDate.Value.Date;
            DateTime? Move(DateTime? t) => t?.Add(shift);
            foreach (var r in Reservations)
            {
                r.StartDate = r.StartDate.Add(shift);
                r.ExpiryDate = Move(r.ExpiryDate);
                r.LastAccessed = Move(r.LastAccessed);
            }
            foreach (var p in Packages)
            {
                p.DropOffTimeUtc = Move(p.DropOffTimeUtc);
                p.ExpiryTimeUtc = Move(p.ExpiryTimeUtc);
                p.CollectionTimeUtc = Move(p.CollectionTimeUtc);
                p.RecoveryTimeUtc = Move(p.RecoveryTimeUtc);
                foreach (var t in p.Transactions) t.TransactionDate = t.TransactionDate.Add(shift);
            }
            SeedDate = DateTime.UtcNow.Date;
        }
    }

    public class Session
    {
        public string Token { get; set; }
        public Guid UserId { get; set; }
        public DateTime IssuedUtc { get; set; }
        public bool Revoked { get; set; }
    }

    public class UserRec
    {
        public Guid Id { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string Name { get; set; }
        public bool PushNotifications { get; set; }
        public bool EmailNotifications { get; set; }
        public bool? SmsNotifications { get; set; }
        public string LockerAccessCode { get; set; }
        public List<ProfileRec> ResidentProfiles { get; set; } = new List<ProfileRec>();
    }

    public class ProfileRec
    {
        public Guid ResidentId { get; set; }
        public string PropertyName { get; set; }
        public string BuildingName { get; set; }
        public string UnitNo { get; set; }
        public bool OutOfTown { get; set; }
    }

    public class ReservationRec
    {
        public Guid UserId { get; set; }
        public string KioskId { get; set; }
        public string KioskName { get; set; }
        public string LockerNumber { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public DateTime? LastAccessed { get; set; }
        public string Owner { get; set; }
        public string LockerLeaseType { get; set; }
        /// <summary>The kiosk's beacon id, "major-minor".</summary>
        public string BroadcastId { get; set; }
    }

    public class PackageRec
    {
        public Guid Id { get; set; }
        public Guid UserId { get; set; }
        public string PackageNumber { get; set; }
        public string AdviceTag { get; set; }
        public string CourierName { get; set; }
        public string TimeZoneId { get; set; }
        public string LockerBankName { get; set; }
        public string MailRoomName { get; set; }
        public bool IsLockerBankOnline { get; set; }
        public string ConsignmentNumber { get; set; }
        public string TrackingNumber { get; set; }
        public string LockerNumber { get; set; }
        public string KioskId { get; set; }
        public string ExternalCarrier { get; set; }
        public string Status { get; set; }
        /// <summary>Active 1, Collected 2, Expired 3, Flagged 4, Outbound 5, Recovered 6.</summary>
        public int PackageTransactionStatusTypeGroupId { get; set; }
        public bool IsInLockerBank { get; set; }
        public bool IsInMailroom { get; set; }
        public DateTime? DropOffTimeUtc { get; set; }
        public DateTime? ExpiryTimeUtc { get; set; }
        public DateTime? CollectionTimeUtc { get; set; }
        public DateTime? RecoveryTimeUtc { get; set; }
        public string DropoffUserName { get; set; }
        public bool CanOpenLockerRemotely { get; set; }
        public string KioskBroadcastId { get; set; }
        public string BeaconDeviceMajor { get; set; }
        public string BeaconDeviceMinor { get; set; }
        public string CollectionPin { get; set; }
        public string QrCodeString { get; set; }
        public List<TransactionRec> Transactions { get; set; } = new List<TransactionRec>();

        /// <summary>Archived = collected, flagged or recovered; everything else is in the active list.</summary>
        [JsonIgnore]
        public bool IsArchived => PackageTransactionStatusTypeGroupId == 2 || PackageTransactionStatusTypeGroupId == 4 || PackageTransactionStatusTypeGroupId == 6;
    }

    public class TransactionRec
    {
        public Guid Id { get; set; }
        public DateTime TransactionDate { get; set; }
        public string Status { get; set; }
        public string LockerBankName { get; set; }
        public string MailRoomName { get; set; }
        public string Description { get; set; }
        public string Note { get; set; }
        public string UserName { get; set; }
        public string TimeZoneId { get; set; }
    }

    public class PushRegistration
    {
        public string RegistrationId { get; set; }
        public Guid UserId { get; set; }
        public string Platform { get; set; }
        public string DeviceToken { get; set; }
        public DateTime RegisteredUtc { get; set; }
    }
}
