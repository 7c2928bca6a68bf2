/*
 * Models a package for data binding and JSON. Most values come from the server through Newtonsoft
 * key mappings, while JsonIgnore'd properties hold client-side state that never goes to or from
 * JSON. Setters built on Prism's SetProperty notify bindings, and some also raise dependent names
 * such as KioskName or QrCode. Setting KioskBroadcastId splits a two-part dash-separated id into
 * iBeacon major and minor strings, which later assignments from JSON or the copy constructor may
 * replace.
 */
using System;
using Prism.Mvvm;
using Newtonsoft.Json;

namespace SYBEZO.Core.Models
{
    /// <summary>
    /// SetProperty raises PropertyChanged only when the new value differs from the stored one. The
    /// plain auto-properties here never notify.
    /// </summary>
    public class Package : BindableBase
    {
        /// <summary>
        /// Constructors
        /// </summary>
        public Package()
        {

        }

        /// <summary>
        /// Builds a new instance from an existing package's values. QrCodeImage ends up sharing the
        /// same byte array with the source rather than a clone.
        /// </summary>
        public Package(Package originalPackage)
        {
            Id = originalPackage.Id;
            Pin = originalPackage.Pin;
            QrCode = originalPackage.QrCode;
            TrackingNumber = originalPackage.TrackingNumber;
            // Reading LockerNumber through its getter means a source value of "Mailroom" is stored
            // here as an empty string.
            LockerNumber = originalPackage.LockerNumber;
            ConsignmentNumber = originalPackage.ConsignmentNumber;
            KioskId = originalPackage.KioskId;
            ExternalCarrier = originalPackage.ExternalCarrier;
            Status = originalPackage.Status;
            StatusGroupId = originalPackage.StatusGroupId;
            IsInLockerBank = originalPackage.IsInLockerBank;
            IsMailroom = originalPackage.IsMailroom;
            DropoffUserName = originalPackage.DropoffUserName;
            DropOffTimeUtc = originalPackage.DropOffTimeUtc;
            ExpiryTimeUtc = originalPackage.ExpiryTimeUtc;
            CollectionTimeUtc = originalPackage.CollectionTimeUtc;
            RecoveryTimeUtc = originalPackage.RecoveryTimeUtc;
            CanRemoteOpen = originalPackage.CanRemoteOpen;
            IsAirUnlockAvailable = originalPackage.IsAirUnlockAvailable;
            IsAirUnlockVisible = originalPackage.IsAirUnlockVisible;
            AirUnlockStatusMessage = originalPackage.AirUnlockStatusMessage;
            OpenLockerText = originalPackage.OpenLockerText;
            ShowOpenLockerButton = originalPackage.ShowOpenLockerButton;
            ShowErrorMessage = originalPackage.ShowErrorMessage;
            // Setting KioskBroadcastId derives both beacon strings. The next two lines then
            // replace them with the source's stored values, which can differ when the source got
            // them from JSON.
            KioskBroadcastId = originalPackage.KioskBroadcastId;
            iBeaconRangeMajor = originalPackage.iBeaconRangeMajor;
            iBeaconRangeMinor = originalPackage.iBeaconRangeMinor;
            Pin = originalPackage.Pin;
            Id = originalPackage.Id;
            PackageNumber = originalPackage.PackageNumber;
            TrackingNumber = originalPackage.TrackingNumber;
            AdviceTag = originalPackage.AdviceTag;
            LockerNumber = originalPackage.LockerNumber;
            Courier = originalPackage.Courier;
            TimeZone = originalPackage.TimeZone;
            LockerBankLocation = originalPackage.LockerBankLocation;
            MailroomLocation = originalPackage.MailroomLocation;
            IsLockerBankOnline = originalPackage.IsLockerBankOnline;
            Pin = originalPackage.Pin;
            QrCode = originalPackage.QrCode;
            DropOffTimeUtc = originalPackage.DropOffTimeUtc;
            ExpiryTimeUtc = originalPackage.ExpiryTimeUtc;
            CollectionTimeUtc = originalPackage.CollectionTimeUtc;
            RecoveryTimeUtc = originalPackage.RecoveryTimeUtc;
            DropOffTimeOffset = originalPackage.DropOffTimeOffset;
            ExpiryTimeOffset = originalPackage.ExpiryTimeOffset;
            CollectionTimeOffset = originalPackage.CollectionTimeOffset;
            RecoveryTimeOffset = originalPackage.RecoveryTimeOffset;
            CanRemoteOpen = originalPackage.CanRemoteOpen;
            iBeaconRangeMinor = originalPackage.iBeaconRangeMinor;
            iBeaconRangeMajor = originalPackage.iBeaconRangeMajor;
            Status = originalPackage.Status;
            IsAirUnlockAvailable = originalPackage.IsAirUnlockAvailable;
            IsAirUnlockVisible = originalPackage.IsAirUnlockVisible;
            // The QrCodeImage setter also raises a QrCode change. On a new object nothing has
            // subscribed yet, so this has no visible effect.
            QrCodeImage = originalPackage.QrCodeImage;
            AirUnlockStatusMessage = originalPackage.AirUnlockStatusMessage;
            OpenLockerText = originalPackage.OpenLockerText;
            ShowOpenLockerButton = originalPackage.ShowOpenLockerButton;
            ShowErrorMessage = originalPackage.ShowErrorMessage;
        }

