using Ixtelin.Synapse3.ViewModelCommon;

namespace Ixtelin.Synapse3.Model
{
    /// <summary>
    /// Lighting of the Lighting tab; the page only creates it.
    /// </summary>
    public class LightingModel : ObservableObjectModel
    {
    }
}
