/*
 * Extends IAppSetup with app type, site, content URLs, toast lengths and iBeacon settings. Each of
 * these members has the same name and type as one in IAppData, so one class can implement both
 * with a single set of properties.
 */
using System;
using SYBEZO.Core.Models;

namespace SYBEZO.Core.Interfaces
{
    public interface IAppSetupEx : IAppSetup
    {
        AppType AppType { get; set; }
        string ApiBaseSite { get; set; }
        string ResourceId { get; set; }
        string HelpUrl { get; set; }
        string TermsOfUseUrl { get; set; }
        string TZServicesUrl { get; set; }

        TimeSpan ToastShortLength { get; set; }
        TimeSpan ToastLongLength { get; set; }

        string iBeaconHardwareDeviceUUID { get; set; }
        string iBeaconId { get; set; }
        int iBeaconExitThreshold { get; set; }
        float iBeaconRange { get; set; }
        float iBeaconRangeDelta { get; set; }
    }
}
