using Ixtelin.Synapse3.ViewModelCommon;

namespace Ixtelin.Synapse3.MicEnhacementControlsViewModel
{
    /// <summary>
    /// Mic enhancements of the Mic tab, for the active profile.
    /// </summary>
    public class MicEnhacementControlsVM : ProfileControlVM
    {
        #region Public Property
        public VisibilityHelper VisibilityHelper { get; }
        #endregion

        #region Constructor
        /// <summary>
        /// Keeps the given helper. The Kitty page shows active noise cancellation and collapses
        /// ambient noise reduction.
        /// </summary>
        public MicEnhacementControlsVM(VisibilityHelper visibilityHelper)
        {
            VisibilityHelper = visibilityHelper;
        }
        #endregion
    }
}
