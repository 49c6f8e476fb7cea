// Stand-in for the USB bus that the Thumbking boards and power splitters hang on, which these
// machines lack: the host (or a test) plugs and unplugs the stand-in devices here.
using System;
using System.Collections.Generic;

namespace Stubs
{
    /// <summary>
    /// The devices plugged in now; the events carry the serial number of the device.
    /// </summary>
    public static class UsbBus
    {
        public static List<ThumbkingBoard> Thumbkings { get; } = new List<ThumbkingBoard>();
        public static List<PowerSplitterDevice> PowerSplitters { get; } = new List<PowerSplitterDevice>();

        public static event Action<string> DeviceArrived;

        public static event Action<string> DeviceRemoved;

        public static void Plug(ThumbkingBoard board)
        {
            Thumbkings.Add(board);
            DeviceArrived?.Invoke(board.SerialNumber);
        }

        public static void Plug(PowerSplitterDevice powerSplitter)
        {
            PowerSplitters.Add(powerSplitter);
            DeviceArrived?.Invoke(powerSplitter.SerialNumber);
        }

        public static void Unplug(string serialNumber)
        {
            Thumbkings.RemoveAll(board => board.SerialNumber == serialNumber);
            PowerSplitters.RemoveAll(powerSplitter => powerSplitter.SerialNumber == serialNumber);
            DeviceRemoved?.Invoke(serialNumber);
        }
    }
}
