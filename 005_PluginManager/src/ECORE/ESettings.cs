/*
 * Holds the user's application settings as bindable properties and persists them as attributes of
 * one Settings element in an XML file at App.ESettingsFilePath. The constructor picks the startup
 * path. A missing or zero-length file is first filled with hard-coded defaults by
 * CreateDefaultSettings, and then every property is read back through LoadESettings. An existing
 * non-empty file is loaded directly. SaveESettings later writes the current in-memory values back
 * over the whole file. The defaults writer, the loader and the saver all use the same fifty
 * attribute names, so adding a setting means a field, a property, a default, a load line and a
 * save line.
 */
using SimpleWPF.Components;
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Xml;

namespace PluginManager.ECORE
{
    /// <summary>
    /// Derives from ObservableObject, whose OnPropertyChanged helper every setter below calls.
    /// Assigning a property changes memory only; the file on disk changes only when
    /// CreateDefaultSettings or SaveESettings runs.
    /// </summary>
    public class ESettings : ObservableObject
    {
        /// <summary>
        /// Backing fields act0 to act49, one per property, paired by use rather than by name: for
        /// example, act4 backs KeyNumber and act49 backs ODDActive. Pointing two properties at the
        /// same field would make them mirror each other.
        /// </summary>
        private bool act0;
        private bool act1;
        private string act2;
        private string act3;
        private string act4;
        private string act5;
        private string act6;
        private string act7;
        private string act8;
        private string act9;
        private string act10;
        private bool act11;
        private bool act12;
        private string act13;
        private string act14;
        private string act15;
        private string act16;
        private string act17;
        private bool act18;
        private bool act19;
        private int act20;
        private int act21;
        private int act22;
        private string act23;
        private string act24;
        private string act25;
        private bool act26;
        private string act27;
        private string act28;
        private string act29;
        private string act30;
        private string act31;
        private string act32;
        private string act33;
        private string act34;
        private string act35;
        private int act36;
        private bool act37;
        private bool act38;
        private string act39;
        private string act40;
        private string act41;
        private string act42;
        private string act43;
        private string act44;
        private string act45;
        private string act46;
        private string act47;
        private string act48;
        private bool act49;

        /// <summary>
        /// Every property below has this shape. The getter returns its field, and the setter passes
        /// that field by ref, the new value and the property's own name as a string literal to
        /// OnPropertyChanged. Renaming a property therefore also means editing that literal.
        /// </summary>
        public bool DalteviaExpanded
        {
            get { return act0; }
            set { OnPropertyChanged(ref act0, value, ("DalteviaExpanded")); }

        }
        public bool Installed
        {
            get { return act1; }
            set { OnPropertyChanged(ref act1, value, ("Installed")); }
        }

        public string LastActiveMode
        {
            get { return act2; }
            set { OnPropertyChanged(ref act2, value, ("LastActiveMode")); }
        }
        public string LicenseStatus
        {
            get { return act3; }
            set { OnPropertyChanged(ref act3, value, ("LicenseStatus")); }
        }
        /// <summary>
        /// SaveESettings replaces this value whenever it is not exactly the empty string. A
        /// non-empty value read from the file therefore does not survive the next save.
        /// </summary>
        public string KeyNumber
        {
            get { return act4; }
            set { OnPropertyChanged(ref act4, value, ("KeyNumber")); }
        }
        
         public string LastXboxButton
        {
            get { return act5; }
            set { OnPropertyChanged(ref act5, value, ("LastXboxButton")); }
        }

        public string LastControlType
        {
            get { return act6; }
            set { OnPropertyChanged(ref act6, value, ("LastControlType")); }
        }
 
        public string LastJoystickGUID
        {
            get { return act7; }
            set { OnPropertyChanged(ref act7, value, ("LastJoystickGUID")); }
        }

        public string LastJoyButton
        {
            get { return act8; }
            set { OnPropertyChanged(ref act8, value, ("LastJoyButton")); }
        }

        public string DalteviaVersion
        {
            get { return act9; }
            set { OnPropertyChanged(ref act9, value, ("DalteviaVersion")); }
        }

        public string LicKey
        {
            get { return act10; }
            set { OnPropertyChanged(ref act10, value, ("LicKey")); }
        }

