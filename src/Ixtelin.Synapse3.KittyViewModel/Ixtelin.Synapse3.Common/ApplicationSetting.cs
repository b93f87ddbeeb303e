using Contract.Common;

namespace Ixtelin.Synapse3.Common
{
    /// <summary>
    /// The application's settings: the app sets the current device, the device pages set the active profile.
    /// </summary>
    public class ApplicationSetting
    {
        /// <summary>
        /// Null until the first GetApplicationSettingInstance call; code that reads this field
        /// directly relies on that call having run.
        /// </summary>
        public static ApplicationSetting _instance;

        #region Public Property
        public DeviceInfo CurrentDevice { get; set; }
        public Profile ActiveProfile { get; set; }
        public bool IsBasicMode { get; set; }
        #endregion

        /// <summary>
        /// Creates the instance on the first call and returns the same one afterwards.
        /// </summary>
        public static ApplicationSetting GetApplicationSettingInstance()
        {
            if (_instance == null)
            {
                _instance = new ApplicationSetting();
            }
            return _instance;
        }
    }
}
