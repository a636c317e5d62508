/*
 * Defines five bindable record types: SubmitDetail, IPUDetail, IPDetail, GPDetail and ModeModel.
 * Each is a set of properties whose setters go through ObservableObject's OnPropertyChanged. The
 * full constructors assign backing fields directly, so values given at construction skip that
 * helper while later assignments use it. The parameterless constructors leave every string null
 * and every bool false. GPDetail mirrors the XML entry that DataService reads and writes, with
 * each of its seventeen properties stored under an attribute of the same name.
 */
using SimpleWPF.Components;

namespace PluginManager.Models
{
    public class SubmitDetail : ObservableObject
    {
        /// <summary>
        /// Leaves all five strings null, for callers that fill the properties one by one.
        /// </summary>
        public SubmitDetail() { }
        /// <summary>
        /// Writes the fields directly, so OnPropertyChanged is not called for any of these five
        /// values.
        /// </summary>
        public SubmitDetail(string daHandle, string daEmail, string daMadeFor, string daPluginName, string daPluginDescription)
        {
            _Handle = daHandle;
            _Email = daEmail;
            _MadeFor = daMadeFor;
            _PluginName = daPluginName;
            _PluginDescription = daPluginDescription;
        }
        private string _Handle;
        public string Handle
        {
            get { return _Handle; }
            set { OnPropertyChanged(ref _Handle, value, nameof(Handle)); }
        }

        private string _Email;
        public string Email
        {
            get { return _Email; }
            set { OnPropertyChanged(ref _Email, value, nameof(Email)); }
        }
        private string _PluginDescription;
        public string PluginDescription
        {
            get { return _PluginDescription; }
            set { OnPropertyChanged(ref _PluginDescription, value, nameof(PluginDescription)); }
        }
        private string _MadeFor ;
        public string MadeFor 
        {
            get { return _MadeFor; }
            set { OnPropertyChanged(ref _MadeFor, value, nameof(MadeFor)); }
        }        
        
        private string _PluginName;
        public string PluginName
        {
            get { return _PluginName; }
            set { OnPropertyChanged(ref _PluginName, value, nameof(PluginName)); }
        }
    }

    /// <summary>
    /// Carries only a name and a version. The constructor's daName lands in GPName.
    /// </summary>
    public class IPUDetail : ObservableObject
    {
        public IPUDetail() { }
        public IPUDetail(
            string daName,
            string daVersion)
        {
            _GPName = daName;
            _PluginVersion = daVersion;
        }

        private string _GPName;
        public string GPName
        {
            get { return _GPName; }
            set { OnPropertyChanged(ref _GPName, value, nameof(GPName)); }
        }

        private string _PluginVersion;
        public string PluginVersion
        {
            get { return _PluginVersion; }
            set { OnPropertyChanged(ref _PluginVersion, value, nameof(PluginVersion)); }
        }
    }

    /// <summary>
    /// Constructor parameter names differ from the properties they fill. daName goes to GPName,
    /// daPluginIcon to GPIcon and daPluginDesc to PluginDescription, and daE1 to daE5 map in order
    /// to E1 to E5.
    /// </summary>
    public class IPDetail : ObservableObject
    {
        public IPDetail() { }
        public IPDetail(
            string daName,
            string daAuthor,
            string daVersion,
            string daPluginS3Location, 
            string daPluginIcon,
            string daPluginDesc,
            string daE1,
            string daE2,
            string daE3,
            string daE4,
            string daE5)
        {
            _GPName = daName;
            _Author = daAuthor;
            _PluginVersion = daVersion;
            _PluginS3Location = daPluginS3Location;
            _GPIcon = daPluginIcon;
            _PluginDescription = daPluginDesc;
            _E1 = daE1;
            _E2 = daE2;
            _E3 = daE3;
            _E4 = daE4;
            _E5 = daE5;
        }
        private string _GPName;
        public string GPName
        {
            get { return _GPName; }
            set { OnPropertyChanged(ref _GPName, value, nameof(GPName)); }
        }

        private string _GPIcon;
        public string GPIcon
        {
            get { return _GPIcon; }
            set { OnPropertyChanged(ref _GPIcon, value, nameof(GPIcon)); }
        }

        private string _Author;
        public string Author
        {
            get { return _Author; }
            set { OnPropertyChanged(ref _Author, value, nameof(Author)); }
        }

        private string _PluginDescription;
        public string PluginDescription
        {
            get { return _PluginDescription; }
            set { OnPropertyChanged(ref _PluginDescription, value, nameof(PluginDescription)); }
        }

        private string _PluginVersion;
        public string PluginVersion
        {
            get { return _PluginVersion; }
            set { OnPropertyChanged(ref _PluginVersion, value, nameof(PluginVersion)); }
        }
        
        /// <summary>
        /// Stored as the given string, with no check of its form.
        /// </summary>
        private string _PluginS3Location;
        public string PluginS3Location
        {
            get { return _PluginS3Location; }
            set { OnPropertyChanged(ref _PluginS3Location, value, nameof(PluginS3Location)); }
        }                
        private string _E1;
        public string E1
        {
            get { return _E1; }
            set { OnPropertyChanged(ref _E1, value, nameof(E1)); }
        }
        private string _E2;
        public string E2
        {
            get { return _E2; }
            set { OnPropertyChanged(ref _E2, value, nameof(E2)); }
        }
        private string _E3;
        public string E3
        {
            get { return _E3; }
            set { OnPropertyChanged(ref _E3, value, nameof(E3)); }
        }
        private string _E4;
        public string E4
        {
            get { return _E4; }
            set { OnPropertyChanged(ref _E4, value, nameof(E4)); }
        }
        private string _E5;
        public string E5
        {
            get { return _E5; }
            set { OnPropertyChanged(ref _E5, value, nameof(E5)); }
        }
    }

