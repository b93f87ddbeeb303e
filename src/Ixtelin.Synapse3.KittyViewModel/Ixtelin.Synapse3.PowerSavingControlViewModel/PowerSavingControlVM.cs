using Ixtelin.Synapse3.ViewModelCommon;

namespace Ixtelin.Synapse3.PowerSavingControlViewModel
{
    /// <summary>
    /// Power saving control of the Power saving tab, for the active profile.
    /// </summary>
    public class PowerSavingControlVM : ProfileControlVM
    {
    }
}
