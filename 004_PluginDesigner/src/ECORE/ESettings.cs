using SimpleWPF.Components;
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Xml;

namespace PluginDesigner.ECORE
{
    public class ESettings : ObservableObject
    {
        #region ESettings

        bool _DalteviaExpanded;
        public bool DalteviaExpanded
        {
            get { return _DalteviaExpanded; }
            set
            {
                OnPropertyChanged(ref _DalteviaExpanded, value, () => DalteviaExpanded);
            }
        }
        bool _Installed;
        public bool Installed
        {
            get { return _Installed; }
            set
            {
                OnPropertyChanged(ref _Installed, value, () => Installed);
            }
        }
        string _LastActiveMode;
        public string LastActiveMode
        {
            get { return _LastActiveMode; }
            set
            {
                OnPropertyChanged(ref _LastActiveMode, value, () => LastActiveMode);
            }
        }
        string _LicenseStatus;
        public string LicenseStatus
        {
            get { return _LicenseStatus; }
            set
            {
                OnPropertyChanged(ref _LicenseStatus, value, () => LicenseStatus);
            }
        }
        string _KeyNumber;
        public string KeyNumber
        {
            get { return _KeyNumber; }
            set
            {
                OnPropertyChanged(ref _KeyNumber, value, () => KeyNumber);
            }
        }
        string _LastXboxButton;
        public string LastXboxButton
        {
            get { return _LastXboxButton; }
            set
            {
                OnPropertyChanged(ref _LastXboxButton, value, () => LastXboxButton);
            }
        }
        string _LastControlType;
        public string LastControlType
        {
            get { return _LastControlType; }
            set
            {
                OnPropertyChanged(ref _LastControlType, value, () => LastControlType);
            }
        }
        string _LastJoystickGUID;
        public string LastJoystickGUID
        {
            get { return _LastJoystickGUID; }
            set
            {
                OnPropertyChanged(ref _LastJoystickGUID, value, () => LastJoystickGUID);
            }
        }
        string _LastJoyButton;
        public string LastJoyButton
        {
            get { return _LastJoyButton; }
            set
            {
                OnPropertyChanged(ref _LastJoyButton, value, () => LastJoyButton);
            }
        }
        string _DalteviaVersion;
        public string DalteviaVersion
        {
            get { return _DalteviaVersion; }
            set
            {
                OnPropertyChanged(ref _DalteviaVersion, value, () => DalteviaVersion);
            }
        }
        string _LicKey;
        public string LicKey
        {
            get { return _LicKey; }
            set
            {
                OnPropertyChanged(ref _LicKey, value, () => LicKey);
            }
        }
        bool _SetDone;
        public bool SetDone
        {
            get { return _SetDone; }
            set
            {
                OnPropertyChanged(ref _SetDone, value, () => SetDone);
            }
        }
        bool _HTTCStatus;
        public bool HTTCStatus
        {
            get { return _HTTCStatus; }
            set
            {
                OnPropertyChanged(ref _HTTCStatus, value, () => HTTCStatus);
            }
        }
        string _HTTCMode;
        public string HTTCMode
        {
            get { return _HTTCMode; }
            set
            {
                OnPropertyChanged(ref _HTTCMode, value, () => HTTCMode);
            }
        }
        string _HTTCKey1;
        public string HTTCKey1
        {
            get { return _HTTCKey1; }
            set
            {
                OnPropertyChanged(ref _HTTCKey1, value, () => HTTCKey1);
            }
        }
        string _HTTCKey2;
        public string HTTCKey2
        {
            get { return _HTTCKey2; }
            set
            {
                OnPropertyChanged(ref _HTTCKey2, value, () => HTTCKey2);
            }
        }
        string _HTTCKey3;
        public string HTTCKey3
        {
            get { return _HTTCKey3; }
            set
            {
                OnPropertyChanged(ref _HTTCKey3, value, () => HTTCKey3);
            }
        }
        string _PFCKey;
        public string PFCKey
        {
            get { return _PFCKey; }
            set
            {
                OnPropertyChanged(ref _PFCKey, value, () => PFCKey);
            }
        }
        bool _ShowLastSpknCmd;
        public bool ShowLastSpknCmd
        {
            get { return _ShowLastSpknCmd; }
            set
            {
                OnPropertyChanged(ref _ShowLastSpknCmd, value, () => ShowLastSpknCmd);
            }
        }
        bool _ShowInstructions;
        public bool ShowInstructions
        {
            get { return _ShowInstructions; }
            set
            {
                OnPropertyChanged(ref _ShowInstructions, value, () => ShowInstructions);
            }
        }

