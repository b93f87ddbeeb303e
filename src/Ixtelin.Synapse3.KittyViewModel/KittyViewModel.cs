/*
 * Acts as the WPF view model for one device page: it keeps the device's profile list and selection
 * in step with a profile service, and it builds child view models for seven settings tabs on
 * demand. Setting SelectedTabIndex drives the flow. The first real tab selection loads the
 * profiles from the service, and then LoadControlsForSelectedTab creates or refreshes the child
 * view models for that tab. Profile commands run on worker tasks and call the service. They
 * marshal list changes to the UI through the SynchronizationContext given to the constructor, and
 * a CheckBox supplied by the caller serves as the busy indicator. The Unloaded command detaches
 * the device event handler, disposes the service client and drops most child view models.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.KittyModel;
using Ixtelin.Synapse3.ViewModelCommon;
using System.Windows.Controls;
using System.Windows;
using System.Threading;
using Ixtelin.Synapse3.AudioAppsChannelViewModel;
using Contract.Common;
using System.Reflection;
using System.IO;
using System.Resources;
using Ixtelin.Synapse3.VolumeControlViewModel;
using Ixtelin.Synapse3.AudioCalibrationViewModel;
using Ixtelin.Synapse3.MicVolumeControlViewModel;
using Ixtelin.Synapse3.MicSidetoneControlViewModel;
using Ixtelin.Synapse3.PowerSavingControlViewModel;
using Ixtelin.Synapse3.SoundBassBoostViewModel;
using Ixtelin.Synapse3.VoiceClarityViewModel;
using Ixtelin.Synapse3.SoundNormalizationControlViewModel;
using Ixtelin.Synapse3.MicEnhacementControlsViewModel;
using Ixtelin.Synapse3.EqualizerControlViewModel;
using Ixtelin.Synapse3.AudioPropertiesControlViewModel;
using Ixtelin.Synapse3.Model;
using System.Windows.Threading;
using Ixtelin.Synapse3.AudioSpatialDemoControlViewModel;
using Ixtelin.Synapse3.ApplicationInfoVM;
using Ixtelin.Synapse3.CommonVMs.CosplayModeLightingEffects;

namespace Ixtelin.Synapse3.KittyViewModel
{
    public class KittyViewModel : ObservableObjectModel
    {
        #region Members
        /// <summary>
        /// True from construction until TabSelectionChanged finishes its first load. While it is
        /// true, the SelectedProfile setter stores the value without calling
        /// SelectedProfileChanged, so nothing is sent to the service and the setter does not hide
        /// the busy indicator.
        /// </summary>
        private bool isLoading;
        private VolumeControlVM volumeControlDataContext;
        private AudioCalibrationVM audioCalibrationDataContext;
        private MicVolumeControlVM micVolumeDataContext;
        private MicSidetoneControlVM micSidetoneDataContext;
        private PowerSavingControlVM _powerSavingDataContext;
        private SoundBassBoostVM bassBosstDataContext;
        private VoiceClarityVM voiceClarityDataContext;
        private SoundNormalizationControlVM soundNormalizationDataContext;
        private MicEnhacementControlsVM micEnhacementsDataContext;
        private EqualizerControlVM equalizerDataContext;
        private AudioAppsChannelVM audioAppsChannelDataContext;
        private AudioPropertiesControlVM audioPropertiesDataContext;
        private BrightnessModel brightnessDataContext;
        private LightingModel lightingDataContext;
        private Ixtelin.Synapse3.KittyModel.KittyModel kittyModel;
        private KittyProfile selectedProfile;
        private ProfileControllerClient profileControllerClient;
        private DeviceEventsClient deviceEventsClient;
        /// <summary>
        /// -1 means no tab has been chosen yet, and TabSelectionChanged ignores that value.
        /// </summary>
        private int selectedTabIndex = -1;
        /// <summary>
        /// Assigned only in the constructor. When it is null, PutOnUiThread runs actions inline and
        /// SetBusyAnimationVisibility does nothing.
        /// </summary>
        private readonly SynchronizationContext _uiContext;
        /// <summary>
        /// Supplied through SetBusyCheckBox. Only its Visibility is changed, to show or hide the
        /// busy indicator.
        /// </summary>
        private CheckBox _busyCheckBox;
        private Ixtelin.Synapse3.AudioSpatialDemoControlViewModel.AudioSpatialDemoControlViewModel audioSpatialDemoControlDataContext;
        private ApplicationVM applicationDataContext;
        private ObservableCollection<KittyProfile> getProfileList = new ObservableCollection<KittyProfile>();
        private CosplayModeLightingEffectsVM cosplayModeLightingEffectsDataContext;

        #endregion
        #region Public Property

        public int SelectedTabIndex
        {
            get { return selectedTabIndex; }
            // Every assignment, even of the same index, raises the notification and runs
            // TabSelectionChanged, so selecting the current tab again reloads its controls.
            set
            {
                selectedTabIndex = value;
                OnPropertyChanged<int>("SelectedTabIndex");
                TabSelectionChanged();
            }
        }

        public Ixtelin.Synapse3.AudioSpatialDemoControlViewModel.AudioSpatialDemoControlViewModel AudioSpatialDemoControlDataContext
        {
            get { return audioSpatialDemoControlDataContext; }
            set
            {
                audioSpatialDemoControlDataContext = value;
                OnPropertyChanged<Ixtelin.Synapse3.AudioSpatialDemoControlViewModel.AudioSpatialDemoControlViewModel>("AudioSpatialDemoControlDataContext");
            }
        }
        public VolumeControlVM VolumeControlDataContext
        {
            get { return volumeControlDataContext; }
            set
            {
                volumeControlDataContext = value;
                OnPropertyChanged<VolumeControlVM>("VolumeControlDataContext");
            }
        }
        public AudioPropertiesControlVM AudioPropertiesDataContext
        {
            get { return audioPropertiesDataContext; }
            set
            {
                audioPropertiesDataContext = value;
                OnPropertyChanged<AudioPropertiesControlVM>("AudioPropertiesDataContext");
            }
        }
        public AudioCalibrationVM AudioCalibrationDataContext
        {
            get { return audioCalibrationDataContext; }
            set
            {
                audioCalibrationDataContext = value;
                OnPropertyChanged<AudioCalibrationVM>("AudioCalibrationDataContext");
            }
        }
        public AudioAppsChannelVM AudioAppsChannelDataContext
        {
            get { return audioAppsChannelDataContext; }
            set
            {
                audioAppsChannelDataContext = value;
                OnPropertyChanged<AudioAppsChannelVM>("AudioAppsChannelDataContext");
            }
        }
        public SoundBassBoostVM BassBosstDataContext

        {
            get { return bassBosstDataContext; }
            set
            {
                bassBosstDataContext = value;
                OnPropertyChanged<SoundBassBoostVM>("BassBosstDataContext");
            }
        }
        public VoiceClarityVM VoiceClarityDataContext
        {
            get { return voiceClarityDataContext; }
            set
            {
                voiceClarityDataContext = value;
                OnPropertyChanged<VoiceClarityVM>("VoiceClarityDataContext");
            }
        }
        public SoundNormalizationControlVM SoundNormalizationDataContext
        {
            get { return soundNormalizationDataContext; }
            set
            {
                soundNormalizationDataContext = value;
                OnPropertyChanged<SoundNormalizationControlVM>("SoundNormalizationDataContext");
            }
        }
        public MicVolumeControlVM MicVolumeDataContext
        {
            get { return micVolumeDataContext; }
            set
            {
                micVolumeDataContext = value;
                OnPropertyChanged("MicVolumeDataContext");
            }
        }
        public MicSidetoneControlVM MicSidetoneDataContext
        {
            get { return micSidetoneDataContext; }
            set
            { 
                micSidetoneDataContext = value;
                OnPropertyChanged("MicSidetoneDataContext");
            }
        }
        public MicEnhacementControlsVM MicEnhacementsDataContext
        {
            get { return micEnhacementsDataContext; }
            set
            {
                micEnhacementsDataContext = value;
                OnPropertyChanged<MicEnhacementControlsVM>("MicEnhacementsDataContext");
            }
        }
        public EqualizerControlVM EqualizerDataContext
        {
            get { return equalizerDataContext; }
            set
            {
                equalizerDataContext = value;
                OnPropertyChanged<EqualizerControlVM>("EqualizerDataContext");
            }
        }
        public PowerSavingControlVM PowerSavingDataContext
        {
            get
            {
                return _powerSavingDataContext;
            }
            set
            {
                _powerSavingDataContext = value;
                OnPropertyChanged("PowerSavingDataContext");
            }
        }
        public BrightnessModel BrightnessDataContext
        {
            // Created lazily on the first read, so this getter never returns null.
            get { if (brightnessDataContext == null) { brightnessDataContext = new BrightnessModel(); } return brightnessDataContext; }
            set { brightnessDataContext = value; OnPropertyChanged<BrightnessModel>("BrightnessDataContext"); }
        }
        public LightingModel LightingDataContext
        {
            // Same lazy creation as the brightness model, so this getter never returns null
            // either.
            get { if (lightingDataContext == null) { lightingDataContext = new LightingModel(); } return lightingDataContext; }
            set { lightingDataContext = value; OnPropertyChanged<LightingModel>("LightingDataContext"); }
        }
        public CosplayModeLightingEffectsVM CosplayModeLightingEffectsDataContext
        {
            get
            {
                return cosplayModeLightingEffectsDataContext;
            }
            set
            {
                cosplayModeLightingEffectsDataContext = value;
                OnPropertyChanged("CosplayModeLightingEffectsDataContext");
            }
        }
        public ApplicationVM ApplicationDataContext
        {
            get { return applicationDataContext; }
            set
            {
                applicationDataContext = value;
                OnPropertyChanged<ApplicationVM>("ApplicationDataContext");
            }
        }
        public Ixtelin.Synapse3.KittyModel.KittyModel KittyModel
        {
            get { return kittyModel; }
            set { kittyModel = value; OnPropertyChanged<Ixtelin.Synapse3.KittyModel.KittyModel>("KittyModel"); }
        }
        /// <summary>
        /// To Hold Slected Profile info
        /// </summary>
        public KittyProfile SelectedProfile
        {
            get { return selectedProfile; }
            set
            {
                // Replaces the selection only when nothing is selected yet, or when the new value
                // is non-null and has a different ProfileId. Example: with profile A selected,
                // assigning null or another instance whose ProfileId is also A keeps A and takes
                // the else branch. Two null ids compare equal here because of the null-conditional
                // access.
                if (selectedProfile == null || (value != null && selectedProfile.DeviceProfile?.ProfileId != value.DeviceProfile?.ProfileId))
                {
                    selectedProfile = value;
                    if (!isLoading)
                    {
                        SelectedProfileChanged();
                    }
                    OnPropertyChanged<KittyProfile>("SelectedProfile");
                }
                else if (!isLoading)
                {
                    // Re-selecting the current profile, for example after a rename or a service
                    // event for the profile already active, clears the busy indicator through this
                    // branch once loading is over.
                    SetBusyAnimationVisibility(false);
                }
            }
        }

        /// <summary>
        /// List Holing all Kitty Profiles
        /// </summary>
        public ObservableCollection<KittyProfile> GetProfileList
        {
            get { return getProfileList; }
            set
            {
                getProfileList = value;
                OnPropertyChanged<ObservableCollection<KittyProfile>>("GetProfileList");
            }
        }

        /// <summary>
        /// Set from outside the class. While it is true, the next rename request is discarded and
        /// the flag is cleared.
        /// </summary>
        public bool IsEscapeKey { get; set; }

        #endregion

        #region Commands

        public ICommand AddProfileCommand { get; set; }
        public ICommand DeleteProfileCommand { get; set; }
        public ICommand DuplicateProfileCommand { get; set; }
        /// <summary>
        /// Runs RenameProfile, which expects the command parameter to be the new name as a string.
        /// </summary>
        public ICommand EditProfileCommand { get; set; }
        public ICommand UnLoadedCommand { get; set; }

        #endregion

        #region Constructor
        public KittyViewModel(SynchronizationContext uiContext)
        {
            // Set first so that the placeholder selection below and the selection made during the
            // first profile load do not trigger SelectedProfileChanged.
            isLoading = true;
            Initialize();
            InitializeCommands();
            // to include custom Profile first time
            SelectedProfile = new KittyProfile(new Contract.Common.Profile());
            // The placeholder selection leaves selectedProfile non-null. The setter accepts null
            // only while nothing is selected, so the field is never null after construction.
            _uiContext = uiContext;
        }
        #endregion

        #region Initialize
        private void Initialize()
        {
            GetProfileList = new ObservableCollection<KittyProfile>();
            // Disposed and set to null by Unloaded, after which ReloadProfiles does nothing.
            profileControllerClient = new ProfileControllerClient();
            deviceEventsClient = DeviceEventsClient.getInstance();
            // Removed again in Unloaded. The handler goes through the application dispatcher
            // before it touches the selection.
            deviceEventsClient.OnProfileChanged += DeviceEventsClient_OnProfileChanged;
        }
        private void InitializeCommands()
        {
            AddProfileCommand = new RelayCommand(AddProfile);
            DeleteProfileCommand = new RelayCommand(DeleteProfile);
            DuplicateProfileCommand = new RelayCommand(DuplicateProfile);
            EditProfileCommand = new RelayCommand(RenameProfile);
            UnLoadedCommand = new RelayCommand(Unloaded);
        }
        private void TabSelectionChanged()
        {           
            // Don't proceed if the tab selection has not been made
            if (SelectedTabIndex == -1)
            {
                return;
            }            

            // Profiles are fetched only when a tab is selected while the list is empty. Later
            // selections only reload the tab's controls.
            if(GetProfileList.Count == 0)
            {
                LoadProfiles();
            }

            LoadControlsForSelectedTab();
            // Cleared only after the first profile load and control load. The selection made by
            // LoadProfiles therefore does not call SelectedProfileChanged and push the active
            // profile straight back to the service.
            isLoading = false;
        }
        /// <summary>
        /// Load the preset control for the selected tab, with the selected profile.
        /// </summary>
        private void LoadControlsForSelectedTab()
        {
            // Tabs map as 0 audio, 1 surround, 2 boost, 3 equalizer, 4 microphone, 5 lighting and
            // 6 power saving. Any other index, such as 7, falls back to the audio controls.
            switch (SelectedTabIndex)
            {              
                case 0:
                    LoadAudioControls();
                    break;
                case 1:
                    LoadSurroundControls();
                    break;
                case 2:
                    LoadBoostControls();
                    break;
                case 3:
                    LoadEQControls();
                    break;
                case 4:
                    LoadMicControls(); 
                    break;
                case 5:
                    LoadLightingControls();
                    break;
                case 6:
                    LoadPowerSavingControls();
                    break;
                default:
                    LoadAudioControls();
                    break;
            }
        }
        private void LoadSurroundControls()
        {
            // Each child view model is created the first time its tab is shown. Later visits call
            // OnLoad on the existing instance instead, which is how tab switches and profile
            // changes refresh it.
            if (AudioCalibrationDataContext == null)
            {
                AudioCalibrationDataContext = new AudioCalibrationVM();
            }
            else
            {
                AudioCalibrationDataContext.OnLoad(false);
            }

            if (AudioAppsChannelDataContext == null)
            {
                var audioOutputAssembler = new AudioOutputAssembler(new AudioApplicationStreamClient());
                // The image URI is computed only when this view model is created and is not
                // refreshed by OnLoad.
                AudioAppsChannelDataContext = new AudioAppsChannelVM(audioOutputAssembler)
                {
                    Image = GetKittyImageURL()
                };
            }
            else
            {
                AudioAppsChannelDataContext.OnLoad(false);
            }
        }

        public string GetKittyImageURL()
        {
            // Reads the shared ApplicationSetting instance, so CurrentDevice must be set before
            // this runs.
            var device = ApplicationSetting._instance.CurrentDevice;
            // Builds a WPF pack URI into a per-edition resource assembly, using the edition id in
            // both the assembly name and the image file name. For Edition_ID 7 the result ends
            // with _1313_7.Resources;component/Images/1313_7_0.png.
            var resourceUrl = String.Format("pack://application:,,,/Ixtelin.Synapse3_1313_{0}.Resources;component/Images/1313_{1}_0.png", device.Edition_ID, device.Edition_ID);
            return resourceUrl;
        }

        private void LoadBoostControls()
        {
            // Bass boost, normalization and voice clarity each follow the same create-once,
            // OnLoad-afterwards pattern.
            if (BassBosstDataContext == null)
            {
                BassBosstDataContext = new SoundBassBoostVM();
            }
            else
            {
                BassBosstDataContext.OnLoad();
            }
            if (SoundNormalizationDataContext == null)
            {
                SoundNormalizationDataContext = new SoundNormalizationControlVM();
            }
            else
            {
                soundNormalizationDataContext.OnLoad();
            }
            if (VoiceClarityDataContext == null)
            {
                VoiceClarityDataContext = new VoiceClarityVM();
            }
            else
            {
                VoiceClarityDataContext.OnLoad();
            }
        }
        private void LoadMicControls()
        {
            if (MicVolumeDataContext == null)
            {
                MicVolumeDataContext = new MicVolumeControlVM();
            }
            else
            {
                MicVolumeDataContext.OnLoad();
            }
            if (MicEnhacementsDataContext == null)
            {
                // The microphone enhancements view model gets active noise cancellation shown and
                // ambient noise reduction hidden. This visibility is fixed at creation, because
                // later visits only call OnLoad.
                MicEnhacementsDataContext = new MicEnhacementControlsVM(
                    new VisibilityHelper() {
                        ActiveNoiseCancellationVisibility = Visibility.Visible,
                        MicAmbientNoiseReductionVisibility = Visibility.Collapsed });
            }
            else
            {
                MicEnhacementsDataContext.OnLoad();
            }
            if (MicSidetoneDataContext == null)
            {
                MicSidetoneDataContext = new MicSidetoneControlVM();
            }
            else
            {
                MicSidetoneDataContext.OnLoad();
            }
        }
        private void LoadAudioControls()
        {
            if (VolumeControlDataContext == null)
            {
                VolumeControlDataContext = new VolumeControlVM();
            }
            else
            {
                VolumeControlDataContext.OnLoad();
            }

            // Unlike the volume control, the spatial demo and audio properties view models are
            // created once and not reloaded on later visits.
            if (AudioSpatialDemoControlDataContext == null)
            {
                var audioFilePlayer = new AudioFilePlayer();
                AudioSpatialDemoControlDataContext = new Ixtelin.Synapse3.AudioSpatialDemoControlViewModel.AudioSpatialDemoControlViewModel(audioFilePlayer, false);
            }

            if (AudioPropertiesDataContext == null)
            {
                AudioPropertiesDataContext = new AudioPropertiesControlVM();
            }
        }
        private void LoadEQControls()
        {
            if (EqualizerDataContext == null)
            {
                //By default, customs eq bands should be visible
                EqualizerDataContext = new EqualizerControlVM()
                {
                    IsCustomBandsVisible = true
                };
            }
            else
            {
                EqualizerDataContext.OnLoad();
            }
        }
        private void LoadPowerSavingControls()
        {
            if (PowerSavingDataContext == null)
            {
                PowerSavingDataContext = new PowerSavingControlVM();
            }
            else
            {
                PowerSavingDataContext.OnLoad();
            }
        }
        private void LoadLightingControls()
        {
            // Brightness and lighting instances come from their lazy getters. The cosplay effects
            // view model is created on the first visit and reloaded with OnLoad after that.
            if (BrightnessDataContext == null)
            {
                BrightnessDataContext = new BrightnessModel();
            }
            if (LightingDataContext == null)
            {
                LightingDataContext = new LightingModel();
            }
            if (CosplayModeLightingEffectsDataContext == null)
            {
                CosplayModeLightingEffectsDataContext = new CosplayModeLightingEffectsVM();
            }
            else
            {
                CosplayModeLightingEffectsDataContext.OnLoad();
            }
        }

        public void StartApplicationInstallationCheck()
        {
            // Created only once, so repeated calls do nothing.
            if (ApplicationDataContext == null)
            {
                // Combining the assembly file path with ..\ and normalizing it yields the
                // assembly's directory with a trailing backslash. That backslash is trimmed before
                // the JSON file name is appended.
                var applicationDetailsPath = Path.GetFullPath(Path.Combine(Assembly.GetExecutingAssembly().Location, @"..\")).TrimEnd('\\') + "/TwitchApplicationDetails.json";
                ApplicationDataContext = new ApplicationVM(applicationDetailsPath);
            }
        }

        public void LanguageChanged()
        {
            // Only the equalizer is reloaded on a language change, and only if its tab has been
            // visited.
            if (EqualizerDataContext != null)
            {
                EqualizerDataContext.OnLoad();
            }
        }
        #endregion

        #region Commands Implemenataion
        private void Unloaded(object obj)
        {
            deviceEventsClient.OnProfileChanged -= DeviceEventsClient_OnProfileChanged;
            // Disposing and nulling the client makes ReloadProfiles skip its work afterwards.
            profileControllerClient?.Dispose();
            profileControllerClient = null;

            // Each created child is unloaded, and then its field is cleared so that revisiting its
            // tab creates a fresh instance. The volume, spatial demo, audio properties,
            // brightness, lighting, cosplay effects and application view models are kept; the
            // cosplay one is unloaded but reused, so its next visit calls OnLoad.
            audioCalibrationDataContext?.Unload();
            micVolumeDataContext?.Unload();
            micSidetoneDataContext?.Unload();
            _powerSavingDataContext?.Unload();
            bassBosstDataContext?.Unload();
            voiceClarityDataContext?.Unload();
            soundNormalizationDataContext?.Unload();
            micEnhacementsDataContext?.Unload();
            EqualizerDataContext?.Unload();
            audioAppsChannelDataContext?.Unload();
            CosplayModeLightingEffectsDataContext?.Unload();
            // Only the equalizer is cleared through its property. The other fields are set
            // directly, so no change notification is raised for them.
            EqualizerDataContext = null;
            audioCalibrationDataContext = null;
            micVolumeDataContext = null;
            micSidetoneDataContext = null;
            _powerSavingDataContext = null;
            bassBosstDataContext = null;
            voiceClarityDataContext = null;
            soundNormalizationDataContext = null;
            micEnhacementsDataContext = null;
            EqualizerDataContext = null;
            audioAppsChannelDataContext = null;
        }
        private void LoadProfiles()
        {
            // Shown here and hidden inside the UI action once the list is built.
            SetBusyAnimationVisibility(true);
            var deviceInfo = ApplicationSetting.GetApplicationSettingInstance().CurrentDevice;
            // Both service calls finish before the list is touched.
            List<Profile> profileList = profileControllerClient.GetProfilesByDeviceHandle(deviceInfo.Handle);
            var activeProfile = profileControllerClient.GetActiveProfileByDeviceHandle(deviceInfo.Handle);

            // Send blocks until the action has run, so the check below sees the selection made
            // inside it.
            PutOnUiThread(() =>
            {
                foreach (Profile profile in profileList)
                {
                    var kittyProfile = new KittyProfile(profile);
                    GetProfileList.Add(kittyProfile);
                }

                // The sorted result is assigned back through the property so that bindings get a
                // change notification.
                GetProfileList = ProfileComparer.Sort(GetProfileList);
                // If no listed profile matches the active profile's id, FirstOrDefault gives null
                // and the setter keeps the earlier selection. On the first load, that earlier
                // selection is the constructor's placeholder.
                SelectedProfile = GetProfileList.FirstOrDefault(t => t.DeviceProfile.ProfileId == activeProfile.ProfileId);
                SetBusyAnimationVisibility(false);
            });
            
            if (SelectedProfile != null)
            {
                // Records the selection as the application-wide active profile. On the first load
                // isLoading is still true, so SelectedProfileChanged has not done this.
                ApplicationSetting._instance.ActiveProfile = SelectedProfile.DeviceProfile;
            }
        }
        public void ReloadProfiles()
        {
            var basic = ApplicationSetting.GetApplicationSettingInstance().IsBasicMode;
            // Skipped in basic mode and after Unloaded has dropped the client.
            if (!basic && profileControllerClient != null)
            {
                        SetBusyAnimationVisibility(true);
                        
                var deviceInfo = ApplicationSetting.GetApplicationSettingInstance().CurrentDevice;
                List<Profile> profileList = profileControllerClient.GetProfilesByDeviceHandle(deviceInfo.Handle);
                var activeProfile = profileControllerClient.GetActiveProfileByDeviceHandle(deviceInfo.Handle);

                PutOnUiThread(() =>
                        {
                            // Only profiles not already in the list are added. Except compares
                            // Profile objects with their default equality comparer, so what counts
                            // as already present depends on Profile's Equals. Existing entries are
                            // neither updated nor removed.
                            foreach (Profile profile in profileList.Except(GetProfileList.Select(x=>x.DeviceProfile)).ToList())
                            {
                                var kittyProfile = new KittyProfile(profile);
                                GetProfileList.Add(kittyProfile);
                            }

                            GetProfileList = ProfileComparer.Sort(GetProfileList);
                            // Once loading is over, the busy indicator shown above is hidden by
                            // the setter: the else branch handles an unchanged selection and
                            // SelectedProfileChanged handles a new one.
                            SelectedProfile = GetProfileList.FirstOrDefault(t => t.DeviceProfile.ProfileId == activeProfile.ProfileId);
                });
                
                if (SelectedProfile != null)
                {
                    ApplicationSetting._instance.ActiveProfile = SelectedProfile.DeviceProfile;
                }
            }
        }
        /// <summary>
        /// This method is sending the profile change notification to server.
        /// </summary>
        public void SelectedProfileChanged()
        {
            SetBusyAnimationVisibility(true);
            
            // Each early return hides the busy indicator again so that it is not left visible.
            if (SelectedProfile == null)
            {
                SetBusyAnimationVisibility(false);
                return;
            }
            // A profile whose name is null or empty is neither recorded as active nor sent to the
            // service.
            if (SelectedProfile != null && SelectedProfile.DeviceProfile != null && string.IsNullOrEmpty(SelectedProfile.DeviceProfile.Name))
            {
                SetBusyAnimationVisibility(false);
                return;
            }
            // The profile is recorded and sent to the service first, and only then are the current
            // tab's child view models created or refreshed.
            ApplicationSetting._instance.ActiveProfile = this.SelectedProfile.DeviceProfile;
            profileControllerClient.Set(SelectedProfile.DeviceProfile);
            LoadControlsForSelectedTab();
            SetBusyAnimationVisibility(false);
        }
        private void AddProfile(Object obj)
        {
            // Runs on a thread-pool task. Service calls happen there, and list changes go through
            // PutOnUiThread.
            Task.Run(() =>
            {
                SetBusyAnimationVisibility(true);
                Device device = ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.ConvertDevice();
                Profile profile = profileControllerClient.Add(device);
                // If the returned profile has a null or empty name, the add stops without touching
                // the list.
                if (string.IsNullOrEmpty(profile.Name))
                {
                    SetBusyAnimationVisibility(false);
                    return;
                }
                var kittyProfile = new KittyProfile(profile);
                PutOnUiThread(() =>
                {
                    GetProfileList.Add(kittyProfile);
                    GetProfileList = ProfileComparer.Sort(GetProfileList);
                });
                // Assigned on the worker thread after the list update. Because the ProfileId is
                // new, once loading is over the setter runs SelectedProfileChanged on this thread,
                // which sends the profile to the service and hides the busy indicator.
                SelectedProfile = kittyProfile;
            });
        }
        private void DeleteProfile(Object obj)
        {
            Task.Run(() =>
            {
                SetBusyAnimationVisibility(true);
                // Captured first so that the later removal targets the deleted profile even after
                // the selection has moved.
                var profileToBeDeleted = SelectedProfile;
                if (!profileControllerClient.Delete(profileToBeDeleted.DeviceProfile))
                {
                    SetBusyAnimationVisibility(false);
                    return;
                }
                Device device = ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.ConvertDevice();
                var activeProfile = profileControllerClient.GetActiveProfileByDeviceHandle(device.Handle);
                // If the active profile returned after the delete has a null or empty name, the
                // list and selection are left as they are.
                if (string.IsNullOrEmpty(activeProfile.Name))
                {
                    SetBusyAnimationVisibility(false);
                    return;
                }
                PutOnUiThread(() =>
                {
                    // The selection moves to the service's new active profile before the deleted
                    // entry leaves the list. With a different ProfileId, the setter runs
                    // SelectedProfileChanged, which hides the busy indicator.
                    SelectedProfile = GetProfileList.FirstOrDefault(t => t.DeviceProfile.ProfileId == activeProfile.ProfileId);
                    GetProfileList.Remove(profileToBeDeleted);
                    GetProfileList = ProfileComparer.Sort(GetProfileList);
                });
            });
        }

        private void DuplicateProfile(Object obj)
        {
            Task.Run(() =>
            {
                SetBusyAnimationVisibility(true);
                var profile = SelectedProfile.DeviceProfile;
                // A selection without a device profile stops here.
                if (profile == null)
                {
                    SetBusyAnimationVisibility(false);
                    return;
                }
                // The copy returned by the service is added, sorted and selected the same way as
                // in AddProfile, without a name check.
                var duplicatedProfile = profileControllerClient.Duplicate(profile);
                var kittyProfile = new KittyProfile(duplicatedProfile);
                PutOnUiThread(() =>
                {
                    GetProfileList.Add(kittyProfile);
                    GetProfileList = ProfileComparer.Sort(GetProfileList);
                });
                SelectedProfile = kittyProfile;
            });
        }

        private void RenameProfile(Object obj)
        {
            Task.Run(() =>
            {
                SetBusyAnimationVisibility(true);
                // The command parameter must be a string. The name is trimmed, so " Game " becomes
                // "Game".
                var newName = (obj as string).Trim();
                // Rejected when the trimmed name is empty, when IsEscapeKey is set, or when a
                // listed profile already has exactly that name. string.Equals here is ordinal and
                // case-sensitive, so "game" does not clash with "Game".
                if (string.IsNullOrEmpty(newName) || IsEscapeKey || GetProfileList.FirstOrDefault(p => p.DeviceProfile.Name.Equals(newName)) != null)
                {
                    IsEscapeKey = false;
                    SetBusyAnimationVisibility(false);
                    return;
                }
                var profileToBeRenamed = SelectedProfile;
                // Both local name fields are updated before the service call.
                profileToBeRenamed.DeviceProfile.Name = newName;
                profileToBeRenamed.ProfileNameLocal = newName;
                if (!profileControllerClient.Rename(profileToBeRenamed.DeviceProfile))
                {
                    SetBusyAnimationVisibility(false);
                    return;
                }
                PutOnUiThread(() =>
                {
                    GetProfileList = ProfileComparer.Sort(GetProfileList);
                    // The renamed profile keeps its ProfileId, so the setter takes its else branch
                    // and only hides the busy indicator instead of sending the profile again.
                    SelectedProfile = GetProfileList.FirstOrDefault(t => t.DeviceProfile.ProfileId == profileToBeRenamed.DeviceProfile.ProfileId);
                });
                IsEscapeKey = false;
            });
        }

        private void DeviceEventsClient_OnProfileChanged(Device device, Guid guid)
        {
            // Invoke runs the selection on the application dispatcher and waits for it to finish.
            Application.Current.Dispatcher.Invoke(() =>
            {
                // An unknown guid gives null, which the setter ignores. The guid of the current
                // selection also leaves the selection unchanged and only hides the busy indicator.
                SelectedProfile = GetProfileList.FirstOrDefault(t => t.DeviceProfile.ProfileId == guid);            
            });
        }
        #endregion

        #region other Private Functions
        public void SetBusyCheckBox(CheckBox busyCheckbox)
        {
            _busyCheckBox = busyCheckbox;
        }
        private void SetBusyAnimationVisibility(bool showBusyAnmination)
        {
            //Allow method to execute if and only if data is available for both
            if (_uiContext != null && _busyCheckBox != null)
            {
                // Send blocks the calling thread until the UI thread has changed the visibility,
                // so show and hide calls take effect in the order they were made.
                _uiContext.Send(delegate (Object t)
                {
                    _busyCheckBox.Visibility = showBusyAnmination ? Visibility.Visible : Visibility.Collapsed;
                }, null);
            }
        }

        private void PutOnUiThread(Action action)
        {
            if (_uiContext == null)
            {
                // Without a context, the action runs on the caller's thread.
                action();
            }
            else
            {
                // Send is synchronous, so when this returns the caller can rely on the list and
                // selection being updated.
                _uiContext.Send(delegate (Object t)
                {
                    action();            
                }, null);
            }
        }
        #endregion
    }
}
