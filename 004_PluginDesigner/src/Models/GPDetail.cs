/*
 * Describes a plugin and its current mode for binding: name, icon, mode name and type, link,
 * video, DIP and EID text, version, description, setup text and five Ep strings. The long
 * constructor fills every backing field directly, so building an object raises no notifications;
 * later changes made through the setters do. HasBeenEdited is the exception: it is a plain
 * auto-property that raises no notification, so a binding to it doesn't refresh when it changes.
 */
using SimpleWPF.Components;

namespace PluginDesigner.Models
{

    public class GPDetail : ObservableObject
    {
        private string _gpName;
        private string _gpIcon;
        private string _modeName;
        private string _modeType;
        private string _linkedTo;
        private bool _firstLoaded;
        private string _gpVideo;
        private string _dIP;
        private string _eID;
        private string _pluginVersion;
        private string _pluginDescription;
        private string _pluginSetup;
        private string _ep1;
        private string _ep2;
        private string _ep3;
        private string _ep4;
        private string _ep5;

        /// <summary>
        /// Leaves every string null and FirstLoaded false, ready to be filled property by property.
        /// </summary>
        public GPDetail(){}

        /// <summary>
        /// Arguments are positional, and all but daFirstLoaded are strings, so two swapped strings
        /// still compile and land in the wrong properties. daLinkedTo comes fifth, before
        /// daFirstLoaded, which is not the order in which the properties are declared.
        /// </summary>
        public GPDetail(string daGPName, string daGPIcon, string daModeName, string daModeType, 
            string daLinkedTo, bool daFirstLoaded, string daGPVideo, string daDIP, string daEID,
            string daPluginVersion, string daPluginDescription, string daPluginSetup, 
            string daEp1, string daEp2, string daEp3, string daEp4, string daEp5)
        {
            _gpName          = daGPName;
            _gpIcon          = daGPIcon;
            _modeName        = daModeName;
            _modeType        = daModeType;
            _linkedTo        = daLinkedTo;
            _firstLoaded     = daFirstLoaded;
            _gpVideo         = daGPVideo;
            _dIP             = daDIP;
            _eID             = daEID;
            _pluginVersion   = daPluginVersion;
            _pluginDescription = daPluginDescription;
            _pluginSetup     = daPluginSetup;
            _ep1             = daEp1;
            _ep2             = daEp2;
            _ep3             = daEp3;
            _ep4             = daEp4;
            _ep5             = daEp5;
        }

        /// <summary>
        /// Each setter goes through OnPropertyChanged, so bindings see changes made after
        /// construction.
        /// </summary>
        public string GPName
        {
            get { return _gpName; }
            set
            {
                this.OnPropertyChanged(ref _gpName, value);
            }
        }
        public string GPIcon
        {
            get { return _gpIcon; }
            set
            {
                this.OnPropertyChanged(ref _gpIcon, value);
            }
        }

        public string ModeName
        {
            get { return _modeName; }
            set
            {
                this.OnPropertyChanged(ref _modeName, value);
            }
        }

        public string ModeType
        {
            get { return _modeType; }
            set
            {
                this.OnPropertyChanged(ref _modeType, value);
            }
        }

        public bool FirstLoaded
        {
            get { return _firstLoaded; }
            set
            {
                this.OnPropertyChanged(ref _firstLoaded, value);
            }
        }

        /// <summary>Set while the mode's commands differ from its file; a reset clears it.</summary>
        public bool HasBeenEdited { get; set; }
      
        public string LinkedTo
        {
            get { return _linkedTo; }
            set
            {
                this.OnPropertyChanged(ref _linkedTo, value);
            }
        }

        public string GPVideo
        {
            get { return _gpVideo; }
            set
            {
                this.OnPropertyChanged(ref _gpVideo, value);
            }
        }

        public string DIP
        {
            get { return _dIP; }
            set
            {
                this.OnPropertyChanged(ref _dIP, value);
            }
        }

        public string EID
        {
            get { return _eID; }
            set
            {
                this.OnPropertyChanged(ref _eID, value);
            }
        }

        public string PluginVersion
        {
            get { return _pluginVersion; }
            set
            {
                this.OnPropertyChanged(ref _pluginVersion, value);
            }
        }

        public string PluginDescription
        {
            get { return _pluginDescription; }
            set
            {
                this.OnPropertyChanged(ref _pluginDescription, value);
            }
        }

        public string PluginSetup
        {
            get { return _pluginSetup; }
            set
            {
                this.OnPropertyChanged(ref _pluginSetup, value);
            }
        }

        /// <summary>
        /// Ep1 to Ep5 are five independent strings with no shared handling here, and each one can
        /// be null.
        /// </summary>
        public string Ep1
        {
            get { return _ep1; }
            set
            {
                this.OnPropertyChanged(ref _ep1, value);
            }
        }

        public string Ep2
        {
            get { return _ep2; }
            set
            {
                this.OnPropertyChanged(ref _ep2, value);
            }
        }

        public string Ep3
        {
            get { return _ep3; }
            set
            {
                this.OnPropertyChanged(ref _ep3, value);
            }
        }
        
        public string Ep4
        {
            get { return _ep4; }
            set
            {
                this.OnPropertyChanged(ref _ep4, value);
            }
        }

        public string Ep5
        {
            get { return _ep5; }
            set
            {
                this.OnPropertyChanged(ref _ep5, value);
            }
        }
    }
}
