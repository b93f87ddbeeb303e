using Ixtelin.Synapse3.ViewModelCommon;

namespace Ixtelin.Synapse3.Model
{
    /// <summary>
    /// Brightness of the Lighting tab; the page only creates it.
    /// </summary>
    public class BrightnessModel : ObservableObjectModel
    {
    }
}
