/*
 * Finds attached game controllers through DirectInput and opens them. GetGUIDs gathers instance
 * GUIDs by device type, GetGameControllers wraps a list of GUIDs in Joystick objects without
 * acquiring them, and HookJoystick creates one device and acquires it for reading. All three
 * methods share the helper's single DirectInput instance.
 */
using SharpDX.DirectInput;
using System.Collections.Generic;

namespace PluginDesigner.Helpers
{
    public class JoystickHelper
    {
        private DirectInput directInput = new DirectInput();

        /// <summary>
        /// Returns GUIDs grouped by type: joysticks, then gamepads, first-person, flight and
        /// driving devices. AttachedOnly leaves out devices that are not plugged in, and with none
        /// attached the list is empty.
        /// </summary>
        public List<System.Guid> GetGUIDs()
        {
            List<System.Guid> list = new List<System.Guid>();
            foreach (DeviceInstance device in directInput.GetDevices(DeviceType.Joystick,
            DeviceEnumerationFlags.AttachedOnly))
            {
                list.Add(device.InstanceGuid);
            }
            foreach (DeviceInstance device in directInput.GetDevices(DeviceType.Gamepad,
                    DeviceEnumerationFlags.AttachedOnly))
            {
                list.Add(device.InstanceGuid);
            }
            foreach (DeviceInstance device in directInput.GetDevices(DeviceType.FirstPerson,
                    DeviceEnumerationFlags.AttachedOnly))
            {
                list.Add(device.InstanceGuid);
            }
            foreach (DeviceInstance device in directInput.GetDevices(DeviceType.Flight,
                    DeviceEnumerationFlags.AttachedOnly))
            {
                list.Add(device.InstanceGuid);
            }
            foreach (DeviceInstance device in directInput.GetDevices(DeviceType.Driving,
                    DeviceEnumerationFlags.AttachedOnly))
            {
                list.Add(device.InstanceGuid);
            }
            return list;
        }

        public List<Joystick> GetGameControllers(List<System.Guid> guids)
        {
            List<Joystick> list = new List<Joystick>();
            foreach (System.Guid guid in guids)
            {
                // The Joystick is not acquired here, so it can't be read until Acquire is called
                // on it.
                var joystick = new Joystick(directInput, guid);
                list.Add(joystick);
            }
            return list;
        }

        public Joystick HookJoystick(System.Guid guid)
        {
            var joystick = new Joystick(directInput, guid);
            // BufferSize has to be set before Acquire, because DirectInput refuses that property
            // change on an acquired device. The value 128 is how many buffered input events the
            // device keeps between reads.
            joystick.Properties.BufferSize = 128;
            joystick.Acquire();
            return joystick;
        }
    }
}
