using Intel.GALDETRO.Services.PowerSplitter;
using System;
using System.Collections.Generic;
using Intel.GALDETRO.Hardware.HardwareDeviceManager;
namespace Intel.GALDETRO.Services.PowerControl
{
    /// <summary>
    /// Drives one power splitter at a time, chosen by deviceIndex out of every splitter interface
    /// found at construction; all port calls go to that device.
    /// </summary>
    public class PowerSplitterPowerControl : IPowerControl, IServerStatusUpdate
    {
        private IList<IPowerSplitterInterface> powerSplitterInterfaces;
        private int deviceIndex = 0;
        public PowerSplitterPowerControl()
        {
            powerSplitterInterfaces = PowerSplitterInterfcaeControl.GetPowerSplitterInterfaces();
        }
        /// <summary>
        /// When powerSplitterId matches no device serial, deviceIndex stays 0; if several match,
        /// the last one wins.
        /// </summary>
        public PowerSplitterPowerControl(string serialNumber = null, string powerSplitterId = null)
        {
            powerSplitterInterfaces = PowerSplitterInterfcaeControl.GetPowerSplitterInterfaces();
            if (!string.IsNullOrEmpty(powerSplitterId))
            {
                // With no splitters found, GetNumDevices returns 0 and this loop is skipped, but
                // later port calls index into an empty or null list and throw.
                for (int i = 0; i < this.GetNumDevices(); i++)
                {
                    if (powerSplitterInterfaces[i].GetDeviceSerialNumber() == powerSplitterId)
                    {
                        this.deviceIndex = i;
                    }
                }
            }
        }
        public virtual void Open() { }
        public virtual void Close()
        {
            PowerSplitterInterfcaeControl.Close(powerSplitterInterfaces);
        }

        public int GetNumPorts()
        {
            return powerSplitterInterfaces[deviceIndex].GetPorts().Count;
        }

        private IList<Port> GetPorts()
        {
            return powerSplitterInterfaces[deviceIndex].GetPorts();
        }

        public void PortsOn(List<int> portsNum)
        {
            for (int x = 0; x < portsNum.Count; x++)
            {
                powerSplitterInterfaces[deviceIndex].SetPortPower(GetPort(portsNum[x]), POWER.PowerOn);
            }
        }

        public void PortOn(int portNum)
        {
            powerSplitterInterfaces[deviceIndex].SetPortPower(GetPort(portNum), POWER.PowerOn);
        }

        /////<summary>
        ///Powers off a port
        /////</summary>
        /////<param name="portNum"> Index of port to turn off</param>    
        public void PortOff(int portNum)
        {
            powerSplitterInterfaces[deviceIndex].SetPortPower(GetPort(portNum), POWER.PowerOff);
        }


        /////<summary>
        /////Powers off a list of ports
        ///// </summary>
        ///// <param name="ports"> List of ports to turn off</param>
        public void PortsOff(List<int> portsNum)
        {
            for (int x = 0; x < portsNum.Count; x++)
            {
                powerSplitterInterfaces[deviceIndex].SetPortPower(GetPort(portsNum[x]), POWER.PowerOff);
            }
        }

        ///<summary>
        ///Get a state (ON, OFF) for a list of ports
        ///</summary>
        ///<param name="ports"> List of ports to turn get states</param>
        /// <returns> State of ON or OFF</returns>
        public bool[] GetPortsStates(List<int> portsNums)
        {
            bool[] portsStates = new bool[portsNums.Count];
            for (int x = 0; x < portsNums.Count; x++)
            {
                portsStates[x] = GetPortState(portsNums[x]);
            }
            return portsStates;
        }
        /////<summary>
        /////Get a state (ON, OFF) for a port
        /////</summary>
        /////<param name="portNum"> Port index to get</param>
        public bool GetPortState(int portNum)
        {
            // Any power state other than PowerOn reads as off.
            if (GetPort(portNum).CurrentPortPower != POWER.PowerOn)
            {
                return false;
            }
            return true;
        }


