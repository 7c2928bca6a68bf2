/*
 * Represents a user's locker as received in JSON, plus client-only air-unlock state that raises
 * change notifications for data binding through Prism's BindableBase.
 */
using Newtonsoft.Json;
using Prism.Mvvm;

namespace SYBEZO.Core.Models
{
    public class PersonalLocker : BindableBase
    {
        public PersonalLocker()
        {
        }

        public string PersonalLockerId { get; set; }
        public string LockerBankId { get; set; }
        public string LockerBankName { get; set; }
        public string LockerId { get; set; }
        public string LockerNumber { get; set; }
        public bool IsBluetoothEnabledForOrganisation { get; set; }
        public string BeaconDeviceMajor { get; set; }
        public string BeaconDeviceMinor { get; set; }
        public string LockerBankLastHeartBeatUtc { get; set; }
        public bool IsLockerBankOnline { get; set; }

        /// <summary>
        /// The JSON key CanOpenLockerRemotely maps onto CanRemoteOpen, so renaming the property
        /// leaves the wire format unchanged.
        /// </summary>
        [JsonProperty(PropertyName = "CanOpenLockerRemotely")]
        public bool CanRemoteOpen { get; set; }
                
        /// <summary>
        /// JsonIgnore keeps the air-unlock state out of serialized JSON; only these three
        /// properties notify bindings when they change, the plain auto-properties do not.
        /// </summary>
        [JsonIgnore] 
        bool _isAirUnlockAvailable;
        [JsonIgnore]
        public bool IsAirUnlockAvailable
        {
            get { return _isAirUnlockAvailable; }
            set { SetProperty(ref _isAirUnlockAvailable, value); }
        }

        [JsonIgnore]
        bool _isAirUnlockVisible;
        [JsonIgnore]
        public bool IsAirUnlockVisible
        {
            get { return _isAirUnlockVisible; }
            // SetProperty runs the callback only when the value actually changes, and it then also
            // announces ShowOpenLockerButton so views bound to it re-evaluate.
            set { SetProperty(ref _isAirUnlockVisible, value, () => {
                    RaisePropertyChanged("ShowOpenLockerButton");
                }); }
        }

        [JsonIgnore]
        string _airUnlockStatusMessage;
        [JsonIgnore]
        public string AirUnlockStatusMessage
        {
            get { return _airUnlockStatusMessage; }
            set { SetProperty(ref _airUnlockStatusMessage, value); }
        }
    }
}
