namespace Ixtelin.Synapse3.KittyModel
{
    /// <summary>
    /// The Kitty headset's model; the page only holds it.
    /// </summary>
    public class KittyModel
    {
    }
}
