using Ixtelin.Synapse3.ViewModelCommon;

namespace Ixtelin.Synapse3.AudioPropertiesControlViewModel
{
    /// <summary>
    /// Audio properties of the Audio tab, for the active profile.
    /// </summary>
    public class AudioPropertiesControlVM : ProfileControlVM
    {
    }
}
