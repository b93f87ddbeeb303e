using Ixtelin.Synapse3.ViewModelCommon;

namespace Ixtelin.Synapse3.AudioAppsChannelViewModel
{
    /// <summary>
    /// Applications' audio channels of the Surround tab, for the active profile.
    /// </summary>
    public class AudioAppsChannelVM : ProfileControlVM
    {
        #region Members
        private string image;
        #endregion

        #region Public Property
        public AudioOutputAssembler AudioOutputAssembler { get; }

        /// <summary>
        /// KittyViewModel sets this through an object initializer, after the constructor, with the
        /// device's image pack URI.
        /// </summary>
        public string Image
        {
            get { return image; }
            set
            {
                image = value;
                OnPropertyChanged("Image");
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The base constructor has already taken the active profile before the assembler is
        /// stored.
        /// </summary>
        public AudioAppsChannelVM(AudioOutputAssembler audioOutputAssembler)
        {
            AudioOutputAssembler = audioOutputAssembler;
        }
        #endregion

        /// <summary>
        /// Shows the active profile again; a first load and a reload do the same.
        /// </summary>
        public void OnLoad(bool isFirstLoad)
        {
            OnLoad();
        }
    }
}
