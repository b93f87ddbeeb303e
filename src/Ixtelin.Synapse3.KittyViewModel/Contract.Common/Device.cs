/*
 * Only a handle, by which profiles and profile-change events name a device.
 */
namespace Contract.Common
{
    public class Device
    {
        public long Handle { get; set; }
    }
}