        /// <summary>
        /// Bool settings are stored as the text True or False and read back with Convert.ToBoolean.
        /// That call ignores case, turns a missing attribute into false and throws FormatException
        /// on any other text.
        /// </summary>
        public bool SetDone
        {
            get { return act11; }
            set { OnPropertyChanged(ref act11, value, ("SetDone")); }
        }

        public bool HTTCStatus
        {
            get { return act12; }
            set { OnPropertyChanged(ref act12,  value, ("HTTCStatus")); }
        }
        public string HTTCMode
        {
            get { return act13; }
            set { OnPropertyChanged(ref act13, value, ("HTTCMode")); }
        }
        public string HTTCKey1
        {
            get { return act14; }
            set { OnPropertyChanged(ref act14, value, ("HTTCKey1")); }
        }
        public string HTTCKey2
        {
            get { return act15; }
            set { OnPropertyChanged(ref act15, value, ("HTTCKey2")); }
        }
        public string HTTCKey3
        {
            get { return act16; }
            set { OnPropertyChanged(ref act16, value, ("HTTCKey3")); }
        }

        public string PFCKey
        {
            get { return act17; }
            set { OnPropertyChanged(ref act17, value, ("PFCKey")); }
        }

        public bool ShowLastSpknCmd
        {
            get { return act18; }
            set { OnPropertyChanged(ref act18, value, ("ShowLastSpknCmd")); }
        }

        public bool ShowInstructions
        {
            get { return act19; }
            set { OnPropertyChanged(ref act19, value, ("ShowInstructions")); }
        }
        
        /// <summary>
        /// This and the other int settings are parsed with Convert.ToInt32 on load. A missing
        /// attribute yields 0, and non-numeric text throws FormatException out of LoadESettings
        /// and, at startup, out of the constructor.
        /// </summary>
        public int DalteviaVoiceVol
        {
            get { return act20; }
            set { OnPropertyChanged(ref act20, value, ("DalteviaVoiceVol")); }
        }
        
        public int ConfLevel
        {
            get { return act21; }
            set { OnPropertyChanged(ref act21, value, ("ConfLevel")); }
        }

        public int MicVolume
        {
            get { return act22; }
            set { OnPropertyChanged(ref act22, value, ("MicVolume")); }
        }
        
        public string LastAudioInput
        {
            get { return act23; }
            set { OnPropertyChanged(ref act23, value, ("LastAudioInput")); }
        }

        public string LastAudioOutput
        {
            get { return act24; }
            set { OnPropertyChanged(ref act24, value, ("LastAudioOutput")); }
        }

        public string LastSpeechProfile
        {
            get { return act25; }
            set { OnPropertyChanged(ref act25, value, ("LastSpeechProfile")); }
        }

        public bool ActiveOnLoad
        {
            get { return act26; }
            set { OnPropertyChanged(ref act26, value, ("ActiveOnLoad")); }
        }

        public string AppLang
        {
            get { return act27; }
            set { OnPropertyChanged(ref act27, value, ("AppLang")); }
        }

        public string StbyCmd
        {
            get { return act28; }
            set { OnPropertyChanged(ref act28, value, ("StbyCmd")); }
        }
        public string RdyCmd
        {
            get { return act29; }
            set { OnPropertyChanged(ref act29, value, ("RdyCmd")); }
        }

        /// <summary>
        /// Holds a full file path rather than a name. The default is built from VoicePacksDir at
        /// the moment the defaults file is written, so the stored path keeps pointing at that
        /// folder even if the program later runs from elsewhere.
        /// </summary>
        public string StbyCmdMp3
        {
            get { return act30; }
            set { OnPropertyChanged(ref act30, value, ("StbyCmdMp3")); }
        }
        public string RdyCmdMp3
        {
            get { return act31; }
            set { OnPropertyChanged(ref act31, value, ("RdyCmdMp3")); }
        }
        /// <summary>
        /// Kept as raw text of space-separated numbers. Nothing in this class parses or validates
        /// it, so its format is only what the defaults and callers put in.
        /// </summary>
        public string LastScreenPos
        {
            get { return act32; }
            set { OnPropertyChanged(ref act32, value, ("LastScreenPos")); }
        }
        public string LastScreenSize
        {
            get { return act33; }
            set { OnPropertyChanged(ref act33, value, ("LastScreenSize")); }
        }

        public string LastScreenType
        {
            get { return act34; }
            set { OnPropertyChanged(ref act34, value, ("LastScreenType")); }
        }

