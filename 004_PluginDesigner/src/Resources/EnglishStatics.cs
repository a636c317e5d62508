namespace PluginDesigner
{
    /// <summary>Messages of the command and mode tasks.</summary>
    public static class EnglishStatics
    {
        public const string ADD_SIMPLE_CMD_MESSAGE = "Add simple cmd message.";
        public const string CANT_CHANGE_MODE = "Cant change mode.";
        public const string CANT_CLONE_COMMAND_MESSAGE = "Cant clone command message.";
        public const string CANT_EDIT_MODE_MESSAGE = "Cant edit mode message.";
        public const string ENTER_CMD_NAME_FOR_CLONING = "Enter cmd name for cloning.";
        public const string NO_OPPOSITES_MESSAGE = "No opposites message.";
        public const string PF_D_ACTION_TYPE = "Pf d action type.";
        public const string UNSPPORTED_CMD = "Unspported cmd.";
        public const string UNSUPPORTED_CMD = "Unsupported cmd.";
        public const string UPDATING_MODE_NAME = "Updating mode name.";
        public const string WGI_LOCKED_MESSAGE = "Wgi locked message.";
    }
}