        /// <summary>
        /// Backing Fields
        /// </summary>
        [JsonIgnore] private string _adviceTag;

        /// <summary>
        /// Newtonsoft's default contract skips private fields whether or not they carry JsonIgnore.
        /// JSON is read and written through the public properties.
        /// </summary>
        private string _lockerBankLocation;
        private string _mailroomLocation;
        [JsonIgnore] private string _lockerNumber;
        [JsonIgnore] private string _status;
        [JsonIgnore] private int _statusGroupId;
        [JsonIgnore] private bool _isInLockerBank;
        [JsonIgnore] private bool _isMailroom;
        [JsonIgnore] private DateTime? _dropOffTimeUtc;
        [JsonIgnore] private DateTime? _expiryTimeUtc;
        [JsonIgnore] private DateTime? _collectionTimeUtc;
        [JsonIgnore] private DateTime? _recoveryTimeUtc;
        private string _kioskBroadcastId;
        [JsonIgnore] private string _pin;
        [JsonIgnore] private string _qrcode;
        [JsonIgnore] private byte[] _qrCodeImage;
        [JsonIgnore] private bool _isAirUnlockAvailable;
        [JsonIgnore] private bool _isAirUnlockVisible;
        [JsonIgnore] private string _airUnlockStatusMessage;
        [JsonIgnore] private string _openLockerText;
        [JsonIgnore] private bool _showOpenLockerButton;
        [JsonIgnore] private bool _showErrorMessage;

        /// <summary>
        /// Properties
        /// </summary>
        public string PackageNumber { get; set; }

        public string AdviceTag { get => _adviceTag; set => SetProperty(ref _adviceTag, value); }

        [JsonProperty("CourierName")]
        public string Courier { get; set; }

        [JsonProperty("TimeZoneId")]
        public string TimeZone { get; set; }

        /// <summary>
        /// Also raises KioskName, which returns this value when IsMailroom is false.
        /// </summary>
        [JsonProperty("LockerBankName")]
        public string LockerBankLocation
        {
            get => _lockerBankLocation;
            set => SetProperty(ref _lockerBankLocation, value, () =>
            {
                RaisePropertyChanged("KioskName");
            });
        }

        /// <summary>
        /// Also raises IsMailroom and KioskName. KioskName returns this value when IsMailroom is
        /// true.
        /// </summary>
        [JsonProperty("MailRoomName")]
        public string MailroomLocation
        {
            get => _mailroomLocation;
            set => SetProperty(ref _mailroomLocation, value, () =>
            {
                RaisePropertyChanged("IsMailroom");
                RaisePropertyChanged("KioskName");
            });
        }

