using Contract.Common;
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.ViewModelCommon
{
    /// <summary>
    /// Base of the control view models: each shows the active profile of ApplicationSetting,
    /// taken when it is created and on every OnLoad, and let go on Unload.
    /// </summary>
    public class ProfileControlVM : ObservableObjectModel
    {
        #region Members
        private Profile activeProfile;
        #endregion

        #region Public Property
        public Profile ActiveProfile
        {
            get { return activeProfile; }
            private set
            {
                activeProfile = value;
                OnPropertyChanged("ActiveProfile");
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Subclasses take the active profile on creation. If ApplicationSetting has none yet,
        /// ActiveProfile stays null until OnLoad.
        /// </summary>
        public ProfileControlVM()
        {
            OnLoad();
        }
        #endregion

        #region Public Functions
        public void OnLoad()
        {
            ActiveProfile = ApplicationSetting.GetApplicationSettingInstance().ActiveProfile;
        }

        /// <summary>
        /// Raises PropertyChanged with null so bound views let the profile go.
        /// </summary>
        public void Unload()
        {
            ActiveProfile = null;
        }
        #endregion
    }
}
