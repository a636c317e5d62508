// Stand-in for SharpDX.DirectInput (DirectInput game controllers; not served by any registry, only the
// SharpDX core is): a plain stand-in of the device layer with no controller attached. DirectInput lists
// no device, so no Joystick can be created.
using System;
using System.Collections.Generic;

namespace SharpDX.DirectInput
{
    public enum DeviceType
    {
        Device = 17,
        Mouse = 18,
        Keyboard = 19,
        Joystick = 20,
        Gamepad = 21,
        Driving = 22,
        Flight = 23,
        FirstPerson = 24,
    }

    [Flags]
    public enum DeviceEnumerationFlags
    {
        AllDevices = 0,
        AttachedOnly = 1,
    }

    /// <summary>The DirectInput error codes that the callers test for.</summary>
    public static class ResultCode
    {
        public static readonly ResultDescriptor InputLost =
            new ResultDescriptor(unchecked((int)0x8007001E), "SharpDX.DirectInput", "DIERR_INPUTLOST", "InputLost");
        public static readonly ResultDescriptor NotAcquired =
            new ResultDescriptor(unchecked((int)0x8007000C), "SharpDX.DirectInput", "DIERR_NOTACQUIRED", "NotAcquired");
        public static readonly ResultDescriptor DeviceNotRegistered =
            new ResultDescriptor(unchecked((int)0x80040154), "SharpDX.DirectInput", "DIERR_DEVICENOTREG", "DeviceNotRegistered");
    }

    public class DeviceInstance
    {
        public Guid InstanceGuid { get; set; }
        public string InstanceName { get; set; } = string.Empty;
    }

    public class DirectInput : IDisposable
    {
        /// <summary>Lists the devices of a type: none is attached here.</summary>
        public IList<DeviceInstance> GetDevices(DeviceType deviceType, DeviceEnumerationFlags flags)
        {
            return new List<DeviceInstance>();
        }

        public void Dispose()
        {
        }
    }

    public class DeviceProperties
    {
        public int BufferSize { get; set; }
        public int JoystickId { get; set; }
    }

    public class Joystick : IDisposable
    {
        /// <summary>Opens the device with this instance GUID; DirectInput knows none, so it fails as DirectInput does.</summary>
        public Joystick(DirectInput directInput, Guid deviceGuid)
        {
            throw new SharpDXException(ResultCode.DeviceNotRegistered);
        }

        public DeviceProperties Properties { get; } = new DeviceProperties();

        public DeviceInstance Information { get; } = new DeviceInstance();

        public void Acquire()
        {
        }

        public void Unacquire()
        {
        }

        public JoystickUpdate[] GetBufferedData()
        {
            return new JoystickUpdate[0];
        }

        public void Dispose()
        {
        }
    }

    public struct JoystickUpdate
    {
        public JoystickOffset Offset { get; set; }
        public int Value { get; set; }
        public int Timestamp { get; set; }
        public int Sequence { get; set; }
    }
}
