/*
 * Holds twenty-seven string settings as observable properties: seven named Last...Pos, Last...Size
 * and LastMonitorCount values plus twenty EL slots. It persists them as attributes of one XML
 * element in the file at ESettingsFilePath. Construction loads that file, first writing a default
 * one when it is missing or empty. CreateDefaultSettings and SaveExtraSettings write the same
 * document layout, and LoadExtraSettings reads it back by element and attribute name, so each key
 * string from Dot.Global must stay the same across all three methods.
 */
using System;
using System.Xml;
using System.IO;
using SimpleWPF.Components;
using System.Security.AccessControl;
using System.Security.Principal;

namespace PluginManager.ECORE
{
    /// <summary>
    /// Apart from the twenty-seven backing fields, ESettingsFilePath is the only state declared
    /// here; the base ObservableObject supplies the OnPropertyChanged(ref field, value, name)
    /// overload that every setter uses.
    /// </summary>
    public class ExtraSettings : ObservableObject
    {
        /// <summary>
        /// Like every backing field below, it starts null and gets its value from
        /// LoadExtraSettings; an attribute absent from the file leaves it null.
        /// </summary>
        string eLastDalteviaPos;
        public string LastDalteviaPos
        {
            get { 
                return eLastDalteviaPos; 
            } 
            set 
            { 
                // The name passed to OnPropertyChanged is Dot.Global.ExtraLastDalteviaPos(), the
                // same string used as this value's attribute name in the file, not
                // nameof(LastDalteviaPos).
                OnPropertyChanged(ref eLastDalteviaPos, value, Dot.Global.ExtraLastDalteviaPos());
            }
        }
        string eLastDesignerPos;
        public string LastDesignerPos
        {
            get
            {
                return eLastDesignerPos;
            }
            set
            {
                // Same pattern as LastDalteviaPos, keyed by Dot.Global.ExtraLastDesignerPos() both
                // here and in the file.
                OnPropertyChanged(ref eLastDesignerPos, value, Dot.Global.ExtraLastDesignerPos()); 
            }
        }
        string eLastManagerPos;
        public string LastManagerPos
        {
            get
            {
                return eLastManagerPos;
            }
            set
            {
                // Same pattern again, keyed by Dot.Global.ExtraLastManagerPos() both here and in
                // the file.
                OnPropertyChanged(ref eLastManagerPos, value, Dot.Global.ExtraLastManagerPos());
            }
        }
        /// <summary>
        /// The size values are kept as strings like everything else; nothing in this class parses
        /// or checks their format.
        /// </summary>
        string eLastDalteviaSize;
        public string LastDalteviaSize
        {
            get
            {
                return eLastDalteviaSize;
            }
            set
            {
                OnPropertyChanged(ref eLastDalteviaSize, value, Dot.Global.ExtraLastDalteviaSize());
            }
        }
        string eLastDesignerSize;
        public string LastDesignerSize
        {
            get
            {
                return eLastDesignerSize;
            }
            set
            {
                OnPropertyChanged(ref eLastDesignerSize, value, Dot.Global.ExtraLastDesignerSize());
            }
        }
        string eLastManagerSize;
        public string LastManagerSize
        {
            get
            {
                return eLastManagerSize;
            }
            set
            {
                OnPropertyChanged(ref eLastManagerSize, value, Dot.Global.ExtraLastManagerSize());
            }
        }
        /// <summary>
        /// Also stored as a string; in a freshly created file its value comes from
        /// Dot.Global.Default4().
        /// </summary>
        string eLastMonitorCount;
        public string LastMonitorCount
        {
            get
            {
                return eLastMonitorCount;
            }
            set
            {
                OnPropertyChanged(ref eLastMonitorCount, value, Dot.Global.ExtraLastMonitorCount());
            }
        }
        /// <summary>
        /// EL1 to EL20 are handled identically: each uses the matching Dot.Global.LastELn() key for
        /// OnPropertyChanged and for its file attribute, and each starts from Dot.Global.Default5()
        /// in a fresh file.
        /// </summary>
        string eEL1;
        public string EL1
        {
            get
            {
                return eEL1;
            }
            set
            {
                OnPropertyChanged(ref eEL1, value, Dot.Global.LastEL1());
            }
        }
        string eEL2;
        public string EL2
        {
            get
            {
                return eEL2;
            }
            set
            {
                OnPropertyChanged(ref eEL2, value, Dot.Global.LastEL2());
            }
        }
        string eEL3;
        public string EL3
        {
            get
            {
                return eEL3;
            }
            set
            {
                OnPropertyChanged(ref eEL3, value, Dot.Global.LastEL3());
            }
        }
        string eEL4;
        public string EL4
        {
            get
            {
                return eEL4;
            }
            set
            {
                OnPropertyChanged(ref eEL4, value, Dot.Global.LastEL4());
            }
        }
        string eEL5;
        public string EL5
        {
            get
            {
                return eEL5;
            }
            set
            {
                OnPropertyChanged(ref eEL5, value, Dot.Global.LastEL5());
            }
        }
        string eEL6;
        public string EL6
        {
            get
            {
                return eEL6;
            }
            set
            {
                OnPropertyChanged(ref eEL6, value, Dot.Global.LastEL6());
            }
        }
        string eEL7;
        public string EL7
        {
            get
            {
                return eEL7;
            }
            set
            {
                OnPropertyChanged(ref eEL7, value, Dot.Global.LastEL7());
            }
        }
        string eEL8;
        public string EL8
        {
            get
            {
                return eEL8;
            }
            set
            {
                OnPropertyChanged(ref eEL8, value, Dot.Global.LastEL8());
            }
        }
        string eEL9;
        public string EL9
        {
            get
            {
                return eEL9;
            }
            set
            {
                OnPropertyChanged(ref eEL9, value, Dot.Global.LastEL9());
            }
        }
        string eEL10;
        public string EL10
        {
            get
            {
                return eEL10;
            }
            set
            {
                OnPropertyChanged(ref eEL10, value, Dot.Global.LastEL10());
            }
        }
        string eEL11;
        public string EL11
        {
            get
            {
                return eEL11;
            }
            set
            {
                OnPropertyChanged(ref eEL11, value, Dot.Global.LastEL11());
            }
        }
        string eEL12;
        public string EL12
        {
            get
            {
                return eEL12;
            }
            set
            {
                OnPropertyChanged(ref eEL12, value, Dot.Global.LastEL12());
            }
        }
        string eEL13;
        public string EL13
        {
            get
            {
                return eEL13;
            }
            set
            {
                OnPropertyChanged(ref eEL13, value, Dot.Global.LastEL13());
            }
        }
        string eEL14;
        public string EL14
        {
            get
            {
                return eEL14;
            }
            set
            {
                OnPropertyChanged(ref eEL14, value, Dot.Global.LastEL14());
            }
        }
        string eEL15;
        public string EL15
        {
            get
            {
                return eEL15;
            }
            set
            {
                OnPropertyChanged(ref eEL15, value, Dot.Global.LastEL15());
            }
        }
        string eEL16;
        public string EL16
        {
            get
            {
                return eEL16;
            }
            set
            {
                OnPropertyChanged(ref eEL16, value, Dot.Global.LastEL16());
            }
        }
        string eEL17;
        public string EL17
        {
            get
            {
                return eEL17;
            }
            set
            {
                OnPropertyChanged(ref eEL17, value, Dot.Global.LastEL17());
            }
        }
        string eEL18;
        public string EL18
        {
            get
            {
                return eEL18;
            }
            set
            {
                OnPropertyChanged(ref eEL18, value, Dot.Global.LastEL18());
            }
        }
        string eEL19;
        public string EL19
        {
            get
            {
                return eEL19;
            }
            set
            {
                OnPropertyChanged(ref eEL19, value, Dot.Global.LastEL19());
            }
        }
        /// <summary>
        /// EL20 is the last slot. Adding another means a new field and property plus a matching
        /// line in CreateDefaultSettings, LoadExtraSettings and SaveExtraSettings; otherwise the
        /// value will never be written or read.
        /// </summary>
        string eEL20;
        public string EL20
        {
            get
            {
                return eEL20;
            }
            set
            {
                OnPropertyChanged(ref eEL20, value, Dot.Global.LastEL20());
            }
        }

