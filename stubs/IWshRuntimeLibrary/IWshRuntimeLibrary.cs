// Stand-in for the IWshRuntimeLibrary interop assembly (Windows Script Host Object Model, COM; not
// served by any registry): the called members of the WshShell object and its shortcuts, declared as
// the COM dispatch interfaces they are, so that the shell object the callers create from the WshShell
// CLSID is reached through them and Windows Script Host writes the shortcut.
using System.Runtime.InteropServices;

namespace IWshRuntimeLibrary
{
    /// <summary>The WshShell object (its IWshShell3 interface).</summary>
    [ComImport, Guid("41904400-BE18-11D3-A28B-00104BD35090"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface WshShell
    {
        [DispId(100)]
        IWshCollection SpecialFolders { get; }

        /// <summary>Opens (or starts) the shortcut at pathLink; nothing is written until Save.</summary>
        [DispId(1002)]
        object CreateShortcut(string pathLink);
    }

    [ComImport, Guid("F935DC27-1CF0-11D0-ADB9-00C04FD58A0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWshCollection
    {
        [DispId(0)]
        object Item(ref object index);
    }

    [ComImport, Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWshShortcut
    {
        [DispId(1001)]
        string Description { get; set; }

        [DispId(1003)]
        string IconLocation { get; set; }

        [DispId(1005)]
        string TargetPath { get; set; }

        [DispId(1007)]
        string WorkingDirectory { get; set; }

        [DispId(2001)]
        void Save();
    }
}