        public string CurrentAppWindow
        {
            get { return act35; }
            set { OnPropertyChanged(ref act35, value, ("CurrentAppWindow")); }
        }

        /// <summary>
        /// Stored as an int although the file holds text; the default written for it is 200.
        /// </summary>
        public int HTTCReleaseTime
        {
            get { return act36; }
            set { OnPropertyChanged(ref act36, value, ("HTTCReleaseTime")); }
        }

        public bool EULAAccepted
        {
            get { return act37; }
            set { OnPropertyChanged(ref act37, value, ("EULAAccepted")); }
        }

        public bool LastUpdateCheck
        {
            get { return act38; }
            set { OnPropertyChanged(ref act38, value, ("LastUpdateCheck")); }
        }

        //Daltevia variables start:

        public string E1
        {
            // E1 to E10 are plain strings. Their defaults are 50 and 250 for E1 and E2 and empty
            // for the rest, and nothing in this class interprets them.
            get { return act39; }
            set { OnPropertyChanged(ref act39, value, ("E1")); }

        }

        public string E2
        {
            get { return act40; }
            set { OnPropertyChanged(ref act40, value, ("E2")); }
        }

        public string E3
        {
            get { return act41; }
            set { OnPropertyChanged(ref act41, value, ("E3")); }
        }
        public string E4
        {
            get { return act42; }
            set { OnPropertyChanged(ref act42, value, ("E4")); }
        }
        public string E5
        {
            get { return act43; }
            set { OnPropertyChanged(ref act43, value, ("E5")); }
        }

        public string E6
        {
            get { return act44; }
            set { OnPropertyChanged(ref act44, value, ("E6")); }
        }

        public string E7
        {
            get { return act45; }
            set { OnPropertyChanged(ref act45, value, ("E7")); }
        }
        public string E8
        {
            get { return act46; }
            set { OnPropertyChanged(ref act46, value, ("E8")); }
        }

        public string E9
        {
            get { return act47; }
            set { OnPropertyChanged(ref act47, value, ("E9")); }
        }

        public string E10
        {
            get { return act48; }
            set { OnPropertyChanged(ref act48, value, ("E10")); }
        }

        //Daltevia variables END:

        public bool ODDActive
        {
            get { return act49; }
            set { OnPropertyChanged(ref act49, value, ("ODDActive")); }
        }

        //File path and defaults start:
        public string ESettingsFilePath = App.ESettingsFilePath;

        /// <summary>
        /// The voice pack beside the programs: the default ready and standby sounds, and the chosen
        /// ones copied in.
        /// </summary>
        public string VoicePacksDir => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Daltevia Voice Pack");

        public string WavExtension => ".wav";

        /// <summary>
        /// After construction every property has been filled either from the existing file or from
        /// freshly written defaults. Exceptions from loading are not caught here, so a malformed
        /// file makes construction itself throw.
        /// </summary>
        public ESettings()
        {
            // ESettingsFilePath is set by its field initializer, which runs before this
            // constructor body, so the check already sees the real path.
            if (!File.Exists(ESettingsFilePath))
            {
                
                // CreateDefaultSettings catches and drops errors from its writer. If writing
                // fails, the problem surfaces here instead, as an exception from LoadESettings
                // when it cannot read the file.
                CreateDefaultSettings();
                // Pauses the constructing thread for 50 ms after CreateDefaultSettings has already
                // closed its writer, and only then reads the file back.
                System.Threading.Thread.Sleep(50);
                LoadESettings();
            }
            else
            {
                // Reads the whole file just to test for zero length. A file holding only
                // whitespace or broken XML is not empty, so it goes straight to LoadESettings and
                // the parse error propagates.
                if(File.ReadAllText(ESettingsFilePath).Length != 0) 
                { 
                LoadESettings(); 
                }
                else 
                {
                    
                    // XmlWriter.Create inside CreateDefaultSettings overwrites the existing empty
                    // file, so no separate delete is needed before rewriting it.
                    CreateDefaultSettings();
                    System.Threading.Thread.Sleep(50);
                    LoadESettings(); 
                }
            }
        }