        int _DalteviaVoiceVol;
        public int DalteviaVoiceVol
        {
            get { return _DalteviaVoiceVol; }
            set
            {
                OnPropertyChanged(ref _DalteviaVoiceVol, value, () => DalteviaVoiceVol);
            }
        }
        int _ConfLevel;
        public int ConfLevel
        {
            get { return _ConfLevel; }
            set
            {
                OnPropertyChanged(ref _ConfLevel, value, () => ConfLevel);
            }
        }
        int _MicVolume;
        public int MicVolume
        {
            get { return _MicVolume; }
            set
            {
                OnPropertyChanged(ref _MicVolume, value, () => MicVolume);
            }
        }
        string _LastAudioInput;
        public string LastAudioInput
        {
            get { return _LastAudioInput; }
            set
            {
                OnPropertyChanged(ref _LastAudioInput, value, () => LastAudioInput);
            }
        }
        string _LastAudioOutput;
        public string LastAudioOutput
        {
            get { return _LastAudioOutput; }
            set
            {
                OnPropertyChanged(ref _LastAudioOutput, value, () => LastAudioOutput);
            }
        }
        string _LastSpeechProfile;
        public string LastSpeechProfile
        {
            get { return _LastSpeechProfile; }
            set
            {
                OnPropertyChanged(ref _LastSpeechProfile, value, () => LastSpeechProfile);
            }
        }
        bool _ActiveOnLoad;
        public bool ActiveOnLoad
        {
            get { return _ActiveOnLoad; }
            set
            {
                OnPropertyChanged(ref _ActiveOnLoad, value, () => ActiveOnLoad);
            }
        }
        string _AppLang;
        public string AppLang
        {
            get { return _AppLang; }
            set
            {
                OnPropertyChanged(ref _AppLang, value, () => AppLang);
            }
        }
        string _StbyCmd;
        public string StbyCmd
        {
            get { return _StbyCmd; }
            set
            {
                OnPropertyChanged(ref _StbyCmd, value, () => StbyCmd);
            }
        }
        string _RdyCmd;
        public string RdyCmd
        {
            get { return _RdyCmd; }
            set
            {
                OnPropertyChanged(ref _RdyCmd, value, () => RdyCmd);
            }
        }
        string _StbyCmdMp3;
        public string StbyCmdMp3
        {
            get { return _StbyCmdMp3; }
            set
            {
                OnPropertyChanged(ref _StbyCmdMp3, value, () => StbyCmdMp3);
            }
        }
        string _RdyCmdMp3;
        public string RdyCmdMp3
        {
            get { return _RdyCmdMp3; }
            set
            {
                OnPropertyChanged(ref _RdyCmdMp3, value, () => RdyCmdMp3);
            }
        }
        string _LastScreenPos;
        public string LastScreenPos
        {
            get { return _LastScreenPos; }
            set
            {
                OnPropertyChanged(ref _LastScreenPos, value, () => LastScreenPos);
            }
        }
        string _LastScreenSize;
        public string LastScreenSize
        {
            get { return _LastScreenSize; }
            set
            {
                OnPropertyChanged(ref _LastScreenSize, value, () => LastScreenSize);
            }
        }
        string _LastScreenType;
        public string LastScreenType
        {
            get { return _LastScreenType; }
            set
            {
                OnPropertyChanged(ref _LastScreenType, value, () => LastScreenType);
            }
        }
        string _CurrentAppWindow;
        public string CurrentAppWindow
        {
            get { return _CurrentAppWindow; }
            set
            {
                OnPropertyChanged(ref _CurrentAppWindow, value, () => CurrentAppWindow);
            }
        }
        int _HTTCReleaseTime;
        public int HTTCReleaseTime
        {
            get { return _HTTCReleaseTime; }
            set
            {
                OnPropertyChanged(ref _HTTCReleaseTime, value, () => HTTCReleaseTime);
            }
        }
        bool _EULAAccepted;
        public bool EULAAccepted
        {
            get { return _EULAAccepted; }
            set
            {
                OnPropertyChanged(ref _EULAAccepted, value, () => EULAAccepted);
            }
        }
        bool _LastUpdateCheck;
        public bool LastUpdateCheck
        {
            get { return _LastUpdateCheck; }
            set
            {
                OnPropertyChanged(ref _LastUpdateCheck, value, () => LastUpdateCheck);
            }
        }
        string _E1;
        public string E1
        {
            get { return _E1; }
            set
            {
                OnPropertyChanged(ref _E1, value, () => E1);
            }
        }
        string _E2;
        public string E2
        {
            get { return _E2; }
            set
            {
                OnPropertyChanged(ref _E2, value, () => E2);
            }
        }
        string _E3;
        public string E3
        {
            get { return _E3; }
            set
            {
                OnPropertyChanged(ref _E3, value, () => E3);
            }
        }
        string _E4;
        public string E4
        {
            get { return _E4; }
            set
            {
                OnPropertyChanged(ref _E4, value, () => E4);
            }
        }
        string _E5;
        public string E5
        {
            get { return _E5; }
            set
            {
                OnPropertyChanged(ref _E5, value, () => E5);
            }
        }
        string _E6;
        public string E6
        {
            get { return _E6; }
            set
            {
                OnPropertyChanged(ref _E6, value, () => E6);
            }
        }
        string _E7;
        public string E7
        {
            get { return _E7; }
            set
            {
                OnPropertyChanged(ref _E7, value, () => E7);
            }
        }
        string _E8;
        public string E8
        {
            get { return _E8; }
            set
            {
                OnPropertyChanged(ref _E8, value, () => E8);
            }
        }
        string _E9;
        public string E9
        {
            get { return _E9; }
            set
            {
                OnPropertyChanged(ref _E9, value, () => E9);
            }
        }
        string _E10;
        public string E10
        {
            get { return _E10; }
            set
            {
                OnPropertyChanged(ref _E10, value, () => E10);
            }
        }
        bool _ODDActive;
        public bool ODDActive
        {
            get { return _ODDActive; }
            set
            {
                OnPropertyChanged(ref _ODDActive, value, () => ODDActive);
            }
        }

