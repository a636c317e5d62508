namespace PluginDesigner
{
    /// <summary>Messages of the command and mode tasks.</summary>
    public static class EnglishStatics
    {
        public const string ADD_SIMPLE_CMD_MESSAGE = "Choose the command to pair as a reverse command.";
        public const string CANT_CHANGE_MODE = "The mode cannot be changed now.";
        public const string CANT_CLONE_COMMAND_MESSAGE = "This command cannot be cloned.";
        public const string CANT_EDIT_MODE_MESSAGE = "The modes of this plugin cannot be edited.";
        public const string ENTER_CMD_NAME_FOR_CLONING = "Enter a name for the cloned command.";
        public const string NO_OPPOSITES_MESSAGE = "There is no command to pair as its reverse.";
        public const string PF_D_ACTION_TYPE = "This action type cannot be used here.";
        public const string UNSPPORTED_CMD = "This command is not supported.";
        public const string UNSUPPORTED_CMD = "This command is not supported.";
        public const string UPDATING_MODE_NAME = "Updating the mode name...";
        public const string WGI_LOCKED_MESSAGE = "This plugin is locked by another configurator.";
    }
}
