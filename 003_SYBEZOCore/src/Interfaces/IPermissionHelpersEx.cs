/*
 * Adds an iBeacon permission check that takes a callback for the granted case and a toast flag
 * that defaults to true.
 */
using System;

namespace SYBEZO.Core.Interfaces
{
    public interface IPermissionHelpersEx : IPermissionHelpers
    {
        void CheckAndReqisterIBeacon(IBeaconConnector beaconConnector, Action grantedCallBack, bool bShowToast = true);
    }
}
