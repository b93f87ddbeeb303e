using Ixtelin.Synapse3.ViewModelCommon;

namespace Ixtelin.Synapse3.AudioSpatialDemoControlViewModel
{
    /// <summary>
    /// Spatial audio demo of the Audio tab: keeps its player for the view.
    /// </summary>
    public class AudioSpatialDemoControlViewModel : ObservableObjectModel
    {
        #region Public Property
        public AudioFilePlayer AudioFilePlayer { get; }
        public bool IsSpatialAudioEnabled { get; }
        #endregion

        #region Constructor
        /// <summary>
        /// Both values are fixed here and never raise PropertyChanged. The Kitty page passes false
        /// for spatial audio.
        /// </summary>
        public AudioSpatialDemoControlViewModel(AudioFilePlayer audioFilePlayer, bool isSpatialAudioEnabled)
        {
            AudioFilePlayer = audioFilePlayer;
            IsSpatialAudioEnabled = isSpatialAudioEnabled;
        }
        #endregion
    }
}
