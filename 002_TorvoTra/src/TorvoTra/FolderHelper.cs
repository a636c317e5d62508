using System.IO;
using Globals;

namespace TorvoTra
{
    /// <summary>
    /// The folder of the program's own sounds (AddCommands.mp3, success.mp3, NotificationSound.mp3).
    /// </summary>
    static class FolderHelper
    {
        public static string GetCommandDestFolder() => Path.Combine(StaticFilePath.StartPathFolder, "Resources");
    }
}
