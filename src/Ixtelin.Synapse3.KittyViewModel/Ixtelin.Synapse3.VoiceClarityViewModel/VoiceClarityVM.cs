using Ixtelin.Synapse3.ViewModelCommon;

namespace Ixtelin.Synapse3.VoiceClarityViewModel
{
    /// <summary>
    /// Voice clarity control of the Boost tab, for the active profile.
    /// </summary>
    public class VoiceClarityVM : ProfileControlVM
    {
    }
}
