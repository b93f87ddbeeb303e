// Stand-in for the Synapse service's profile controller, which keeps each device's profiles
// and applies the active one to the device. This one keeps them in memory, per device handle,
// shared by every client in the process, and hands out copies as the service would.
// A device it has not seen has one profile, "Default", active.
using System;
using System.Collections.Generic;
using System.Linq;
using Contract.Common;

namespace Ixtelin.Synapse3.Common
{
    public class ProfileControllerClient : IDisposable
    {
        #region Members
        private static readonly object storeLock = new object();
        private static readonly List<Profile> profiles = new List<Profile>();
        private static readonly Dictionary<long, Guid> activeProfileIds = new Dictionary<long, Guid>();
        #endregion

        #region Public Functions
        public List<Profile> GetProfilesByDeviceHandle(long handle)
        {
            lock (storeLock)
            {
                return ProfilesOf(handle).Select(Copy).ToList();
            }
        }

        /// <summary>
        /// The device's active profile, or a profile with no name when it has none.
        /// </summary>
        public Profile GetActiveProfileByDeviceHandle(long handle)
        {
            lock (storeLock)
            {
                var active = ProfilesOf(handle).FirstOrDefault(p => p.ProfileId == activeProfileIds[handle]);
                return active == null ? new Profile() : Copy(active);
            }
        }

        public Profile Add(Device device)
        {
            lock (storeLock)
            {
                return Copy(Store(device.Handle, NameUnused(device.Handle, "Profile")));
            }
        }

        public Profile Duplicate(Profile profile)
        {
            lock (storeLock)
            {
                var original = Find(profile.ProfileId);
                return Copy(Store(original.Device.Handle, NameUnused(original.Device.Handle, original.Name + " Copy")));
            }
        }

        public bool Rename(Profile profile)
        {
            lock (storeLock)
            {
                var stored = Find(profile.ProfileId);
                if (stored == null)
                {
                    return false;
                }
                stored.Name = profile.Name;
                return true;
            }
        }

        /// <summary>
        /// Deletes a profile unless it is the device's last; when it was active, another one becomes active.
        /// </summary>
        public bool Delete(Profile profile)
        {
            lock (storeLock)
            {
                var stored = Find(profile.ProfileId);
                if (stored == null || ProfilesOf(stored.Device.Handle).Count == 1)
                {
                    return false;
                }
                profiles.Remove(stored);
                if (activeProfileIds[stored.Device.Handle] == stored.ProfileId)
                {
                    activeProfileIds[stored.Device.Handle] = ProfilesOf(stored.Device.Handle).First().ProfileId;
                }
                return true;
            }
        }

        /// <summary>
        /// Makes the profile its device's active one and tells the app, once the store is free again.
        /// </summary>
        public void Set(Profile profile)
        {
            Profile stored;
            lock (storeLock)
            {
                stored = Find(profile.ProfileId);
                if (stored == null)
                {
                    return;
                }
                activeProfileIds[stored.Device.Handle] = stored.ProfileId;
            }
            DeviceEventsClient.getInstance().RaiseProfileChanged(new Device() { Handle = stored.Device.Handle }, stored.ProfileId);
        }

        public void Dispose()
        {
            // The profiles stay in the store for the other clients: there is no channel to close.
        }
        #endregion

        #region Private Functions
        private static List<Profile> ProfilesOf(long handle)
        {
            if (!activeProfileIds.ContainsKey(handle))
            {
                activeProfileIds[handle] = Store(handle, "Default").ProfileId;
            }
            return profiles.Where(p => p.Device.Handle == handle).ToList();
        }

        private static Profile Find(Guid profileId)
        {
            return profiles.FirstOrDefault(p => p.ProfileId == profileId);
        }

        private static Profile Store(long handle, string name)
        {
            var profile = new Profile() { ProfileId = Guid.NewGuid(), Name = name, Device = new Device() { Handle = handle } };
            profiles.Add(profile);
            return profile;
        }

        private static string NameUnused(long handle, string name)
        {
            var names = ProfilesOf(handle).Select(p => p.Name).ToList();
            var unused = name;
            for (int number = 2; names.Contains(unused); number++)
            {
                unused = name + " " + number;
            }
            return unused;
        }

        private static Profile Copy(Profile profile)
        {
            return new Profile() { ProfileId = profile.ProfileId, Name = profile.Name, Device = new Device() { Handle = profile.Device.Handle } };
        }
        #endregion
    }
}