        /// <summary>
        /// Writes a complete settings file of fixed defaults, overwriting any file already at
        /// ESettingsFilePath. It then widens access on the App.LocalAppPath folder. It does not set
        /// any property itself; the constructor loads them from the new file right after.
        /// </summary>
        public void CreateDefaultSettings()
        {
            // Creates the settings folder and any missing parents, and does nothing if it already
            // exists. It sits outside the try, so its exceptions reach the caller instead of the
            // empty catch.
            Directory.CreateDirectory(Details.ESettingsDirectory);

            try
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;

                // Creates the file or truncates an existing one. From here on, any exception jumps
                // to the empty catch below, which shows no message, unlike SaveESettings.
                XmlWriter w = XmlWriter.Create(ESettingsFilePath, settings);

                w.WriteStartDocument();
                // The root element name and the two header comments come from Details.
                // LoadESettings skips comments and never checks the root name; it only looks for
                // the Settings element.
                w.WriteStartElement(Details.ESettingsRoot);
                w.WriteComment(Details.ESettingsHeader1);
                w.WriteComment(Details.ESettingsHeader2);

                // Every setting is an attribute of this single element. Attribute order does not
                // matter to LoadESettings, which looks each one up by name.
                w.WriteStartElement("Settings");
                w.WriteAttributeString("LicKey", "");
                w.WriteAttributeString("SetDone", "False");
                w.WriteAttributeString("DalteviaVersion", "3.3.2.0");
                w.WriteAttributeString("HTTCStatus", "True");
                w.WriteAttributeString("HTTCMode", "Hot Mic");
                w.WriteAttributeString("HTTCKey1", "Enter");
                w.WriteAttributeString("HTTCKey2", "");
                w.WriteAttributeString("HTTCKey3", "");
                w.WriteAttributeString("PFCKey", "");
                // Numeric defaults are written as text and parsed with Convert.ToInt32 on load, so
                // they must stay plain integers such as 200 or 66.
                w.WriteAttributeString("HTTCReleaseTime", "200");   
                w.WriteAttributeString("ShowLastSpknCmd", "True");
                w.WriteAttributeString("ShowInstructions", "True");
                w.WriteAttributeString("DalteviaVoiceVol", "66");
                w.WriteAttributeString("ConfLevel", "5");
                w.WriteAttributeString("MicVolume", "100");
                w.WriteAttributeString("LastAudioInput", "");
                w.WriteAttributeString("LastAudioOutput", "");
                w.WriteAttributeString("LastSpeechProfile", "");
                w.WriteAttributeString("ActiveOnLoad", "True");
                w.WriteAttributeString("AppLang", "en-US");
                w.WriteAttributeString("StbyCmd", "Standing by");
                // Both sound defaults combine VoicePacksDir, which is based on the application's
                // base directory, with a fixed mp3 file name, producing absolute paths.
                w.WriteAttributeString("StbyCmdMp3", Path.Combine(VoicePacksDir, "StandingBy.mp3"));
                w.WriteAttributeString("RdyCmd", "Ready");
                w.WriteAttributeString("RdyCmdMp3", Path.Combine(VoicePacksDir, "Ready.mp3"));
                // Four space-separated numbers. In these defaults its last two values match the
                // LastScreenSize default of 1210 720.
                w.WriteAttributeString("LastScreenPos", "100 100 1210 720");
                // Writes whatever KeyNumber holds at this moment. When called from the
                // constructor, no setter has run yet, so it is still the field's default.
                w.WriteAttributeString("KeyNumber", KeyNumber);
                w.WriteAttributeString("LicenseStatus", "Free");
                w.WriteAttributeString("LastScreenSize", "1210 720");
                w.WriteAttributeString("LastScreenType", "Small");
                w.WriteAttributeString("CurrentAppWindow", "0");
                w.WriteAttributeString("ODDActive", "False");
                w.WriteAttributeString("EULAAccepted", "False");
                w.WriteAttributeString("LastUpdateCheck", "True");
                w.WriteAttributeString("LastControlType", "Keyboard");
                w.WriteAttributeString("LastJoystickGUID", "None");
                w.WriteAttributeString("LastJoyButton", "None");
                w.WriteAttributeString("LastXboxButton", "None");
                w.WriteAttributeString("Installed", "False");
                w.WriteAttributeString("LastActiveMode", "Standard");
                w.WriteAttributeString("DalteviaExpanded", "True");
                // Only E1 and E2 get non-empty defaults; E3 to E10 start as empty strings.
                w.WriteAttributeString("E1", "50");
                w.WriteAttributeString("E2", "250");
                w.WriteAttributeString("E3", "");
                w.WriteAttributeString("E4", "");
                w.WriteAttributeString("E5", "");              
                w.WriteAttributeString("E6", "");
                w.WriteAttributeString("E7", "");
                w.WriteAttributeString("E8", "");
                w.WriteAttributeString("E9", "");
                w.WriteAttributeString("E10", "");
                w.WriteEndElement();
                w.WriteEndDocument();
                // Flush and Close push the document to disk before the constructor's LoadESettings
                // opens the same file.
                w.Flush();
                w.Close();
                // The folder whose rights are changed is App.LocalAppPath, which need not be the
                // Details.ESettingsDirectory created above.
                string dir = App.LocalAppPath;
                // Resets that folder's attributes to Normal, clearing flags such as ReadOnly or
                // Hidden, before its access list is edited.
                File.SetAttributes(dir, FileAttributes.Normal);
                AddDirectorySecurity(dir);
            }
            catch 
            {

            }
        }

