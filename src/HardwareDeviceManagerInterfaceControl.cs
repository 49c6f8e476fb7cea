using System.Collections.Generic;
using System.Linq;
using Stubs;

namespace Intel.GALDETRO.Hardware.HardwareDeviceManager
{
    public delegate void DeviceInsertedHandler();

    public delegate void DeviceRemovedHandler();

    /// <summary>
    /// Tells which devices are on the USB bus.
    /// </summary>
    public static class HardwareDeviceManagerInterfaceControl
    {
        /// <summary>
        /// The serial numbers of the Thumbking boards connected now.
        /// </summary>
        public static List<string> GetConnectedThumbkingDevices()
        {
            return UsbBus.Thumbkings.Select(board => board.SerialNumber).ToList();
        }
    }
}
