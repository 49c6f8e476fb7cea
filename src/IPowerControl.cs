/*
 * Common contract through which the example's Print and the tests switch and read outlets by port
 * number, as single ports, as lists or all at once.
 */
using System.Collections.Generic;
using Intel.GALDETRO.Hardware.HardwareDeviceManager;

namespace Intel.GALDETRO.Services.PowerControl
{
    /// <summary>
    /// Switches the AC outlets (ports, numbered from 0) of a power device.
    /// </summary>
    public interface IPowerControl
    {
        void Open();

        void Close();

        int GetNumPorts();

        int GetNumDevices();

        void PortsOn(List<int> portsNum);

        void PortsOff(List<int> portsNum);

        void PortOn(int portNum);

        void PortOff(int portNum);

        bool[] GetPortsStates(List<int> portsNums);

        bool GetPortState(int portNum);

        bool[] GetStateAllPorts();

        void AllPortsOn();

        void AllPortsOff();

        /// <summary>
        /// Per the tests, the Thumbking control throws NotSupportedException from this and from the
        /// other device-index members.
        /// </summary>
        void SetDeviceIndex(int deviceIndex);

        int GetDeviceIndex();

        event DeviceInsertedHandler OnDeviceInserted;

        event DeviceRemovedHandler OnDeviceRemoved;

        string GetDeviceSerialNum(int deviceIndex);
    }
}
