// Stand-in for Plugin.Permissions: the location permission is PhoneState.LocationGranted; asking
// for it while it is not granted shows the system dialog on the phone stand-in and waits for the
// answer. The phone does not model other permissions: they count as granted.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Phone;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions
{
    public enum Permission
    {
        Unknown,
        Calendar,
        Camera,
        Contacts,
        Location,
        Microphone,
        Phone,
        Photos,
        Reminders,
        Sensors,
        Sms,
        Storage,
        Speech,
        LocationAlways,
        LocationWhenInUse,
        MediaLibrary,
    }

    public enum PermissionStatus
    {
        Denied,
        Disabled,
        Granted,
        Restricted,
        Unknown,
    }

    public interface IPermissions
    {
        Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission);

        Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions);
    }
}

namespace Plugin.Permissions
{
    public static class CrossPermissions
    {
        public static IPermissions Current { get; } = new PermissionsImplementation();
    }

    public class PermissionsImplementation : IPermissions
    {
        private static bool IsLocation(Permission p) =>
            p == Permission.Location || p == Permission.LocationAlways || p == Permission.LocationWhenInUse;

        private static PermissionStatus Status(Permission p) =>
            !IsLocation(p) || PhoneState.LocationGranted ? PermissionStatus.Granted : PermissionStatus.Denied;

        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission)
        {
            return Task.FromResult(Status(permission));
        }

        public async Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
        {
            if (permissions.Any(IsLocation) && !PhoneState.LocationGranted)
            {
                var answered = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                var dialog = new Dialog
                {
                    Title = "Allow the app to access this device's location?",
                    Answer = button =>
                    {
                        if (button == 0)
                            PhoneState.LocationGranted = true;
                        answered.TrySetResult(true);
                    },
                };
                dialog.Buttons.Add("Allow");
                dialog.Buttons.Add("Deny");
                PhoneState.Show(dialog);
                await answered.Task;
            }
            return permissions.Distinct().ToDictionary(p => p, Status);
        }
    }
}