    /// <summary>
    /// One plugin entry. GetGPDetails fills it from an element's attributes and prefixes GPIcon
    /// with AppData.daPath. SaveNewModeXml writes it back with GPIcon cut down to GPName plus the
    /// file name. As a result, the in-memory GPIcon carries the daPath prefix and the stored one
    /// does not.
    /// </summary>
    public class GPDetail : ObservableObject
    {
        public GPDetail() { }
        /// <summary>
        /// Parameter order puts daLinkedTo before daFirstLoaded, which is the reverse of the
        /// property declarations below. Positional callers must follow this order. Apart from the
        /// bool, every parameter is a string, so swapped string arguments still compile.
        /// </summary>
        public GPDetail(
            string daGPName,
            string daGPIcon,
            string daModeName,
            string daModeType,
            string daLinkedTo,
            bool daFirstLoaded,
            string daGPVideo,
            string daDIP,
            string daEID,
            string daPluginVersion,
            string daPluginDescription,
            string daPluginSetup,
            string daEp1,
            string daEp2,
            string daEp3,
            string daEp4,
            string daEp5)
        {
            // Fields are set directly, so OnPropertyChanged is not called for any of the seventeen
            // values passed in.
            _GPName = daGPName;
            _GPIcon = daGPIcon;
            _ModeName = daModeName;
            _ModeType = daModeType;
            _LinkedTo = daLinkedTo;
            _FirstLoaded = daFirstLoaded;
            _GPVideo = daGPVideo;
            _DIP = daDIP;
            _EID = daEID;
            _PluginVersion = daPluginVersion;
            _PluginDescription = daPluginDescription;
            _PluginSetup = daPluginSetup;
            _Ep1 = daEp1;
            _Ep2 = daEp2;
            _Ep3 = daEp3;
            _Ep4 = daEp4;
            _Ep5 = daEp5;
        }
        private string _GPName;
        public string GPName
        {
            get { return _GPName; }
            set { OnPropertyChanged(ref _GPName, value, nameof(GPName)); }
        }

        private string _GPIcon;
        public string GPIcon
        {
            get { return _GPIcon; }
            set { OnPropertyChanged(ref _GPIcon, value, nameof(GPIcon)); }
        }

        private string _ModeName;
        public string ModeName
        {
            get { return _ModeName; }
            set { OnPropertyChanged(ref _ModeName, value, nameof(ModeName)); }
        }        
        
        private string _ModeType;
        public string ModeType
        {
            get { return _ModeType; }
            set { OnPropertyChanged(ref _ModeType, value, nameof(ModeType)); }
        }
        /// <summary>
        /// FirstLoaded is written to XML with bool.ToString, which gives True or False.
        /// Convert.ToBoolean reads that form back on load.
        /// </summary>
        private bool _FirstLoaded;
        public bool FirstLoaded
        {
            get { return _FirstLoaded; }
            set { OnPropertyChanged(ref _FirstLoaded, value, nameof(FirstLoaded)); }
        }
        private string _LinkedTo;
        public string LinkedTo
        {
            get { return _LinkedTo; }
            set { OnPropertyChanged(ref _LinkedTo, value, nameof(LinkedTo)); }
        }

        private string _GPVideo;
        public string GPVideo
        {
            get { return _GPVideo; }
            set { OnPropertyChanged(ref _GPVideo, value, nameof(GPVideo)); }
        }

        private string _DIP;
        public string DIP
        {
            get { return _DIP; }
            set { OnPropertyChanged(ref _DIP, value, nameof(DIP)); }
        }
        private string _EID;
        public string EID
        {
            get { return _EID; }
            set { OnPropertyChanged(ref _EID, value, nameof(EID)); }
        }
        private string _PluginVersion;
        public string PluginVersion
        {
            get { return _PluginVersion; }
            set { OnPropertyChanged(ref _PluginVersion, value, nameof(PluginVersion)); }
        }

        private string _PluginDescription;
        public string PluginDescription
        {
            get { return _PluginDescription; }
            set { OnPropertyChanged(ref _PluginDescription, value, nameof(PluginDescription)); }
        }

        private string _PluginSetup;
        public string PluginSetup
        {
            get { return _PluginSetup; }
            set { OnPropertyChanged(ref _PluginSetup, value, nameof(PluginSetup)); }
        }
        /// <summary>
        /// Ep1 to Ep5 are five independent strings, each read and written as its own attribute.
        /// Nothing requires them to be filled in order.
        /// </summary>
        private string _Ep1;
        public string Ep1
        {
            get { return _Ep1; }
            set { OnPropertyChanged(ref _Ep1, value, nameof(Ep1)); }
        }
        private string _Ep2;
        public string Ep2
        {
            get { return _Ep2; }
            set { OnPropertyChanged(ref _Ep2, value, nameof(Ep2)); }
        }
        private string _Ep3;
        public string Ep3
        {
            get { return _Ep3; }
            set { OnPropertyChanged(ref _Ep3, value, nameof(Ep3)); }
        }
        private string _Ep4;
        public string Ep4
        {
            get { return _Ep4; }
            set { OnPropertyChanged(ref _Ep4, value, nameof(Ep4)); }
        }
        private string _Ep5;
        public string Ep5
        {
            get { return _Ep5; }
            set { OnPropertyChanged(ref _Ep5, value, nameof(Ep5)); }
        }
    }
    /// <summary>
    /// Wraps a single ModeType string and holds no link to GPDetail.ModeType.
    /// </summary>
    public class ModeModel : ObservableObject
    {
        private string _ModeType;
        public string ModeType
        {
            get { return _ModeType; }
            set { OnPropertyChanged(ref _ModeType, value, nameof(ModeType)); }
        }
    }
}
