/*
 * Equalizer view model that, besides the active profile it inherits, holds one flag for whether
 * custom bands show and tells listeners when it is set.
 */
using Ixtelin.Synapse3.ViewModelCommon;

namespace Ixtelin.Synapse3.EqualizerControlViewModel
{
    /// <summary>
    /// Equalizer of the EQ tab, for the active profile.
    /// </summary>
    public class EqualizerControlVM : ProfileControlVM
    {
        #region Members
        private bool isCustomBandsVisible;
        #endregion

        #region Public Property
        public bool IsCustomBandsVisible
        {
            get { return isCustomBandsVisible; }
            // Raises PropertyChanged on every set, even when the value is unchanged.
            set
            {
                isCustomBandsVisible = value;
                OnPropertyChanged("IsCustomBandsVisible");
            }
        }
        #endregion
    }
}
