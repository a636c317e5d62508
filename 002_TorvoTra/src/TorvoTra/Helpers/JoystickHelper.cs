/*
 * Finds attached game controllers through DirectInput and opens them for reading. GetGUIDs queries
 * five device classes in turn and collects their instance GUIDs, GetGameControllers wraps each
 * GUID in a Joystick without acquiring it, and HookJoystick opens one device with a 128-entry
 * buffer and acquires it so buffered reads can start.
 */
using System;
using System.Collections.Generic;
using SharpDX.DirectInput;

namespace TorvoTra.Helpers
{
    public class JoystickHelper
    {
        /// <summary>
        /// One DirectInput object is shared by every Joystick this helper creates.
        /// </summary>
        private DirectInput _directInput = new DirectInput();

        public List<Guid> GetGUIDs()
        {
            var joystickGuids = new List<Guid>();
            // Only attached devices are listed, in query order: joysticks, gamepads, first-person,
            // flight, then driving devices; an empty list means none was found.
            foreach (var deviceInstance in _directInput.GetDevices(DeviceType.Joystick,
                        DeviceEnumerationFlags.AttachedOnly))
            {
                joystickGuids.Add(deviceInstance.InstanceGuid);
            }

            foreach (var deviceInstance in _directInput.GetDevices(DeviceType.Gamepad,
                        DeviceEnumerationFlags.AttachedOnly))
            {
                joystickGuids.Add(deviceInstance.InstanceGuid);
            }

            foreach (var deviceInstance in _directInput.GetDevices(DeviceType.FirstPerson,
                        DeviceEnumerationFlags.AttachedOnly))
            {
                joystickGuids.Add(deviceInstance.InstanceGuid);
            }

            foreach (var deviceInstance in _directInput.GetDevices(DeviceType.Flight,
                        DeviceEnumerationFlags.AttachedOnly))
            {
                joystickGuids.Add(deviceInstance.InstanceGuid);
            }

            foreach (var deviceInstance in _directInput.GetDevices(DeviceType.Driving,
                        DeviceEnumerationFlags.AttachedOnly))
            {
                joystickGuids.Add(deviceInstance.InstanceGuid);
            }

            return joystickGuids;
        }

        public List<Joystick> GetGameControllers(List<Guid> guids)
        {
            var joysticks = new List<Joystick>();
            foreach (var guid in guids)
            {
                // These are not acquired, so they cannot be polled until Acquire is called on
                // them.
                var joystick = new Joystick(_directInput, guid);
                joysticks.Add(joystick);
            }

            return joysticks;
        }

        public Joystick HookJoystick(Guid guid)
        {
            // Instantiate the joystick
            var joystick = new Joystick(_directInput, guid);

            // Set BufferSize in order to use buffered data.
            joystick.Properties.BufferSize = 128;

            // Aquire the joystick
            joystick.Acquire();
            return joystick;
        }

    }
}
