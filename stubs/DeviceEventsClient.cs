// Stand-in for the Synapse service's event channel to the app.
// ProfileControllerClient, the service's stand-in, raises OnProfileChanged when a device's active profile is set.
using System;
using Contract.Common;

namespace Ixtelin.Synapse3.Common
{
    public class DeviceEventsClient
    {
        private static readonly DeviceEventsClient instance = new DeviceEventsClient();

        public event Action<Device, Guid> OnProfileChanged;

        public static DeviceEventsClient getInstance()
        {
            return instance;
        }

        internal void RaiseProfileChanged(Device device, Guid profileId)
        {
            OnProfileChanged?.Invoke(device, profileId);
        }
    }
}