        public string ESettingsFilePath = C.DalteviaSettingsFilePath;

        public ESettings()
        {
            if (!File.Exists(ESettingsFilePath))
            {
                CreateDefaultSettings();
                System.Threading.Thread.Sleep(50);
                LoadESettings();
            }
            else
            {
                if (File.ReadAllText(ESettingsFilePath).Length != 0)
                    LoadESettings();
                else
                {
                    CreateDefaultSettings();
                    System.Threading.Thread.Sleep(50);
                    LoadESettings();
                }
            }
        }

        public void CreateDefaultSettings()
        {
            Directory.CreateDirectory(C.DalteviaPath);

            try
            {
                var settings = new XmlWriterSettings()
                {
                    Indent = true
                };
                XmlWriter writer = XmlWriter.Create(ESettingsFilePath, settings);

                writer.WriteStartDocument();
                writer.WriteStartElement(C.DalteviaSettingsRoot);
                writer.WriteComment(C.DalteviaCommentLicenseKey);
                writer.WriteComment(C.DalteviaCommentAppVersion);
                writer.WriteStartElement(C.DalteviaSettingsRootNode);
                writer.WriteAttributeString(C.ELicKey, C.Empty);
                writer.WriteAttributeString(C.ESetDone, C.Empty);
                writer.WriteAttributeString(C.EDalteviaVersion, C.CurrentAppVersion);
                writer.WriteAttributeString(C.EHTTCStatus, C.Empty);
                writer.WriteAttributeString(C.EHTTCMode, C.Off);
                writer.WriteAttributeString(C.EHTTCKey1, C.Zero);
                writer.WriteAttributeString(C.EHTTCKey2, C.Zero);
                writer.WriteAttributeString(C.EHTTCKey3, C.Zero);
                writer.WriteAttributeString(C.EPFCKey, C.Zero);
                writer.WriteAttributeString(C.EHTTCReleaseTime, C.DefaultHoldAndTalk);
                writer.WriteAttributeString(C.EShowLastSpknCmd, C.Empty);
                writer.WriteAttributeString(C.EShowInstructions, C.DefaultShowInstructions);
                writer.WriteAttributeString(C.EDalteviaVoiceVol, C.DefaultDalteviaVoiceVol);
                writer.WriteAttributeString(C.EConfLevel, C.DefaultConfLevel);
                writer.WriteAttributeString(C.EMicVolume, C.DefaultMicVolume);
                writer.WriteAttributeString(C.ELastAudioInput, C.Zero);
                writer.WriteAttributeString(C.ELastAudioOutput, C.Zero);
                writer.WriteAttributeString(C.ELastSpeechProfile, C.Zero);
                writer.WriteAttributeString(C.EActiveOnLoad, C.Empty);
                writer.WriteAttributeString(C.EAppLang, C.DefaultAppLang);
                writer.WriteAttributeString(C.EStbyCmd, C.DefaultStbyCmd);
                writer.WriteAttributeString(C.EStbyCmdMp3, C.DefaultStbyCmdMp3);
                writer.WriteAttributeString(C.ERdyCmd, C.DefaultRdyCmd);
                writer.WriteAttributeString(C.ERdyCmdMp3, C.DefaultRdyCmdMp3);
                writer.WriteAttributeString(C.ELastScreenPos, C.DefaultScreenPos);
                writer.WriteAttributeString(C.EKeyNumber, C.DefaultKeyNumber);
                writer.WriteAttributeString(C.ELicenseStatus, C.Zero);
                writer.WriteAttributeString(C.ELastScreenSize, C.MaxApp);
                writer.WriteAttributeString(C.ELastScreenType, C.DalteviaApp);
                writer.WriteAttributeString(C.ECurrentAppWindow, C.Zero);
                writer.WriteAttributeString(C.EODD, C.Empty);
                writer.WriteAttributeString(C.EEULAAccepted, C.Empty);
                writer.WriteAttributeString(C.ELastUpdateCheck, C.Empty);
                writer.WriteAttributeString(C.ELastControlType, C.DefaultLastControlType);
                writer.WriteAttributeString(C.ELastJoystickGUID, C.Zero);
                writer.WriteAttributeString(C.ELastJoyButton, C.Zero);
                writer.WriteAttributeString(C.ELastXboxButton, C.Zero);
                writer.WriteAttributeString(C.EInstalled, C.Empty);
                writer.WriteAttributeString(C.ELastActiveMode, C.Zero);
                writer.WriteAttributeString(C.EDalteviaExpanded, C.DefaultShowInstructions);
                writer.WriteAttributeString(C.E1, C.DefaultDalteviaVoiceVol);
                writer.WriteAttributeString(C.E2, C.DefaultE2);
                writer.WriteAttributeString(C.E3, C.DefaultE3);
                writer.WriteAttributeString(C.E4, C.DefaultE4);
                writer.WriteAttributeString(C.E5, C.DefaultE5);
                writer.WriteAttributeString(C.E6, C.DefaultE6);
                writer.WriteAttributeString(C.E7, C.Zero);
                writer.WriteAttributeString(C.E8, C.DefaultE3);
                writer.WriteAttributeString(C.E9, C.Zero);
                writer.WriteAttributeString(C.E10, C.Zero);
                writer.WriteEndElement();
                writer.WriteEndDocument();
                writer.Flush();
                writer.Close();
                var settingsPath = C.GlobalSettingsPath;
                File.SetAttributes(settingsPath, FileAttributes.Normal);
                SetPermissions(settingsPath);
            }
            catch
            { }
        }

