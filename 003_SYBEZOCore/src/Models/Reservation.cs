/*
 * Models a reservation for binding and JSON. KioskBroadcastId, read from the BroadcastId key, is
 * split on a dash into iBeacon major and minor strings. CanRemoteOpen and UnLockIconSource are
 * computed from those two strings on each read. Only LastAccessed and the JsonIgnore'd UI state
 * notify bindings through SetProperty; the other properties are plain.
 */
using System;
using Prism.Mvvm;
using Newtonsoft.Json;

namespace SYBEZO.Core.Models
{
    public class Reservation : BindableBase
    {
        /// <summary>
        /// Constructors
        /// </summary>
        public Reservation()
        {

        }

        /// <summary>
        /// Copies every settable property of the source. CanRemoteOpen and UnLockIconSource then
        /// follow from the copied beacon strings.
        /// </summary>
        public Reservation(Reservation original)
        {
            this.KioskId = original.KioskId;
            this.KioskName = original.KioskName;
            this.LockerNumber = original.LockerNumber;
            this.StartDate = original.StartDate;
            this.ExpiryDate = original.ExpiryDate;
            this.LastAccessed = original.LastAccessed;
            this.Owner = original.Owner;
            this.LockerLeaseType = original.LockerLeaseType;
            // Setting KioskBroadcastId derives major and minor; the source's own values follow.
            this.KioskBroadcastId = original.KioskBroadcastId;
            this.iBeaconRangeMajor = original.iBeaconRangeMajor;
            this.iBeaconRangeMinor = original.iBeaconRangeMinor;
            this.IsAirUnlockAvailable = original.IsAirUnlockAvailable;
            this.IsAirUnlockVisible = original.IsAirUnlockVisible;
            this.AirUnlockStatusMessage = original.AirUnlockStatusMessage;
            this.OpenLockerText = original.OpenLockerText;
            this.ShowOpenLockerButton = original.ShowOpenLockerButton;
            this.ShowErrorMessage = original.ShowErrorMessage;
        }

        /// <summary>
        /// Backing Fields
        /// </summary>
        [JsonIgnore] private DateTime? _lastAccessed;
        /// <summary>
        /// Has no JsonIgnore, but as a private field it is not serialized by default. JSON goes
        /// through KioskBroadcastId.
        /// </summary>
        private string _kioskBroadcastId;
        [JsonIgnore] private bool _isAirUnlockAvailable;
        [JsonIgnore] private bool _isAirUnlockVisible;
        [JsonIgnore] private string _airUnlockStatusMessage;
        [JsonIgnore] private string _openLockerText;
        [JsonIgnore] private bool _showOpenLockerButton;
        [JsonIgnore] private bool _showErrorMessage;

        /// <summary>
        /// Properties
        /// </summary>
        public string KioskId { get; set; }

        public string KioskName { get; set; }

        public string LockerNumber { get; set; }

        /// <summary>
        /// StartDate is not nullable, so a missing key leaves DateTime.MinValue, while a missing
        /// ExpiryDate stays null.
        /// </summary>
        public DateTime StartDate { get; set; }

        public DateTime? ExpiryDate { get; set; }

        public DateTime? LastAccessed
        {
            get => _lastAccessed;
            set => SetProperty(ref _lastAccessed, value);
        }

        public string Owner { get; set; }

        public string LockerLeaseType { get; set; }

        /// <summary>
        /// True only when both beacon strings are non-empty. For example, BroadcastId "12-34" makes
        /// it true and "1234" makes it false. It is neither serialized nor notified when the
        /// strings change.
        /// </summary>
        [JsonIgnore]
        public bool CanRemoteOpen
        {
            get
            {
                return (!String.IsNullOrEmpty(iBeaconRangeMajor)) && (!String.IsNullOrEmpty(iBeaconRangeMinor));
            }
        }

        /// <summary>
        /// Uses the wire name BroadcastId. The setter raises no change and overwrites both beacon
        /// strings. During deserialization, an iBeaconRangeMajor or iBeaconRangeMinor key that
        /// comes before BroadcastId is replaced by the derived value.
        /// </summary>
        [JsonProperty("BroadcastId")]
        public string KioskBroadcastId
        {
            get => _kioskBroadcastId;
            set
            {
                _kioskBroadcastId = value;
                iBeaconRangeMajor = GetBeaconRegionMajor();
                iBeaconRangeMinor = GetBeaconRegionMinor();
            }
        }

        /// <summary>
        /// With no JsonProperty, these use their own names as JSON keys and are written out on
        /// serialization.
        /// </summary>
        public string iBeaconRangeMajor { get; set; }

        public string iBeaconRangeMinor { get; set; }

        /// <summary>
        /// Methods
        /// </summary>
        private string GetBeaconRegionMajor()
        {
            // A null or empty id, or one with no dash, leaves the major empty, which also makes
            // CanRemoteOpen false.
            if (string.IsNullOrEmpty(KioskBroadcastId) || !KioskBroadcastId.Contains("-"))
                return string.Empty;

            // Empty parts are dropped, so "12--34" splits into two parts just as "12-34" does.
            var broadcastComponents = KioskBroadcastId.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);

            // Anything other than exactly two parts, such as "1-2-3", or a whitespace first part,
            // yields an empty string.
            if (broadcastComponents.Length == 2 && !string.IsNullOrWhiteSpace(broadcastComponents[0]))
                return broadcastComponents[0];
            else
                return string.Empty;
        }

        /// <summary>
        /// Follows the same rule as the major lookup but returns the second part, so "12-34" gives
        /// "34".
        /// </summary>
        private string GetBeaconRegionMinor()
        {
            if (string.IsNullOrEmpty(KioskBroadcastId) || !KioskBroadcastId.Contains("-"))
                return string.Empty;

            var broadcastComponents = KioskBroadcastId.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);

            if (broadcastComponents.Length == 2 && !string.IsNullOrWhiteSpace(broadcastComponents[1]))
                return broadcastComponents[1];
            else
                return string.Empty;
        }

        [JsonIgnore]
        public bool IsAirUnlockAvailable { get => _isAirUnlockAvailable; set => SetProperty(ref _isAirUnlockAvailable, value); }

        /// <summary>
        /// Unlike Package, this setter raises no extra ShowOpenLockerButton notification.
        /// </summary>
        [JsonIgnore]
        public bool IsAirUnlockVisible { get => _isAirUnlockVisible; set => SetProperty(ref _isAirUnlockVisible, value); }

        [JsonIgnore]
        public string AirUnlockStatusMessage { get => _airUnlockStatusMessage; set => SetProperty(ref _airUnlockStatusMessage, value); }

        [JsonIgnore]
        public string OpenLockerText { get => _openLockerText; set => SetProperty(ref _openLockerText, value); }

        [JsonIgnore]
        public bool ShowOpenLockerButton { get => _showOpenLockerButton; set => SetProperty(ref _showOpenLockerButton, value); }

        [JsonIgnore]
        public bool ShowErrorMessage { get => _showErrorMessage; set => SetProperty(ref _showErrorMessage, value); }

        /// <summary>
        /// Recomputed from CanRemoteOpen on each read; it is "icon_unlock.png" or an empty string.
        /// </summary>
        public string UnLockIconSource
        {
            get
            {
                if (CanRemoteOpen)
                    return "icon_unlock.png";
                else
                    return string.Empty;
            }
        }
    }
}
