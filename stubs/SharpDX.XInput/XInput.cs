// Stand-in for SharpDX.XInput (Xbox controllers; not served by any registry, only the SharpDX core is):
// a plain stand-in of the device layer in which no controller is connected.
using System;

namespace SharpDX.XInput
{
    public enum UserIndex
    {
        One = 0,
        Two = 1,
        Three = 2,
        Four = 3,
        Any = 255,
    }

    [Flags]
    public enum GamepadButtonFlags : short
    {
        None = 0,
        DPadUp = 0x0001,
        DPadDown = 0x0002,
        DPadLeft = 0x0004,
        DPadRight = 0x0008,
        Start = 0x0010,
        Back = 0x0020,
        LeftThumb = 0x0040,
        RightThumb = 0x0080,
        LeftShoulder = 0x0100,
        RightShoulder = 0x0200,
        A = 0x1000,
        B = 0x2000,
        X = 0x4000,
        Y = unchecked((short)0x8000),
    }

    public struct Gamepad
    {
        public GamepadButtonFlags Buttons;
    }

    public struct State
    {
        public int PacketNumber;
        public Gamepad Gamepad;
    }

    public class Controller
    {
        // ERROR_DEVICE_NOT_CONNECTED as an HRESULT, what XInputGetState reports for an empty slot.
        private static readonly Result DeviceNotConnected = new Result(unchecked((int)0x8007048F));

        public Controller(UserIndex userIndex = UserIndex.Any)
        {
            UserIndex = userIndex;
        }

        public UserIndex UserIndex { get; }

        /// <summary>No controller is connected here.</summary>
        public bool IsConnected => false;

        public State GetState()
        {
            throw new SharpDXException(DeviceNotConnected);
        }
    }
}
