// Stand-in for Plugin.Permissions (+ Plugin.Permissions.Abstractions), which is not served here: the
// stand-in phone's permission store. A request waits until the phone's user answers it; a denied
// permission asks for a rationale the next time, as the platform does.
namespace Plugin.Permissions.Abstractions
{
    public enum Permission
    {
        Camera, MediaLibrary, Location, Photos, Storage
    }

    public enum PermissionStatus
    {
        Unknown, Denied, Granted
    }
}

namespace Plugin.Permissions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Plugin.Permissions.Abstractions;

    public static class CrossPermissions
    {
        /// <summary>The store of the phone that runs the app; the phone puts a fresh one in place at start.</summary>
        public static PermissionsImplementation Current { get; set; } = new PermissionsImplementation();
    }

    public class PermissionsImplementation
    {
        readonly Dictionary<Permission, PermissionStatus> statuses = new Dictionary<Permission, PermissionStatus>();
        TaskCompletionSource<Dictionary<Permission, PermissionStatus>> request;

        /// <summary>Raised when the app asks for permissions and the user has to answer.</summary>
        public event EventHandler Requested;

        /// <summary>The permissions asked for now, or null when no request waits for the user.</summary>
        public Permission[] Pending { get; private set; }

        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission)
        {
            lock (statuses)
            {
                return Task.FromResult(statuses.TryGetValue(permission, out var status) ? status : PermissionStatus.Unknown);
            }
        }

        public async Task<bool> ShouldShowRequestPermissionRationaleAsync(Permission permission)
        {
            return await CheckPermissionStatusAsync(permission) == PermissionStatus.Denied;
        }

        public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
        {
            lock (statuses)
            {
                request?.TrySetCanceled();
                request = new TaskCompletionSource<Dictionary<Permission, PermissionStatus>>();
                Pending = permissions;
            }
            Requested?.Invoke(this, EventArgs.Empty);
            return request.Task;
        }

        /// <summary>The user's answer to the pending request: grant or deny all that it asks for.</summary>
        public void Answer(bool granted)
        {
            var status = granted ? PermissionStatus.Granted : PermissionStatus.Denied;
            var answered = Take();
            lock (statuses)
            {
                foreach (var permission in answered.Key)
                {
                    statuses[permission] = status;
                }
            }
            answered.Value.SetResult(answered.Key.ToDictionary(permission => permission, permission => status));
        }

        /// <summary>The system dialog goes away unanswered: the request fails and nothing is stored.</summary>
        public void Cancel()
        {
            Take().Value.SetCanceled();
        }

        KeyValuePair<Permission[], TaskCompletionSource<Dictionary<Permission, PermissionStatus>>> Take()
        {
            lock (statuses)
            {
                if (request == null)
                {
                    throw new InvalidOperationException("No permission request waits for an answer.");
                }
                var taken = new KeyValuePair<Permission[], TaskCompletionSource<Dictionary<Permission, PermissionStatus>>>(Pending, request);
                request = null;
                Pending = null;
                return taken;
            }
        }
    }
}
