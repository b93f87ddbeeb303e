using System.Windows;

namespace Ixtelin.Synapse3.KittyExample
{
    public partial class App : Application
    {
    }
}
