/*
 * Wraps a service profile with a display name for the list. The name starts as the profile's own
 * and can then change apart from it, since nothing here writes it back.
 */
using Contract.Common;
using Ixtelin.Synapse3.ViewModelCommon;

namespace Ixtelin.Synapse3.KittyModel
{
    /// <summary>
    /// A profile of the Kitty headset as the page lists it.
    /// </summary>
    public class KittyProfile : ObservableObjectModel
    {
        #region Members
        private string profileNameLocal;
        #endregion

        #region Public Property
        public Profile DeviceProfile { get; }

        public string ProfileNameLocal
        {
            get { return profileNameLocal; }
            set
            {
                profileNameLocal = value;
                OnPropertyChanged("ProfileNameLocal");
            }
        }
        #endregion

        #region Constructor
        public KittyProfile(Profile deviceProfile)
        {
            DeviceProfile = deviceProfile;
            // Sets the field, not the property, so construction raises no PropertyChanged.
            profileNameLocal = deviceProfile.Name;
        }
        #endregion
    }
}
