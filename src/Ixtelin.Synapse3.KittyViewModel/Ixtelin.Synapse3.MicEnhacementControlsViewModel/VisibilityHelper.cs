using System.Windows;

namespace Ixtelin.Synapse3.MicEnhacementControlsViewModel
{
    /// <summary>
    /// Which mic enhancements a device's page shows.
    /// </summary>
    public class VisibilityHelper
    {
        public Visibility ActiveNoiseCancellationVisibility { get; set; }
        public Visibility MicAmbientNoiseReductionVisibility { get; set; }
    }
}
