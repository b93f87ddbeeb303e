/*
 * Checks the page's rules without the UI: sorting by local name, a reload adding only unlisted
 * profiles, install detection from a details file, and controls tracking the shared active
 * profile. The last test writes to the ApplicationSetting singleton, so it shares that state with
 * any other code in the same process.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Contract.Common;
using Ixtelin.Synapse3.ApplicationInfoVM;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.KittyModel;
using Ixtelin.Synapse3.VolumeControlViewModel;
using Xunit;

namespace Ixtelin.Synapse3.KittyViewModel.Tests
{
    public class KittyRulesTests
    {
        private static Profile NewProfile(string name)
        {
            return new Profile() { ProfileId = Guid.NewGuid(), Name = name };
        }

        [Fact]
        public void ProfileListIsSortedByLocalNameAndAnEmptyListIsHandedBack()
        {
            var list = new ObservableCollection<KittyProfile>(new[] { "Gaming", "Default", "Music" }.Select(n => new KittyProfile(NewProfile(n))));
            // Renaming only the local name makes Music sort as Calls, first, while its
            // DeviceProfile.Name stays Music.
            list[2].ProfileNameLocal = "Calls";

            Assert.Equal(new[] { "Calls", "Default", "Gaming" }, ProfileComparer.Sort(list).Select(p => p.ProfileNameLocal));

            var empty = new ObservableCollection<KittyProfile>();
            // An empty list comes back as the same instance, not a new one.
            Assert.Same(empty, ProfileComparer.Sort(empty));
        }

        [Fact]
        public void ReloadAddsOnlyProfilesThatAreNotListed()
        {
            var listed = NewProfile("Default");
            var handedOutAgain = new Profile() { ProfileId = listed.ProfileId, Name = listed.Name };
            var added = NewProfile("Profile");

            // Except compares through Profile.Equals, so the copy with the listed id is dropped
            // though it is another object, leaving only the new profile.
            var toAdd = new List<Profile>() { handedOutAgain, added }.Except(new[] { listed }).ToList();

            Assert.Equal(new[] { added }, toAdd);
        }

        [Fact]
        public void ApplicationIsInstalledOnlyWhenItsExecutableExists()
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            var executable = Path.Combine(folder, "App.exe");
            var detailsPath = Path.Combine(folder, "details.json");
            // The path uses an environment variable, so the test also checks that ApplicationVM
            // expands it before looking for the file.
            File.WriteAllText(detailsPath, "{ \"Name\": \"App\", \"ExecutablePath\": \"%KITTY_TEST_FOLDER%/App.exe\" }");
            Environment.SetEnvironmentVariable("KITTY_TEST_FOLDER", folder);

            Assert.False(new ApplicationVM(detailsPath).IsInstalled);
            File.WriteAllText(executable, "");
            Assert.True(new ApplicationVM(detailsPath).IsInstalled);

            Directory.Delete(folder, true);
        }

        [Fact]
        public void ControlsFollowTheActiveProfile()
        {
            var settings = ApplicationSetting.GetApplicationSettingInstance();
            settings.ActiveProfile = NewProfile("Default");
            // The constructor already loads Default before the handler is attached, so only the
            // later OnLoad is recorded.
            var volumeControl = new VolumeControlVM();
            var changed = new List<string>();
            volumeControl.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            settings.ActiveProfile = NewProfile("Gaming");
            volumeControl.OnLoad();
            Assert.Same(settings.ActiveProfile, volumeControl.ActiveProfile);
            Assert.Equal(new[] { "ActiveProfile" }, changed);

            volumeControl.Unload();
            Assert.Null(volumeControl.ActiveProfile);
        }
    }
}
