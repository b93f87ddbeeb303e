using System.Threading;
using System.Windows;
using System.Windows.Input;
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.KittyExample
{
    /// <summary>
    /// Hosts the Kitty page as the Synapse app does: sets the current device, then hands the view model
    /// the UI thread's context and the busy CheckBox.
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly KittyViewModel.KittyViewModel kittyViewModel;

        public MainWindow()
        {
            InitializeComponent();
            // Also creates the settings instance that GetKittyImageURL reads directly; profile
            // loading needs this device's Handle.
            ApplicationSetting.GetApplicationSettingInstance().CurrentDevice = new DeviceInfo() { Handle = 1, Edition_ID = 1 };
            // In this constructor, SynchronizationContext.Current is the UI thread's context.
            // Without it, the busy CheckBox is never shown and UI actions run inline.
            kittyViewModel = new KittyViewModel.KittyViewModel(SynchronizationContext.Current);
            kittyViewModel.SetBusyCheckBox(BusyCheckBox);
            kittyViewModel.StartApplicationInstallationCheck();
            DataContext = kittyViewModel;
            // Unloading drops the device event handler and disposes the profile client.
            Closed += (sender, e) => kittyViewModel.UnLoadedCommand.Execute(null);
        }

        private void ProfileNameTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Escape cancels the rename: the command sees IsEscapeKey and clears it
                kittyViewModel.IsEscapeKey = true;
                kittyViewModel.EditProfileCommand.Execute(ProfileNameTextBox.Text);
            }
        }
    }
}
