using Ixtelin.Synapse3.ViewModelCommon;

namespace Ixtelin.Synapse3.SoundBassBoostViewModel
{
    /// <summary>
    /// Bass boost control of the Boost tab, for the active profile.
    /// </summary>
    public class SoundBassBoostVM : ProfileControlVM
    {
    }
}