        /////<summary>
        /////Get states (ON, OFF) for all ports available
        /////</summary>
        public bool[] GetStateAllPorts()
        {
            int portCount = this.GetNumPorts();
            // Both the array size and the loop bound come from the port count of the selected
            // device, e.g. 4 ports give a 4-element array for ports 0 to 3.
            bool[] states = new bool[this.GetNumPorts()];
            for (int x = 0; x < portCount; x++)
            {
                states[x] = this.GetPortState(x);
            }
            return states;
        }


        /////<summary>
        /////Turn on all ports available
        ///// </summary>
        public void AllPortsOn()
        {
            // This switches all ports with a single device call rather than one port at a time.
            powerSplitterInterfaces[deviceIndex].SetPowerON();
        }

        /////<summary>
        /////Turn off all ports available
        /////</summary>
        public void AllPortsOff()
        {
            powerSplitterInterfaces[deviceIndex].SetPowerOFF();
        }

        public int GetNumDevices()
        {
            if (powerSplitterInterfaces == null)
            {
                return 0;
            }
            return powerSplitterInterfaces.Count;
        }

        public void SetDeviceIndex(int deviceIndex)
        {
            // Reselecting the current index returns early, so the device is not closed and
            // reopened and no second set of event handlers is attached.
            if (deviceIndex == this.deviceIndex)
            {
                return;
            }
            // The old device is detached and closed before the new one is opened, and the insert
            // and remove events are only forwarded for the device selected here.
            if (deviceIndex >= 0 && deviceIndex < this.GetNumDevices())
            {
                powerSplitterInterfaces[this.deviceIndex].OnDeviceInserted -= PowerSplitterPowerControl_OnDeviceInserted;
                powerSplitterInterfaces[this.deviceIndex].OnDeviceRemoved -= PowerSplitterPowerControl_OnDeviceRemoved;
                powerSplitterInterfaces[this.deviceIndex].Close();
                this.deviceIndex = deviceIndex;
                powerSplitterInterfaces[this.deviceIndex].Open();
                powerSplitterInterfaces[this.deviceIndex].OnDeviceInserted += PowerSplitterPowerControl_OnDeviceInserted;
                powerSplitterInterfaces[this.deviceIndex].OnDeviceRemoved += PowerSplitterPowerControl_OnDeviceRemoved;
            }
            else
            {
                // Indexes below 0 or at or above the device count are refused, and the current
                // device stays selected.
                throw new Exception("Invalid device index");
            }
        }

        public int GetDeviceIndex()
        {
            return this.deviceIndex;
        }

        public event DeviceInsertedHandler OnDeviceInserted;

        public event DeviceRemovedHandler OnDeviceRemoved;

        /// <summary>
        /// The index here is not checked against the device count.
        /// </summary>
        public string GetDeviceSerialNum(int deviceIndex)
        {
            return powerSplitterInterfaces[deviceIndex].GetDeviceSerialNumber();
        }

        /////<summary>
        /////Get port object
        ///// </summary>
        ///// <param name="port"> Index of port to retrieve </param>    
        private Port GetPort(int portNum)
        {
            IList<Port> ports = this.GetPorts();
            // Only the upper bound is checked; a negative portNum fails when indexing the list
            // rather than with this message.
            if (portNum < this.GetPorts().Count)
            {
                return ports[portNum];
            }
            else
            {
                throw new Exception("Invalid port number");
            }
        }

        /// <summary>
        /// Inserted and removed events from the selected device are raised again as this object's
        /// own events, and only when someone has subscribed.
        /// </summary>
        private void PowerSplitterPowerControl_OnDeviceInserted()
        {
            if (this.OnDeviceInserted != null)
            {
                this.OnDeviceInserted();
            }
        }

        private void PowerSplitterPowerControl_OnDeviceRemoved()
        {
            if (this.OnDeviceRemoved != null)
            {
                this.OnDeviceRemoved();
            }
        }

        public event ServerUpDown ServerDownEvent;

        public event ServerUpDown ServerUpEvent;
    }
}