        private void SetPermissions(string filename)
        {
            DirectoryInfo dInfo = new DirectoryInfo(filename);
            DirectorySecurity dSecurity = dInfo.GetAccessControl();

            SecurityIdentifier worldSid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
            dSecurity.AddAccessRule(new FileSystemAccessRule(worldSid, FileSystemRights.FullControl, InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit, PropagationFlags.NoPropagateInherit, AccessControlType.Allow));
            dInfo.SetAccessControl(dSecurity);
        }
        public void LoadESettings()
        {
            var readerSettings = new XmlReaderSettings()
            {
                IgnoreWhitespace = true,
                IgnoreComments = true,
                CloseInput = true
            };
            XmlReader s_xmlData = XmlReader.Create(ESettingsFilePath, readerSettings);

            while (s_xmlData.Read())
            {
                if (s_xmlData.IsStartElement())
                {
                    if (s_xmlData.Name.Equals(C.DalteviaSettingsRootNode))
                    {

                        LicKey = s_xmlData.GetAttribute(C.ELicKey);
                        SetDone = Convert.ToBoolean(s_xmlData.GetAttribute(C.ESetDone));
                        DalteviaVersion = s_xmlData.GetAttribute(C.EDalteviaVersion);
                        HTTCStatus = Convert.ToBoolean(s_xmlData.GetAttribute(C.EHTTCStatus));
                        HTTCMode = s_xmlData.GetAttribute(C.EHTTCMode);
                        HTTCKey1 = s_xmlData.GetAttribute(C.EHTTCKey1);
                        HTTCKey2 = s_xmlData.GetAttribute(C.EHTTCKey2);
                        HTTCKey3 = s_xmlData.GetAttribute(C.EHTTCKey3);
                        PFCKey = s_xmlData.GetAttribute(C.EPFCKey);
                        HTTCReleaseTime = Convert.ToInt32(s_xmlData.GetAttribute(C.EHTTCReleaseTime));
                        ShowLastSpknCmd = Convert.ToBoolean(s_xmlData.GetAttribute(C.EShowLastSpknCmd));
                        ShowInstructions = Convert.ToBoolean(s_xmlData.GetAttribute(C.EShowInstructions));
                        DalteviaVoiceVol = Convert.ToInt32(s_xmlData.GetAttribute(C.EDalteviaVoiceVol));
                        ConfLevel = Convert.ToInt32(s_xmlData.GetAttribute(C.EConfLevel));
                        MicVolume = Convert.ToInt32(s_xmlData.GetAttribute(C.EMicVolume));
                        LastAudioInput = s_xmlData.GetAttribute(C.ELastAudioInput);
                        LastAudioOutput = s_xmlData.GetAttribute(C.ELastAudioOutput);
                        LastSpeechProfile = s_xmlData.GetAttribute(C.ELastSpeechProfile);
                        ActiveOnLoad = Convert.ToBoolean(s_xmlData.GetAttribute(C.EActiveOnLoad));
                        AppLang = s_xmlData.GetAttribute(C.EAppLang);
                        StbyCmd = s_xmlData.GetAttribute(C.EStbyCmd);
                        StbyCmdMp3 = s_xmlData.GetAttribute(C.EStbyCmdMp3);
                        RdyCmd = s_xmlData.GetAttribute(C.ERdyCmd);
                        RdyCmdMp3 = s_xmlData.GetAttribute(C.ERdyCmdMp3);
                        LastScreenPos = s_xmlData.GetAttribute(C.ELastScreenPos);
                        KeyNumber = s_xmlData.GetAttribute(C.EKeyNumber);
                        LicenseStatus = s_xmlData.GetAttribute(C.ELicenseStatus);
                        LastScreenSize = s_xmlData.GetAttribute(C.ELastScreenSize);
                        LastScreenType = s_xmlData.GetAttribute(C.ELastScreenType);
                        CurrentAppWindow = s_xmlData.GetAttribute(C.ECurrentAppWindow);
                        ODDActive = Convert.ToBoolean(s_xmlData.GetAttribute(C.EODD));
                        EULAAccepted = Convert.ToBoolean(s_xmlData.GetAttribute(C.EEULAAccepted));
                        LastUpdateCheck = Convert.ToBoolean(s_xmlData.GetAttribute(C.ELastUpdateCheck));
                        LastControlType = s_xmlData.GetAttribute(C.ELastControlType);
                        LastJoystickGUID = s_xmlData.GetAttribute(C.ELastJoystickGUID);
                        LastJoyButton = s_xmlData.GetAttribute(C.ELastJoyButton);
                        LastXboxButton = s_xmlData.GetAttribute(C.ELastXboxButton);
                        Installed = Convert.ToBoolean(s_xmlData.GetAttribute(C.EInstalled));
                        LastActiveMode = s_xmlData.GetAttribute(C.ELastActiveMode);
                        DalteviaExpanded = Convert.ToBoolean(s_xmlData.GetAttribute(C.EDalteviaExpanded));
                        E1 = s_xmlData.GetAttribute(C.E1);
                        E2 = s_xmlData.GetAttribute(C.E2);
                        E3 = s_xmlData.GetAttribute(C.E3);
                        E4 = s_xmlData.GetAttribute(C.E4);
                        E5 = s_xmlData.GetAttribute(C.E5);
                        E6 = s_xmlData.GetAttribute(C.E6);
                        E7 = s_xmlData.GetAttribute(C.E7);
                        E8 = s_xmlData.GetAttribute(C.E8);
                        E9 = s_xmlData.GetAttribute(C.E9);
                        E10 = s_xmlData.GetAttribute(C.E10);
                    }
                }
            }
            s_xmlData.Close();
            s_xmlData.Dispose();
        }
        public void SaveESettings()
        {
            if (KeyNumber == C.Six)
            {
                //nothing
            }
            else
            {
                Random ran = new Random();
                int rnd = ran.Next(0, 99999999);
                KeyNumber = rnd.ToString();
            }
            try
            {
                var mode = new XmlWriterSettings()
                {
                    Indent = true
                };
                XmlWriter writer = XmlWriter.Create(ESettingsFilePath, mode);
                writer.WriteStartDocument();
                writer.WriteStartElement(C.DalteviaSettingsRoot);
                writer.WriteComment(C.DalteviaCommentLicenseKey);
                writer.WriteComment(C.DalteviaCommentAppVersion);
                writer.WriteStartElement(C.DalteviaSettingsRootNode);
                writer.WriteAttributeString(C.ELicKey, LicKey);
                writer.WriteAttributeString(C.ESetDone, Convert.ToString(SetDone));
                writer.WriteAttributeString(C.EDalteviaVersion, DalteviaVersion);
                writer.WriteAttributeString(C.EHTTCStatus, Convert.ToString(HTTCStatus));
                writer.WriteAttributeString(C.EHTTCMode, HTTCMode);
                writer.WriteAttributeString(C.EHTTCKey1, HTTCKey1);
                writer.WriteAttributeString(C.EHTTCKey2, HTTCKey2);
                writer.WriteAttributeString(C.EHTTCKey3, HTTCKey3);
                writer.WriteAttributeString(C.EPFCKey, PFCKey);
                writer.WriteAttributeString(C.EHTTCReleaseTime, Convert.ToString(HTTCReleaseTime));
                writer.WriteAttributeString(C.EShowLastSpknCmd, Convert.ToString(ShowLastSpknCmd));
                writer.WriteAttributeString(C.EShowInstructions, Convert.ToString(ShowInstructions));
                writer.WriteAttributeString(C.EDalteviaVoiceVol, Convert.ToString(DalteviaVoiceVol));
                writer.WriteAttributeString(C.EConfLevel, Convert.ToString(ConfLevel));
                writer.WriteAttributeString(C.EMicVolume, Convert.ToString(MicVolume));
                writer.WriteAttributeString(C.ELastAudioInput, LastAudioInput);
                writer.WriteAttributeString(C.ELastAudioOutput, LastAudioOutput);
                writer.WriteAttributeString(C.ELastSpeechProfile, LastSpeechProfile);
                writer.WriteAttributeString(C.EActiveOnLoad, Convert.ToString(ActiveOnLoad));
                writer.WriteAttributeString(C.EAppLang, Convert.ToString(AppLang));
                writer.WriteAttributeString(C.EStbyCmd, StbyCmd);
                writer.WriteAttributeString(C.EStbyCmdMp3, StbyCmdMp3);
                writer.WriteAttributeString(C.ERdyCmd, RdyCmd);
                writer.WriteAttributeString(C.ERdyCmdMp3, RdyCmdMp3);
                writer.WriteAttributeString(C.ELastScreenPos, LastScreenPos);
                writer.WriteAttributeString(C.EKeyNumber, KeyNumber);
                writer.WriteAttributeString(C.ELicenseStatus, LicenseStatus);
                writer.WriteAttributeString(C.ELastScreenSize, LastScreenSize);
                writer.WriteAttributeString(C.ELastScreenType, LastScreenType);
                writer.WriteAttributeString(C.ECurrentAppWindow, CurrentAppWindow);
                writer.WriteAttributeString(C.EODD, Convert.ToString(ODDActive));
                writer.WriteAttributeString(C.EEULAAccepted, Convert.ToString(EULAAccepted));
                writer.WriteAttributeString(C.ELastUpdateCheck, Convert.ToString(LastUpdateCheck));
                writer.WriteAttributeString(C.ELastControlType, LastControlType);
                writer.WriteAttributeString(C.ELastJoystickGUID, LastJoystickGUID);
                writer.WriteAttributeString(C.ELastJoyButton, LastJoyButton);
                writer.WriteAttributeString(C.ELastXboxButton, LastXboxButton);
                writer.WriteAttributeString(C.EInstalled, Convert.ToString(Installed));
                writer.WriteAttributeString(C.ELastActiveMode, LastActiveMode);
                writer.WriteAttributeString(C.EDalteviaExpanded, Convert.ToString(DalteviaExpanded));
                writer.WriteAttributeString(C.E1, E1);
                writer.WriteAttributeString(C.E2, E2);
                writer.WriteAttributeString(C.E3, E3);
                writer.WriteAttributeString(C.E4, E4);
                writer.WriteAttributeString(C.E5, E5);
                writer.WriteAttributeString(C.E6, E6);
                writer.WriteAttributeString(C.E7, E7);
                writer.WriteAttributeString(C.E8, E8);
                writer.WriteAttributeString(C.E9, E9);
                writer.WriteAttributeString(C.E10, E10);
                writer.WriteEndElement();
                writer.WriteEndDocument();
                writer.Flush();
                writer.Close();
            }
            catch(Exception ex)
            {
                MessageBox.Show(C.CantSaveGlobalSettings + ex.Message);
            }
        }
        #endregion
    }
}
