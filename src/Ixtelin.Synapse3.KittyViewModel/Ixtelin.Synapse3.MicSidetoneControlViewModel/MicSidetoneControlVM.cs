using Ixtelin.Synapse3.ViewModelCommon;

namespace Ixtelin.Synapse3.MicSidetoneControlViewModel
{
    /// <summary>
    /// Mic sidetone control of the Mic tab, for the active profile.
    /// </summary>
    public class MicSidetoneControlVM : ProfileControlVM
    {
    }
}