        /// <summary>
        /// Resolved from Dot.Paths.EL() by the field initializer, which runs before the constructor
        /// body, so the constructor already loads from it. Reassigning it afterwards only affects
        /// later calls to the load, save and default-writing methods.
        /// </summary>
        public string ESettingsFilePath = Dot.Paths.EL();

        /// <summary>
        /// Three cases: no file, a file whose text is empty, and a file with content. The first two
        /// write defaults, pause 50 ms and then load; the third loads directly. A file holding only
        /// whitespace or malformed XML takes the third path, so the exception from the reader
        /// escapes the constructor.
        /// </summary>
        public ExtraSettings()
        {
            if (!File.Exists(ESettingsFilePath))
            {
                CreateDefaultSettings();
                System.Threading.Thread.Sleep(50);
                // CreateDefaultSettings discards its own errors, so if the default file could not
                // be written, this load is where the failure first shows, as an exception from
                // XmlReader.Create or Read.
                LoadExtraSettings();
            }
            else
            {
                // The whole file is read only to test for zero length; File.ReadAllText drops a
                // byte-order mark, so a file containing nothing else also counts as empty.
                if (File.ReadAllText(ESettingsFilePath).Length == 0)
                {
                    CreateDefaultSettings();
                    System.Threading.Thread.Sleep(50);
                    LoadExtraSettings();
                }
                else
                {
                    LoadExtraSettings();
                }
            }
        }

