/*
 * Defines GPDetail, a bindable record of seventeen values: sixteen strings and one bool. It uses
 * the same backing-field pattern as the other models, with each setter passing its field by
 * reference to ObservableObject.OnPropertyChanged. Instances come either empty from the
 * parameterless constructor or fully filled from the positional one.
 */
namespace DalteviaUpdater.Models
{
    using SimpleWPF.Components;

    public class GPDetail : ObservableObject
    {
        private string _gPName;
        public string GPName
        {
            get { return _gPName; }
            set { OnPropertyChanged(ref _gPName, value); }
        }


        private string _gPIcon;
        public string GPIcon
        {
            get { return _gPIcon; }
            set { OnPropertyChanged(ref _gPIcon, value); }
        }


        private string _modeName;
        public string ModeName
        {
            get { return _modeName; }
            set { OnPropertyChanged(ref _modeName, value); }
        }


        private string _modeType;
        public string ModeType
        {
            get { return _modeType; }
            set { OnPropertyChanged(ref _modeType, value); }
        }


        /// <summary>
        /// FirstLoaded is the only value that is not a string, and it defaults to false.
        /// </summary>
        private bool _firstLoaded;
        public bool FirstLoaded
        {
            get { return _firstLoaded; }
            set { OnPropertyChanged(ref _firstLoaded, value); }
        }


        private string _linkedTo;
        public string LinkedTo
        {
            get { return _linkedTo; }
            set { OnPropertyChanged(ref _linkedTo, value); }
        }


        private string _gPVideo;
        public string GPVideo
        {
            get { return _gPVideo; }
            set { OnPropertyChanged(ref _gPVideo, value); }
        }


        private string _dIP;
        public string DIP
        {
            get { return _dIP; }
            set { OnPropertyChanged(ref _dIP, value); }
        }


        private string _eID;
        public string EID
        {
            get { return _eID; }
            set { OnPropertyChanged(ref _eID, value); }
        }

        private string _pluginVersion;
        public string PluginVersion
        {
            get { return _pluginVersion; }
            set { OnPropertyChanged(ref _pluginVersion, value); }
        }

        private string _pluginDescription;
        public string PluginDescription
        {
            get { return _pluginDescription; }
            set { OnPropertyChanged(ref _pluginDescription, value); }
        }

        private string _pluginSetup;
        public string PluginSetup
        {
            get { return _pluginSetup; }
            set { OnPropertyChanged(ref _pluginSetup, value); }
        }

        /// <summary>
        /// Ep1 to Ep5 are five separate string slots; nothing orders or validates them.
        /// </summary>
        private string _ep1;
        public string Ep1
        {
            get { return _ep1; }
            set { OnPropertyChanged(ref _ep1, value); }
        }

        private string _ep2;
        public string Ep2
        {
            get { return _ep2; }
            set { OnPropertyChanged(ref _ep2, value); }
        }

        private string _ep3;
        public string Ep3
        {
            get { return _ep3; }
            set { OnPropertyChanged(ref _ep3, value); }
        }

        private string _ep4;
        public string Ep4
        {
            get { return _ep4; }
            set { OnPropertyChanged(ref _ep4, value); }
        }

        private string _ep5;
        public string Ep5
        {
            get { return _ep5; }
            set { OnPropertyChanged(ref _ep5, value); }
        }

        /// <summary>
        /// Leaves every string null and FirstLoaded false, for callers that fill the properties
        /// afterwards.
        /// </summary>
        public GPDetail()
        {

        }

        /// <summary>
        /// The parameters are not in declaration order: daLinkedTo comes before daFirstLoaded.
        /// Every other parameter is a string, so swapping two string arguments still compiles and
        /// stores the values in the wrong properties.
        /// </summary>
        public GPDetail(string daGPName, string daGPIcon, string daModeName, string daModeType, string daLinkedTo, bool daFirstLoaded, string daGPVideo, string daDIP,
            string daEID, string daPluginVersion, string daPluginDescription, string daPluginSetup, string daEp1, string daEp2, string daEp3, string daEp4, string daEp5)
        {
            // Assigns the backing fields directly, so no PropertyChanged is raised during
            // construction.
            _gPName = daGPName;
            _gPIcon = daGPIcon;
            _modeName = daModeName;
            _modeType = daModeType;
            _linkedTo = daLinkedTo;
            _firstLoaded = daFirstLoaded;
            _gPVideo = daGPVideo;
            _dIP = daDIP;
            _eID = daEID;
            _pluginVersion = daPluginVersion;
            _pluginDescription = daPluginDescription;
            _pluginSetup = daPluginSetup;
            _ep1 = daEp1;
            _ep2 = daEp2;
            _ep3 = daEp3;
            _ep4 = daEp4;
            _ep5 = daEp5;
        }
    }


}
