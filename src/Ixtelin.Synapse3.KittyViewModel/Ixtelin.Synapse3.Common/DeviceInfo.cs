using Contract.Common;

namespace Ixtelin.Synapse3.Common
{
    /// <summary>
    /// The device that the app shows.
    /// </summary>
    public class DeviceInfo
    {
        #region Public Property
        public long Handle { get; set; }
        public int Edition_ID { get; set; }
        #endregion

        /// <summary>
        /// Each call returns a new Device carrying only Handle; Edition_ID is not passed on.
        /// </summary>
        public Device ConvertDevice()
        {
            return new Device() { Handle = Handle };
        }
    }
}
