using System.Collections.Generic;
using Intel.GALDETRO.Hardware.HardwareDeviceManager;

namespace Intel.GALDETRO.Services.PowerSplitter
{
    /// <summary>
    /// One power splitter on the USB bus.
    /// </summary>
    public interface IPowerSplitterInterface
    {
        void Open();

        void Close();

        string GetDeviceSerialNumber();

        /// <summary>
        /// The outlets as they are now.
        /// </summary>
        IList<Port> GetPorts();

        void SetPortPower(Port port, POWER power);

        void SetPowerON();

        void SetPowerOFF();

        event DeviceInsertedHandler OnDeviceInserted;

        event DeviceRemovedHandler OnDeviceRemoved;
    }
}