        /// <summary>
        /// Reads the folder's access control list, adds an Allow rule granting the current Windows
        /// account FullControl, and writes the list back. ObjectInherit plus ContainerInherit
        /// extend the rule to files and subfolders. NoPropagateInherit limits that inheritance to
        /// the folder's immediate children rather than deeper levels.
        /// </summary>
        private void AddDirectorySecurity(string dir)
        {
            DirectoryInfo dInfo = new DirectoryInfo(dir);
            DirectorySecurity dSecurity = dInfo.GetAccessControl();
            // WindowsIdentity.GetCurrent names the account the process runs under, so the grant
            // goes to whichever user's run first writes the defaults.
            SecurityIdentifier currentUser = WindowsIdentity.GetCurrent().User;
            dSecurity.AddAccessRule(new FileSystemAccessRule(currentUser,
                FileSystemRights.FullControl, InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit, PropagationFlags.NoPropagateInherit, AccessControlType.Allow));
            // Changing the access list needs the process to hold that permission on the folder.
            // When called from CreateDefaultSettings, a failure here lands in its empty catch.
            dInfo.SetAccessControl(dSecurity);
        }

        //File path and defaults End:

        //Load and save settings from XML file start:
        public void LoadESettings()
        {
            //Create the XmlReaderSettings to keep comments and whitespace out of the processing.
            XmlReaderSettings settings = new XmlReaderSettings();
            // Whitespace and the two header comments are skipped. CloseInput makes closing the
            // reader also close the file stream it opened.
            settings.IgnoreWhitespace = true;
            settings.IgnoreComments = true;
            settings.CloseInput = true;

            // Opens the file by path. A missing file, or malformed XML met later during Read,
            // throws, and nothing in this method catches it.
            XmlReader r = XmlReader.Create(ESettingsFilePath, settings);

            // Walks every node of the document rather than jumping to a known position, so the
            // Settings element is found wherever it sits.
            while (r.Read()) // Loop through each node in file
            {
                if (r.IsStartElement()) //Only process if we are at the start of a new element
                {
                    // Matches by element name only. If the file held several Settings elements,
                    // the last one would win; if it held none, every property would keep its
                    // previous value.
                    if (r.Name.Equals("Settings"))
                    {
                        // GetAttribute returns null for a missing attribute. A string setting
                        // absent from an older file therefore becomes null rather than keeping its
                        // default.
                        LicKey = r.GetAttribute("LicKey");
                        // For example, the text False becomes false, a missing SetDone attribute
                        // also becomes false, and the text no throws FormatException and stops
                        // loading midway.
                        SetDone = Convert.ToBoolean(r.GetAttribute("SetDone"));
                        DalteviaVersion = r.GetAttribute("DalteviaVersion");
                        HTTCStatus = Convert.ToBoolean(r.GetAttribute("HTTCStatus"));
                        HTTCMode = r.GetAttribute("HTTCMode");
                        HTTCKey1 = r.GetAttribute("HTTCKey1");
                        HTTCKey2 = r.GetAttribute("HTTCKey2");
                        HTTCKey3 = r.GetAttribute("HTTCKey3");
                        PFCKey = r.GetAttribute("PFCKey");
                        // For example, the text 200 becomes 200, a missing attribute becomes 0,
                        // and 200ms throws.
                        HTTCReleaseTime = Convert.ToInt32(r.GetAttribute("HTTCReleaseTime"));
                        ShowLastSpknCmd = Convert.ToBoolean(r.GetAttribute("ShowLastSpknCmd"));
                        ShowInstructions = Convert.ToBoolean(r.GetAttribute("ShowInstructions"));
                        DalteviaVoiceVol = Convert.ToInt32(r.GetAttribute("DalteviaVoiceVol"));
                        ConfLevel = Convert.ToInt32(r.GetAttribute("ConfLevel"));
                        MicVolume = Convert.ToInt32(r.GetAttribute("MicVolume"));
                        LastAudioInput = r.GetAttribute("LastAudioInput");
                        LastAudioOutput = r.GetAttribute("LastAudioOutput");
                        LastSpeechProfile = r.GetAttribute("LastSpeechProfile");
                        ActiveOnLoad = Convert.ToBoolean(r.GetAttribute("ActiveOnLoad"));
                        AppLang = r.GetAttribute("AppLang");
                        StbyCmd = r.GetAttribute("StbyCmd");
                        StbyCmdMp3 = r.GetAttribute("StbyCmdMp3");
                        RdyCmd = r.GetAttribute("RdyCmd");
                        RdyCmdMp3 = r.GetAttribute("RdyCmdMp3");
                        LastScreenPos = r.GetAttribute("LastScreenPos");
                        // The key number is loaded as stored, but SaveESettings replaces any
                        // non-empty value before the next write.
                        KeyNumber = r.GetAttribute("KeyNumber");
                        LicenseStatus = r.GetAttribute("LicenseStatus");
                        LastScreenSize = r.GetAttribute("LastScreenSize");
                        LastScreenType = r.GetAttribute("LastScreenType");
                        CurrentAppWindow = r.GetAttribute("CurrentAppWindow");
                        ODDActive = Convert.ToBoolean(r.GetAttribute("ODDActive"));
                        EULAAccepted = Convert.ToBoolean(r.GetAttribute("EULAAccepted"));
                        LastUpdateCheck = Convert.ToBoolean(r.GetAttribute("LastUpdateCheck"));
                        LastControlType = r.GetAttribute("LastControlType");
                        LastJoystickGUID = r.GetAttribute("LastJoystickGUID");
                        LastJoyButton = r.GetAttribute("LastJoyButton");
                        LastXboxButton = r.GetAttribute("LastXboxButton");
                        Installed = Convert.ToBoolean(r.GetAttribute("Installed"));
                        LastActiveMode = r.GetAttribute("LastActiveMode");
                        DalteviaExpanded = Convert.ToBoolean(r.GetAttribute("DalteviaExpanded"));
                        E1 = r.GetAttribute("E1");
                        E2 = r.GetAttribute("E2");
                        E3 = r.GetAttribute("E3");
                        E4 = r.GetAttribute("E4");
                        E5 = r.GetAttribute("E5");
                        E6 = r.GetAttribute("E6");
                        E7 = r.GetAttribute("E7");
                        E8 = r.GetAttribute("E8");
                        E9 = r.GetAttribute("E9");
                        E10 = r.GetAttribute("E10");
                        
                    }
                }
            }
            // Closing the reader releases the file, so a later SaveESettings can open the same
            // path for writing.
            r.Close();
            r.Dispose();
        }