        /// <summary>
        /// Writes a file at ESettingsFilePath holding every key with its default value, replacing
        /// any file already there. The directory from Dot.Global.LocalAppDir() is created outside
        /// the try, so a failure there reaches the caller. Any failure after that point, including
        /// in the permission step, is dropped by the empty catch.
        /// </summary>
        public void CreateDefaultSettings()
        {
            Directory.CreateDirectory(Dot.Global.LocalAppDir());
            try
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                XmlWriter writer = XmlWriter.Create(ESettingsFilePath, settings);

                // Document shape: an outer element, two comments, then one inner element named by
                // Dot.Global.Element() that carries all twenty-seven values as attributes;
                // LoadExtraSettings looks only at that inner element.
                writer.WriteStartDocument();
                writer.WriteStartElement(Dot.Global.EX());
                writer.WriteComment(Dot.Global.EXP1());
                writer.WriteComment(Dot.Global.EXP2());
                writer.WriteStartElement(Dot.Global.Element());
                // Defaults: the three Pos keys share Default(), the Daltevia size uses Default2(),
                // the Designer and Manager sizes share Default3(), and the monitor count uses
                // Default4().
                writer.WriteAttributeString(Dot.Global.ExtraLastDalteviaPos(), Dot.Global.Default());
                writer.WriteAttributeString(Dot.Global.ExtraLastDesignerPos(), Dot.Global.Default());
                writer.WriteAttributeString(Dot.Global.ExtraLastManagerPos(), Dot.Global.Default());
                writer.WriteAttributeString(Dot.Global.ExtraLastDalteviaSize(), Dot.Global.Default2());
                writer.WriteAttributeString(Dot.Global.ExtraLastDesignerSize(), Dot.Global.Default3());
                writer.WriteAttributeString(Dot.Global.ExtraLastManagerSize(), Dot.Global.Default3());
                writer.WriteAttributeString(Dot.Global.ExtraLastMonitorCount(), Dot.Global.Default4());
                // All twenty EL attributes start from the same Default5() value.
                writer.WriteAttributeString(Dot.Global.LastEL1(), Dot.Global.Default5());
                writer.WriteAttributeString(Dot.Global.LastEL2(), Dot.Global.Default5());
                writer.WriteAttributeString(Dot.Global.LastEL3(), Dot.Global.Default5());
                writer.WriteAttributeString(Dot.Global.LastEL4(), Dot.Global.Default5());
                writer.WriteAttributeString(Dot.Global.LastEL5(), Dot.Global.Default5());
                writer.WriteAttributeString(Dot.Global.LastEL6(), Dot.Global.Default5());
                writer.WriteAttributeString(Dot.Global.LastEL7(), Dot.Global.Default5());
                writer.WriteAttributeString(Dot.Global.LastEL8(), Dot.Global.Default5());
                writer.WriteAttributeString(Dot.Global.LastEL9(), Dot.Global.Default5());
                writer.WriteAttributeString(Dot.Global.LastEL10(), Dot.Global.Default5());
                writer.WriteAttributeString(Dot.Global.LastEL11(), Dot.Global.Default5());
                writer.WriteAttributeString(Dot.Global.LastEL12(), Dot.Global.Default5());
                writer.WriteAttributeString(Dot.Global.LastEL13(), Dot.Global.Default5());
                writer.WriteAttributeString(Dot.Global.LastEL14(), Dot.Global.Default5());
                writer.WriteAttributeString(Dot.Global.LastEL15(), Dot.Global.Default5());
                writer.WriteAttributeString(Dot.Global.LastEL16(), Dot.Global.Default5());
                writer.WriteAttributeString(Dot.Global.LastEL17(), Dot.Global.Default5());
                writer.WriteAttributeString(Dot.Global.LastEL18(), Dot.Global.Default5());
                writer.WriteAttributeString(Dot.Global.LastEL19(), Dot.Global.Default5());
                writer.WriteAttributeString(Dot.Global.LastEL20(), Dot.Global.Default5());
                writer.WriteEndElement();
                writer.WriteEndDocument();
                // Flush and Close complete the document and release the writer's handle on the
                // file before the attribute and access changes that follow.
                writer.Flush();
                writer.Close();
                // The attribute reset and access change act on the path returned by
                // Dot.Global.EL11(), a member separate from the EL11 property and from
                // Dot.Global.LastEL11().
                string eFilePath = Dot.Global.EL11();
                File.SetAttributes(eFilePath, FileAttributes.Normal);//must unlock the file. read-only error otherwise.
                // This call is still inside the try, so if it throws, the settings file just
                // written stays as it is and no error is reported.
                AllowEverybodyToWriteToFile(eFilePath);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Adds one Allow rule giving FullControl to the well-known World SID, the Everyone group,
        /// to the access rules already on iFile, and writes the combined list back. The path is
        /// wrapped in a DirectoryInfo, so its rules are read and written as DirectorySecurity.
        /// ObjectInherit and ContainerInherit with NoPropagateInherit pass the rule to immediate
        /// children only. Exceptions are not caught here and go to the caller.
        /// </summary>
        void AllowEverybodyToWriteToFile(string iFile)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(iFile);
            DirectorySecurity directorySecurity = directoryInfo.GetAccessControl();
            // WorldSid needs no domain, hence the null domain argument.
            SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
            FileSystemAccessRule fileSystemAccessRule
                = new FileSystemAccessRule(everyone, FileSystemRights.FullControl,
                                               InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit,
                                               PropagationFlags.NoPropagateInherit, AccessControlType.Allow);
            directorySecurity.AddAccessRule(fileSystemAccessRule);
            directoryInfo.SetAccessControl(directorySecurity);
        }

