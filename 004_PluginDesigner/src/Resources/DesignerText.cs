namespace PluginDesigner
{
    /// <summary>The action types (EType values) and texts of the action editor.</summary>
    public static class DesignerText
    {
        public const string AppLoad = "LOADAPP";
        public const string ChangeMode = "CHANGEMODE";
        public const string ExecuteCommand = "EXECUTECMD";
        public const string ExecuteCommandHelp = "Choose the command to run and the time to wait for it.";
        public const string ExecuteEventCommand = "EXECUTEEVENT";
        public const string HoldDelay = "HOLD";
        public const string InfoOnlyAction = "INFO";
        public const string InfoOnlyActionHelp = "This action is for information only and cannot be edited.";
        public const string KeyCombo = "Key Combo";
        public const string KeyPressAndHold = "Press and Hold";
        public const string KeyPressAndRelease = "Press and Release";
        public const string KeyRelease = "Release";
        public const string LeftAlt = "LMenu";
        public const string LeftCtrl = "LControlKey";
        public const string LeftMouse = "LEFT";
        public const string LeftShift = "LShiftKey";
        public const string LoadMode = "REDIRECTLASTMODE";
        public const string LoadPlugin = "LOADPLUGIN";
        public const string LockedHelp = "This plugin is locked: its commands cannot be edited.";
        public const string MiddleMouse = "MIDDLE";
        public const string MouseMoveAbsolute = "MOUSEDEFAULTSTART";
        public const string MouseMoveAbsoluteLabel = "Move the mouse to a point";
        public const string MouseMoveAbsoluteRoundTrip = "MOUSEROUNDTRIP";
        public const string MouseMoveAbsoluteRoundTripLabel = "Move the mouse to a point and back";
        public const string MouseMoveAndRecenter = "MOUSEDISTART";
        public const string MouseMoveAndRecenterLabel = "Move the mouse and return to centre";
        public const string MouseMoveRelative = "MOUSEDOWN";
        public const string MouseMoveRelativeLabel = "Move the mouse by an offset";
        public const string MousePointToPointEnd = "MOUSEDAEND";
        public const string MousePointToPointEndLabel = "Drag from point to point: end";
        public const string MousePointToPointStart = "MOUSEDASTART";
        public const string MousePointToPointStartLabel = "Drag from point to point: start";
        public const string MousePressAndHold = "MOUSEHOLD";
        public const string MousePressAndHoldLabel = "Mouse button press and hold";
        public const string MousePressAndRelease = "MOUSEPRESS";
        public const string MousePressAndReleaseLabel = "Mouse button press and release";
        public const string MouseRelease = "MOUSEUP";
        public const string MouseReleaseLabel = "Mouse button release";
        public const string MouseScroll = "MOUSEWHEEL";
        public const string MouseScrollLabel = "Mouse wheel scroll";
        public const string PlayMp3 = "MP3FILE";
        public const string PointToPointScaleHint = "Scale of the start and end points, from -1 to 1.";
        public const string ResetCmdLocks = "Reset Command Locks";
        public const string ResetKeyMonitors = "Reset Key Monitors";
        public const string ReturnToCoordinates = "MOUSERETURN";
        public const string RightAlt = "RMenu";
        public const string RightCtrl = "RControlKey";
        public const string RightMouse = "RIGHT";
        public const string RightShift = "RShiftKey";
        public const string ScaleHint = "Scale: the share of the screen size, from -1 to 1.";
        public const string ScrollDown = "-2000";
        public const string ScrollUp = "2000";
        public const string SendText = "SENDTEXT";
        public const string SwitchToMode = "REDIRECTMASTER";
        public const string WebLoad = "OPENWEBSITE";
    }
}
