using Ixtelin.Synapse3.ViewModelCommon;

namespace Ixtelin.Synapse3.SoundNormalizationControlViewModel
{
    /// <summary>
    /// Sound normalization control of the Boost tab, for the active profile.
    /// </summary>
    public class SoundNormalizationControlVM : ProfileControlVM
    {
    }
}