        /// <summary>
        /// Reads the file forward and, for each start element named Dot.Global.Element(), assigns
        /// all twenty-seven attributes through the property setters. GetAttribute returns null for
        /// an absent attribute, so a key missing from the file sets its property to null instead of
        /// keeping the previous value. If there are several matching elements, the last one wins.
        /// Opening and parsing errors are not caught here.
        /// </summary>
        public void LoadExtraSettings()
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreWhitespace = true;
            // Skips the comments written into the file, so only elements and their attributes
            // reach the loop.
            settings.IgnoreComments = true;
            settings.CloseInput = true;

            XmlReader reader = XmlReader.Create(ESettingsFilePath, settings);
            while (reader.Read())
            {
                if (reader.IsStartElement())
                {
                    // string.Equals compares ordinally and case-sensitively against the element's
                    // qualified name; the outer element and any other element are passed over.
                    if (reader.Name.Equals(Dot.Global.Element()))
                    {
                        LastDalteviaPos = reader.GetAttribute(Dot.Global.ExtraLastDalteviaPos());
                        LastDesignerPos = reader.GetAttribute(Dot.Global.ExtraLastDesignerPos());
                        LastManagerPos = reader.GetAttribute(Dot.Global.ExtraLastManagerPos());
                        LastDalteviaSize = reader.GetAttribute(Dot.Global.ExtraLastDalteviaSize());
                        LastDesignerSize = reader.GetAttribute(Dot.Global.ExtraLastDesignerSize());
                        LastManagerSize = reader.GetAttribute(Dot.Global.ExtraLastManagerSize());
                        LastMonitorCount = reader.GetAttribute(Dot.Global.ExtraLastMonitorCount());
                        EL1 = reader.GetAttribute(Dot.Global.LastEL1());
                        EL2 = reader.GetAttribute(Dot.Global.LastEL2());
                        EL3 = reader.GetAttribute(Dot.Global.LastEL3());
                        EL4 = reader.GetAttribute(Dot.Global.LastEL4());
                        EL5 = reader.GetAttribute(Dot.Global.LastEL5());
                        EL6 = reader.GetAttribute(Dot.Global.LastEL6());
                        EL7 = reader.GetAttribute(Dot.Global.LastEL7());
                        EL8 = reader.GetAttribute(Dot.Global.LastEL8());
                        EL9 = reader.GetAttribute(Dot.Global.LastEL9());
                        EL10 = reader.GetAttribute(Dot.Global.LastEL10());
                        EL11 = reader.GetAttribute(Dot.Global.LastEL11());
                        EL12 = reader.GetAttribute(Dot.Global.LastEL12());
                        EL13 = reader.GetAttribute(Dot.Global.LastEL13());
                        EL14 = reader.GetAttribute(Dot.Global.LastEL14());
                        EL15 = reader.GetAttribute(Dot.Global.LastEL15());
                        EL16 = reader.GetAttribute(Dot.Global.LastEL16());
                        EL17 = reader.GetAttribute(Dot.Global.LastEL17());
                        EL18 = reader.GetAttribute(Dot.Global.LastEL18());
                        EL19 = reader.GetAttribute(Dot.Global.LastEL19());
                        EL20 = reader.GetAttribute(Dot.Global.LastEL20());
                    }
                }
            }
            // Releases the file once the whole document has been read, so a later save can
            // overwrite it.
            reader.Close();
            reader.Dispose();
        }

