/*
 * Android permission helpers. Beacon registration checks the connector's required services, and
 * either toasts the one that is missing or sets up the connector from the imported app setup. A
 * separate call requests location permission whenever it is not yet granted.
 */
using System;
using System.Composition;
using System.Threading.Tasks;
using Android.App;
using Android.Widget;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using SYBEZO.Core.Interfaces;

namespace SYBEZO.Core.Android.Helpers
{
    /// <summary>
    /// Shared export. Registers the beacon connector once location and Bluetooth are available.
    /// </summary>
    [Export(typeof(IPermissionHelpersEx))]
    [Shared]
    public class PermissionHelpers : IPermissionHelpersEx
    {
        [Import] public IAppSetupEx AppSetup { get; set; }

        /// <summary>
        /// grantedCallBack runs only after InitBeaconConnector. When a service is off it is never
        /// called, and a null callback is allowed.
        /// </summary>
        public void CheckAndReqisterIBeacon(IBeaconConnector beaconConnector, Action grantedCallBack, bool bShowToast = true)
        {
            string message;
            // Location is checked before Bluetooth; the message names the first one missing.
            if (!beaconConnector.CheckRequiredServicesEnabled(out message))
            {
                if (bShowToast)
                    Toast.MakeText(Application.Context, message, ToastLength.Long).Show();
                return;
            }

            beaconConnector.InitBeaconConnector(AppSetup.iBeaconHardwareDeviceUUID, AppSetup.iBeaconId);
            grantedCallBack?.Invoke();
        }

        public async Task DisplayLocationPermissionWhenUnknown()
        {
            var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Location);
            // Any status other than Granted, a denial included, leads to the system request.
            if (status != PermissionStatus.Granted)
                await CrossPermissions.Current.RequestPermissionsAsync(Permission.Location);
        }
    }
}
