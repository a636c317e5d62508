using PluginDesigner.Models;
using PluginDesigner.Properties;
using SimpleWPF.ViewModels;

namespace PluginDesigner.ViewModels
{
    /// <summary>
    /// The action types the command tasks compare against (the EType values of DesignerText), the
    /// button types, and the messages of the command checks.
    /// </summary>
    public partial class PluginDesignerViewModel : NavigationViewModelBase
    {
        private const string TextCommandControlCharacterKeyPress = DesignerText.KeyPressAndRelease;
        private const string TextCommandControlCharacterKeyHold = DesignerText.KeyPressAndHold;
        private const string TextCommandControlCharacterWizardActive = DesignerText.KeyRelease;
        private const string TextCommandControlCharacterConfidenceLogic = DesignerText.KeyCombo;
        private const string TextCommandControlCharacterHelpCharacter = DesignerText.ResetKeyMonitors;
        private const string TextCommandControlCharacterVoiceCommands = DesignerText.ResetCmdLocks;
        private const string TextCommandControlCharacterCommandeering = DesignerText.MousePressAndRelease;
        private const string TextCommandRepeat = DesignerText.MousePressAndHold;
        private const string TextCommandHBarSpokenCommands = DesignerText.MouseRelease;
        private const string TextCommandMBarSpokenCommands = DesignerText.MouseScroll;
        private const string TextCommandResultsBar = DesignerText.MouseMoveAbsolute;
        private const string TextCommandHBarCommandeering = DesignerText.MouseMoveRelative;
        private const string TextCommandMBarCommandeering = DesignerText.MouseMoveAndRecenter;
        private const string TextCommandHBarKeyNames = DesignerText.MousePointToPointStart;
        private const string TextCommandMBarKeyNames = DesignerText.MousePointToPointEnd;
        private const string TextCommandPause = DesignerText.HoldDelay;
        private const string TextCommand = DesignerText.SendText;
        private const string TextCommandExecuteCmd = DesignerText.ExecuteCommand;
        private const string TextCommandSound = DesignerText.PlayMp3;
        private const string TextCommandChangeMode = DesignerText.ChangeMode;
        private const string TextCommandPlayerKey = DesignerText.SwitchToMode;
        private const string TextCommandPlayerJAW = DesignerText.LoadMode;
        private const string TextCommandControlCharacterBackground = DesignerText.LoadPlugin;

        private static string ButtonPress => Resources.BtnMainPress;
        private static string ButtonHold => Resources.BtnMainHold;
        private static string ButtonRelease => Resources.BtnMainUp;

        /// <summary>The Partof of a command that is no sim command's part.</summary>
        private const string Complete = "";

        private const string AddSpokenCommandModeHelper = "Say or type the spoken command, choose its category, then add it.";
        private const string AddCommandModeHelper = "Enter the spoken command and its category.";
        private const string ExecutingCommandModeHelper = "Choose the command to execute; its running time is added as the wait.";
        private const string ParamLimitMsg = "A value is out of its range.";
        private const string SpknCmdError = "Enter a spoken command.";
        private const string SpknCmdExistsError = "A command with that spoken text already exists in this mode.";
        private const string SpknCmdWhitespaceFront = "A spoken command cannot start with a space.";
        private const string SpknCmdWhitespaceback = "A spoken command cannot end with a space.";
        private const string SpknCmdWhitespaceFrontedit = SpknCmdWhitespaceFront;
        private const string SpknCmdWhitespacebackedit = SpknCmdWhitespaceback;
        private const string CatNameError = "A category name cannot be empty or start or end with a space.";
        private const string NoCategorySelectedError = "Choose a category.";
        private const string NoCategoryAddedError = "Enter the new category's name.";
        private const string TogglesNotSet = "Choose press, hold or release for the controller button.";
        private const string ButtonPressionsNotSet = "Choose how the controller button is pressed.";
        private const string ControllerButtonDuplicationError = "That controller button is already bound to another command.";
        private const string XboxbuttonsMiss = "Record the Xbox controller button first.";
        private const string Joy1buttonsMiss = "Record the joystick button first.";
        private const string WindowsGameInterfaceLockedError = "This plugin is locked: its commands cannot be changed.";

        private void ClearCategoryItems()
        {
            NewCat = null;
        }

        // A command that runs other commands, changes mode or loads a plugin is not offered as a
        // target of an execute action, so no command can start a loop.
        private static bool ExcludesFromCmd1(ECommand.EAction a) => a.EType == TextCommandExecuteCmd;
        private static bool ExcludesFromCmd2(ECommand.EAction a) => a.EType == TextCommandChangeMode;
        private static bool ExcludesFromCmd3(ECommand.EAction a) => a.EType == TextCommandControlCharacterBackground;
        private static bool ExcludesFromMain1(ECommand.EAction a) => ExcludesFromCmd1(a);
        private static bool ExcludesFromMain2(ECommand.EAction a) => ExcludesFromCmd2(a);
        private static bool ExcludesFromMain3(ECommand.EAction a) => ExcludesFromCmd3(a);
        private static bool ExcludesFromMain4(ECommand.EAction a) => a.EType == DesignerText.ExecuteEventCommand;
        private static bool ExcludesFromPrimary1(ECommand.EAction a) => ExcludesFromCmd1(a);
        private static bool ExcludesFromPrimary2(ECommand.EAction a) => ExcludesFromCmd2(a);
        private static bool ExcludesFromPrimary3(ECommand.EAction a) => ExcludesFromCmd3(a);
        private static bool ExcludesFromPrimary4(ECommand.EAction a) => ExcludesFromMain4(a);
    }
}
