// Stand-in for the spatial audio demo's player of audio files.
// No sound plays here, and the Kitty page only creates the player, so it holds nothing.
namespace Ixtelin.Synapse3.AudioSpatialDemoControlViewModel
{
    public class AudioFilePlayer
    {
    }
}
