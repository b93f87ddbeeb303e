using Ixtelin.Synapse3.ViewModelCommon;

namespace Ixtelin.Synapse3.MicVolumeControlViewModel
{
    /// <summary>
    /// Mic volume control of the Mic tab, for the active profile.
    /// </summary>
    public class MicVolumeControlVM : ProfileControlVM
    {
    }
}
