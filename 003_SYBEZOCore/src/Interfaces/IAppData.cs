/*
 * Declares the app-wide settings: the API base URL and site, the help, terms and TZ service URLs,
 * the application and per-OS App Center keys, toast lengths, iBeacon identity and ranging values,
 * integer timeouts for closing a locker and for agent sessions, and registration and sender ids.
 * Every member is a read-write property, so any holder of the interface can change the settings.
 */
using System;
using SYBEZO.Core.Models;

namespace SYBEZO.Core.Interfaces
{
    public interface IAppData
    {
        AppType AppType { get; set; }
        string ApiBaseUrl { get; set; }
        string ApiBaseSite { get; set; }
        string ResourceId { get; set; }
        string HelpUrl { get; set; }
        string TermsOfUseUrl { get; set; }
        string TZServicesUrl { get; set; }
        ApplicationKey AppKey { get; set; }
        string AppCenterKeyIOS { get; set; }
        string AppCenterKeyAndroid { get; set; }

        TimeSpan ToastShortLength { get; set; }
        TimeSpan ToastLongLength { get; set; }

        string iBeaconHardwareDeviceUUID { get; set; }
        string iBeaconId { get; set; }

        int iBeaconExitThreshold { get; set; }

        float iBeaconRange { get; set; }

        float iBeaconRangeDelta { get; set; }

        int LockerCloseTimeout { get; set; }
             
        int AgentSessionTimeout { get; set; }
         

        string AkavacheRegistration { get; set; }
           
        string FCMSenderId { get; set; }
    }
}
