using Ixtelin.Synapse3.ViewModelCommon;

namespace Ixtelin.Synapse3.AudioCalibrationViewModel
{
    /// <summary>
    /// Audio calibration of the Surround tab, for the active profile.
    /// </summary>
    public class AudioCalibrationVM : ProfileControlVM
    {
        /// <summary>
        /// Shows the active profile again; a first load and a reload do the same.
        /// </summary>
        public void OnLoad(bool isFirstLoad)
        {
            OnLoad();
        }
    }
}
