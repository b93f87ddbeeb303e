namespace Ixtelin.Synapse3.AudioAppsChannelViewModel
{
    /// <summary>
    /// Puts the applications' audio streams together for the apps channel.
    /// </summary>
    public class AudioOutputAssembler
    {
        #region Public Property
        public AudioApplicationStreamClient AudioApplicationStreamClient { get; }
        #endregion

        #region Constructor
        /// <summary>
        /// Holds the client it is given. KittyViewModel creates one the first time the Surround tab
        /// loads.
        /// </summary>
        public AudioOutputAssembler(AudioApplicationStreamClient audioApplicationStreamClient)
        {
            AudioApplicationStreamClient = audioApplicationStreamClient;
        }
        #endregion
    }
}
