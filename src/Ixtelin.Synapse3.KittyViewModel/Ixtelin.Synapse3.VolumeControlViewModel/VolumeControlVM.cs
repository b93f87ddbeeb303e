using Ixtelin.Synapse3.ViewModelCommon;

namespace Ixtelin.Synapse3.VolumeControlViewModel
{
    /// <summary>
    /// Volume control of the Audio tab, for the active profile.
    /// </summary>
    public class VolumeControlVM : ProfileControlVM
    {
    }
}