        [JsonProperty("IsLockerBankOnline")]
        public bool IsLockerBankOnline { get; set; }

        public Guid Id { get; set; }

        public string ConsignmentNumber { get; set; }

        public string TrackingNumber { get; set; }

        /// <summary>
        /// The setter stores any value, but a stored "Mailroom" reads back, and serializes, as an
        /// empty string. Any other value, null included, comes back unchanged.
        /// </summary>
        public string LockerNumber
        {
            get
            {
                if (_lockerNumber == "Mailroom") return "";
                return _lockerNumber;
            }
            set => SetProperty(ref _lockerNumber, value);
        }

        /// <summary>
        /// Because this is computed, bindings hear of changes only through the RaisePropertyChanged
        /// calls in the two location setters.
        /// </summary>
        public string KioskName => IsMailroom ? MailroomLocation : LockerBankLocation;

        public string KioskId { get; set; }

        public string ExternalCarrier { get; set; }

        public string Status
        {
            get => _status;
            set => SetProperty(ref _status, value);
        }

        /// <summary>
        /// Mapped from the JSON key PackageTransactionStatusTypeGroupId. A missing key leaves it at
        /// 0.
        /// </summary>
        [JsonProperty("PackageTransactionStatusTypeGroupId")]
        public int StatusGroupId
        {
            get => _statusGroupId;
            set => SetProperty(ref _statusGroupId, value);
        }

        public bool IsInLockerBank
        {
            get => _isInLockerBank;
            set => SetProperty(ref _isInLockerBank, value);
        }

        /// <summary>
        /// Read from the JSON key IsInMailroom. It chooses which location KioskName returns.
        /// </summary>
        [JsonProperty("IsInMailroom")]
        public bool IsMailroom
        {
            get => _isMailroom;
            set => SetProperty(ref _isMailroom, value);
        }

        public DateTime? DropOffTimeUtc
        {
            get => _dropOffTimeUtc;
            set => SetProperty(ref _dropOffTimeUtc, value);
        }

        public DateTime? ExpiryTimeUtc
        {
            get => _expiryTimeUtc;
            set => SetProperty(ref _expiryTimeUtc, value);
        }

        public DateTime? CollectionTimeUtc
        {
            get => _collectionTimeUtc;
            set => SetProperty(ref _collectionTimeUtc, value);
        }

        public DateTime? RecoveryTimeUtc
        {
            get => _recoveryTimeUtc;
            set => SetProperty(ref _recoveryTimeUtc, value);
        }

        /// <summary>
        /// The offset-based times are plain auto-properties, so unlike the Utc ones they raise no
        /// change notification.
        /// </summary>
        public DateTimeOffset? DropOffTimeOffset { get; set; }

        public DateTimeOffset? ExpiryTimeOffset { get; set; }

        public DateTimeOffset? CollectionTimeOffset { get; set; }

        public DateTimeOffset? RecoveryTimeOffset { get; set; }

        [JsonProperty("DropoffUserName")]
        public string DropoffUserName { get; set; }

        /// <summary>
        /// A plain property mapped from CanOpenLockerRemotely. UnLockIconSource is derived from it,
        /// with no change notification when it changes.
        /// </summary>
        [JsonProperty("CanOpenLockerRemotely")]
        public bool CanRemoteOpen { get; set; }

        /// <summary>
        /// The setter skips SetProperty, so it raises no change, and it recomputes both beacon
        /// strings on every set. Newtonsoft applies keys in document order: a BeaconDeviceMajor or
        /// BeaconDeviceMinor key that comes before this one is overwritten by the derived value,
        /// and one that comes after wins.
        /// </summary>
        public string KioskBroadcastId
        {
            get => _kioskBroadcastId;
            set
            {
                // The field must be set before the two getters run, because both read
                // KioskBroadcastId. For example "12-34" gives major "12" and minor "34".
                _kioskBroadcastId = value;
                iBeaconRangeMajor = GetBeaconRegionMajor();
                iBeaconRangeMinor = GetBeaconRegionMinor();
            }
        }

