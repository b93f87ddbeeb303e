using Ixtelin.Synapse3.ViewModelCommon;

namespace Ixtelin.Synapse3.CommonVMs.CosplayModeLightingEffects
{
    /// <summary>
    /// Cosplay mode lighting effects of the Lighting tab, for the active profile.
    /// </summary>
    public class CosplayModeLightingEffectsVM : ProfileControlVM
    {
    }
}