        /// <summary>
        /// Overwrites ESettingsFilePath with the current property values in the layout
        /// CreateDefaultSettings writes, so LoadExtraSettings reads both alike. It does not create
        /// the directory or change file attributes or access rules. Its errors are shown in a
        /// message box prefixed with Dot.Global.ExceptionText() instead of being discarded.
        /// </summary>
        public void SaveExtraSettings()
        {
            try
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                XmlWriter writer = XmlWriter.Create(ESettingsFilePath, settings);

                writer.WriteStartDocument();
                writer.WriteStartElement(Dot.Global.EX());
                writer.WriteComment(Dot.Global.EXP1());
                writer.WriteComment(Dot.Global.EXP2());
                writer.WriteStartElement(Dot.Global.Element());
                // Names and order here match CreateDefaultSettings; if a key changed here but not
                // in LoadExtraSettings, that value would come back as null on the next load.
                writer.WriteAttributeString(Dot.Global.ExtraLastDalteviaPos(), LastDalteviaPos);
                writer.WriteAttributeString(Dot.Global.ExtraLastDesignerPos(), LastDesignerPos);
                writer.WriteAttributeString(Dot.Global.ExtraLastManagerPos(), LastManagerPos);
                writer.WriteAttributeString(Dot.Global.ExtraLastDalteviaSize(), LastDalteviaSize);
                writer.WriteAttributeString(Dot.Global.ExtraLastDesignerSize(), LastDesignerSize);
                writer.WriteAttributeString(Dot.Global.ExtraLastManagerSize(), LastManagerSize);
                writer.WriteAttributeString(Dot.Global.ExtraLastMonitorCount(), LastMonitorCount);
                writer.WriteAttributeString(Dot.Global.LastEL1(), EL1);
                writer.WriteAttributeString(Dot.Global.LastEL2(), EL2);
                writer.WriteAttributeString(Dot.Global.LastEL3(), EL3);
                writer.WriteAttributeString(Dot.Global.LastEL4(), EL4);
                writer.WriteAttributeString(Dot.Global.LastEL5(), EL5);
                writer.WriteAttributeString(Dot.Global.LastEL6(), EL6);
                writer.WriteAttributeString(Dot.Global.LastEL7(), EL7);
                writer.WriteAttributeString(Dot.Global.LastEL8(), EL8);
                writer.WriteAttributeString(Dot.Global.LastEL9(), EL9);
                writer.WriteAttributeString(Dot.Global.LastEL10(), EL10);
                writer.WriteAttributeString(Dot.Global.LastEL11(), EL11);
                writer.WriteAttributeString(Dot.Global.LastEL12(), EL12);
                writer.WriteAttributeString(Dot.Global.LastEL13(), EL13);
                writer.WriteAttributeString(Dot.Global.LastEL14(), EL14);
                writer.WriteAttributeString(Dot.Global.LastEL15(), EL15);
                writer.WriteAttributeString(Dot.Global.LastEL16(), EL16);
                writer.WriteAttributeString(Dot.Global.LastEL17(), EL17);
                writer.WriteAttributeString(Dot.Global.LastEL18(), EL18);
                writer.WriteAttributeString(Dot.Global.LastEL19(), EL19);
                writer.WriteAttributeString(Dot.Global.LastEL20(), EL20);
                writer.WriteEndElement();
                writer.WriteEndDocument();
                writer.Flush();
                writer.Close();
            }
            catch (Exception ex)
            {
                // The method then returns normally, so callers get no sign of the failure beyond
                // the message box.
                System.Windows.MessageBox.Show(Dot.Global.ExceptionText() + ex.Message);
            }
        }

    }
}
