/*
 * Switches one power splitter by reading and writing that device's Outlets array directly. Open
 * subscribes to the static UsbBus events and Close unsubscribes, and only events carrying this
 * splitter's serial number are passed on to OnDeviceInserted or OnDeviceRemoved.
 */
using System;
using System.Collections.Generic;
using Intel.GALDETRO.Hardware.HardwareDeviceManager;
using Stubs;

namespace Intel.GALDETRO.Services.PowerSplitter
{
    /// <summary>
    /// Switches the outlets of one power splitter. While open it tells when the splitter is
    /// unplugged and plugged in again.
    /// </summary>
    public class PowerSplitterInterface : IPowerSplitterInterface
    {
        /// <summary>
        /// Holds the device object, not its serial number, so reads and writes still reach its
        /// array after Unplug drops it from the bus list.
        /// </summary>
        private PowerSplitterDevice powerSplitter;
        /// <summary>
        /// Keeps Open from adding the bus handlers twice, which would raise each event twice.
        /// </summary>
        private bool opened = false;

        public PowerSplitterInterface(PowerSplitterDevice powerSplitter)
        {
            this.powerSplitter = powerSplitter;
        }

        public event DeviceInsertedHandler OnDeviceInserted;

        public event DeviceRemovedHandler OnDeviceRemoved;

        /// <summary>
        /// Takes the splitter; a second Open does nothing.
        /// </summary>
        public void Open()
        {
            if (!opened)
            {
                UsbBus.DeviceArrived += UsbBus_DeviceArrived;
                UsbBus.DeviceRemoved += UsbBus_DeviceRemoved;
                opened = true;
            }
        }

        public void Close()
        {
            // Removing a handler that was never added does nothing, so Close before Open or a
            // second Close is harmless.
            UsbBus.DeviceArrived -= UsbBus_DeviceArrived;
            UsbBus.DeviceRemoved -= UsbBus_DeviceRemoved;
            opened = false;
        }

        public string GetDeviceSerialNumber()
        {
            return powerSplitter.SerialNumber;
        }

        public IList<Port> GetPorts()
        {
            var ports = new List<Port>();
            // PortNumber is the array index, so outlets {false, true} give port 0 off and port 1
            // on.
            for (int index = 0; index < powerSplitter.Outlets.Length; index++)
            {
                POWER power = powerSplitter.Outlets[index] ? POWER.PowerOn : POWER.PowerOff;
                ports.Add(new Port { PortNumber = index, CurrentPortPower = power });
            }
            return ports;
        }

        public void SetPortPower(Port port, POWER power)
        {
            // A PortNumber outside the array throws IndexOutOfRangeException.
            powerSplitter.Outlets[port.PortNumber] = power == POWER.PowerOn;
        }

        public void SetPowerON()
        {
            Array.Fill(powerSplitter.Outlets, true);
        }

        public void SetPowerOFF()
        {
            Array.Fill(powerSplitter.Outlets, false);
        }

        private void UsbBus_DeviceArrived(string serialNumber)
        {
            // Events for other devices are ignored, and nothing is raised while no handler is
            // attached.
            if (serialNumber == powerSplitter.SerialNumber && OnDeviceInserted != null)
            {
                OnDeviceInserted();
            }
        }

        private void UsbBus_DeviceRemoved(string serialNumber)
        {
            if (serialNumber == powerSplitter.SerialNumber && OnDeviceRemoved != null)
            {
                OnDeviceRemoved();
            }
        }
    }
}