        /// <summary>
        /// Rewrites the entire file from current property values with no merging: anything on disk
        /// that is not one of these attributes is lost.
        /// </summary>
        public void SaveESettings() //Writes settings to the settings file
        {
            // Any KeyNumber other than exactly the empty string, including null, is replaced
            // before writing. For example, a loaded 4711 becomes a fresh number between 0 and
            // 99999998, because Next excludes its upper bound, and that value is stored in the
            // property as well as in the file.
            if (KeyNumber != "")
            {
                Random rnd = new System.Random();
                int num = rnd.Next(0, 99999999);
                KeyNumber = num.ToString();

            }
           

            try
            {
                // Uses the same writer settings, root element and header comments as
                // CreateDefaultSettings, so saved files have the same layout as the defaults file.
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;

                //Create the XmlWriter object and write some comments and text.
                XmlWriter w = XmlWriter.Create(ESettingsFilePath, settings);

                w.WriteStartDocument();
                w.WriteStartElement(Details.ESettingsRoot);
                w.WriteComment(Details.ESettingsHeader1);
                w.WriteComment(Details.ESettingsHeader2);

                w.WriteStartElement("Settings");
                w.WriteAttributeString("LicKey", LicKey);
                // Convert.ToString on a bool gives True or False, the same form
                // CreateDefaultSettings writes and Convert.ToBoolean reads back.
                w.WriteAttributeString("SetDone", Convert.ToString(SetDone));
                w.WriteAttributeString("DalteviaVersion", DalteviaVersion);
                w.WriteAttributeString("HTTCStatus", Convert.ToString(HTTCStatus));
                w.WriteAttributeString("HTTCMode", HTTCMode);
                w.WriteAttributeString("HTTCKey1", HTTCKey1);
                w.WriteAttributeString("HTTCKey2", HTTCKey2);
                w.WriteAttributeString("HTTCKey3", HTTCKey3);
                w.WriteAttributeString("PFCKey", PFCKey);
                // Ints are written as plain decimal text that Convert.ToInt32 in LoadESettings
                // parses back unchanged.
                w.WriteAttributeString("HTTCReleaseTime", Convert.ToString(HTTCReleaseTime));
                w.WriteAttributeString("ShowLastSpknCmd", Convert.ToString(ShowLastSpknCmd));
                w.WriteAttributeString("ShowInstructions", Convert.ToString(ShowInstructions));
                w.WriteAttributeString("DalteviaVoiceVol", Convert.ToString(DalteviaVoiceVol));
                w.WriteAttributeString("ConfLevel", Convert.ToString(ConfLevel));
                w.WriteAttributeString("MicVolume", Convert.ToString(MicVolume));
                w.WriteAttributeString("LastAudioInput", LastAudioInput);
                w.WriteAttributeString("LastAudioOutput", LastAudioOutput);
                w.WriteAttributeString("LastSpeechProfile", LastSpeechProfile);
                w.WriteAttributeString("ActiveOnLoad", Convert.ToString(ActiveOnLoad));
                w.WriteAttributeString("AppLang", Convert.ToString(AppLang));
                w.WriteAttributeString("StbyCmd", StbyCmd);
                w.WriteAttributeString("StbyCmdMp3", StbyCmdMp3);
                w.WriteAttributeString("RdyCmd", RdyCmd);
                w.WriteAttributeString("RdyCmdMp3", RdyCmdMp3);
                w.WriteAttributeString("LastScreenPos", LastScreenPos);              
                // Written after the regeneration at the top of this method, so the file gets the
                // new number.
                w.WriteAttributeString("KeyNumber", KeyNumber);
                w.WriteAttributeString("LicenseStatus", LicenseStatus);
                w.WriteAttributeString("LastScreenSize", LastScreenSize);
                w.WriteAttributeString("LastScreenType", LastScreenType);
                w.WriteAttributeString("CurrentAppWindow", CurrentAppWindow);
                w.WriteAttributeString("ODDActive", Convert.ToString(ODDActive));
                w.WriteAttributeString("EULAAccepted", Convert.ToString(EULAAccepted));
                w.WriteAttributeString("LastUpdateCheck", Convert.ToString(LastUpdateCheck));
                w.WriteAttributeString("LastControlType", LastControlType);
                w.WriteAttributeString("LastJoystickGUID", LastJoystickGUID);
                w.WriteAttributeString("LastJoyButton", LastJoyButton);
                w.WriteAttributeString("LastXboxButton", LastXboxButton);
                w.WriteAttributeString("Installed", Convert.ToString(Installed));
                w.WriteAttributeString("LastActiveMode", LastActiveMode);
                w.WriteAttributeString("DalteviaExpanded", Convert.ToString(DalteviaExpanded));
                w.WriteAttributeString("E1", E1);
                w.WriteAttributeString("E2", E2);
                w.WriteAttributeString("E3", E3);
                w.WriteAttributeString("E4", E4);
                w.WriteAttributeString("E5", E5);
                w.WriteAttributeString("E6", E6);
                w.WriteAttributeString("E7", E7);
                w.WriteAttributeString("E8", E8);
                w.WriteAttributeString("E9", E9);
                w.WriteAttributeString("E10", E10);
                w.WriteEndElement();
                w.WriteEndDocument();
                // Flush and Close complete the document on disk before control returns to the
                // caller.
                w.Flush();
                w.Close();
            }
            catch(Exception ex)
            {
                // Save errors are shown to the user but not rethrown. The caller continues with
                // its in-memory values and receives no signal that the write failed.
                System.Windows.MessageBox.Show("Failure writing settings file: " + ex.Message);
            }
        }
        //Load and save settings from XML file end:

    }

}