        /// <summary>
        /// Serialized as BeaconDeviceMajor and BeaconDeviceMinor, so a round trip writes whatever
        /// value the last assignment left.
        /// </summary>
        [JsonProperty("BeaconDeviceMajor")]
        public string iBeaconRangeMajor { get; set; }

        [JsonProperty("BeaconDeviceMinor")]
        public string iBeaconRangeMinor { get; set; }

        [JsonProperty("CollectionPin")]
        public string Pin
        {
            get => _pin;
            set => SetProperty(ref _pin, value);
        }

        /// <summary>
        /// Read from and written as QrCodeString.
        /// </summary>
        [JsonProperty("QrCodeString")]
        public string QrCode
        {
            get => _qrcode;
            set => SetProperty(ref _qrcode, value);
        }

        /// <summary>
        /// After storing the image, also raises QrCode so views bound to QrCode refresh.
        /// SetProperty compares arrays by reference, so a new array with equal bytes still
        /// notifies.
        /// </summary>
        [JsonIgnore]
        public byte[] QrCodeImage
        {
            get => _qrCodeImage;
            set => SetProperty(ref _qrCodeImage, value, () => RaisePropertyChanged("QrCode"));
        }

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

        /// <summary>
        /// The JsonIgnore'd members below are client-side state that never goes to or from JSON.
        /// </summary>
        [JsonIgnore]
        public bool IsAirUnlockAvailable { get => _isAirUnlockAvailable; set => SetProperty(ref _isAirUnlockAvailable, value); }

        /// <summary>
        /// Also raises ShowOpenLockerButton, although that property keeps its own stored value and
        /// is not changed here.
        /// </summary>
        [JsonIgnore]
        public bool IsAirUnlockVisible { get => _isAirUnlockVisible; set => SetProperty(ref _isAirUnlockVisible, value, () => RaisePropertyChanged("ShowOpenLockerButton")); }

        [JsonIgnore]
        public string AirUnlockStatusMessage { get => _airUnlockStatusMessage; set => SetProperty(ref _airUnlockStatusMessage, value); }

        [JsonIgnore]
        public string OpenLockerText { get => _openLockerText; set => SetProperty(ref _openLockerText, value); }

        [JsonIgnore]
        public bool ShowOpenLockerButton { get => _showOpenLockerButton; set => SetProperty(ref _showOpenLockerButton, value); }

        [JsonIgnore]
        public bool ShowErrorMessage { get => _showErrorMessage; set => SetProperty(ref _showErrorMessage, value); }


        /// <summary>
        /// Methods
        /// </summary>
        public string GetBeaconRegionMajor()
        {
            // A null or empty id, or one with no dash, gives an empty major.
            if (string.IsNullOrEmpty(KioskBroadcastId) || !KioskBroadcastId.Contains("-"))
                return string.Empty;

            // RemoveEmptyEntries drops empty parts. So "12--34" yields ["12","34"], while "-34"
            // yields only ["34"].
            var broadcastComponents = KioskBroadcastId.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);

            // Exactly two parts are needed. "1-2-3" gives three parts, and "-34" gives one, so
            // both return an empty major. A whitespace first part, as in " -34", also returns
            // empty.
            if (broadcastComponents.Length == 2 && !string.IsNullOrWhiteSpace(broadcastComponents[0]))
                return broadcastComponents[0];
            else
                return string.Empty;
        }

        /// <summary>
        /// Parses the same way as the major lookup but returns the second part. " -34" gives an
        /// empty major and a minor of "34".
        /// </summary>
        public string GetBeaconRegionMinor()
        {
            if (string.IsNullOrEmpty(KioskBroadcastId) || !KioskBroadcastId.Contains("-"))
                return string.Empty;

            var broadcastComponents = KioskBroadcastId.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);

            if (broadcastComponents.Length == 2 && !string.IsNullOrWhiteSpace(broadcastComponents[1]))
                return broadcastComponents[1];
            else
                return string.Empty;
        }
    }
}
