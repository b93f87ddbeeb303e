// Stand-in for the Synapse audio service's client of the applications' audio streams.
// The service is not here, and the Kitty page only creates the client, so it holds nothing.
namespace Ixtelin.Synapse3.AudioAppsChannelViewModel
{
    public class AudioApplicationStreamClient
    {
    }
}
