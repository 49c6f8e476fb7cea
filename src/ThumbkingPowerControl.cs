/*
 * Controls two AC switches through two output pins of the second GPIO port on a device chosen by
 * serial number. The constructor only stores the serial number and platform object, so Open must
 * run before any port call: it fetches the GPIO interface, subscribes to its server up and down
 * events and resolves the two pins. Each pin access is wrapped in the interface's Lock and Unlock.
 * Server events from the interface are re-raised through this class's own events, while device
 * index and serial queries throw NotSupportedException.
 */
using System.Collections.Generic;
using Intel.GALDETRO.Services.Gpio;
using Intel.GALDETRO.Hardware.HardwareDeviceManager;
using PlatformObject = Intel.GALDETRO.Data.PlatformObject;
using System;

namespace Intel.GALDETRO.Services.PowerControl
{
    public class ThumbkingPowerControl : IPowerControl, IServerStatusUpdate, IDisposable
    {
        protected IGpioPin gpioPinInterface = null;
        /// <summary>
        /// Number of switchable ports; every range check uses it, so valid port numbers are 0 and
        /// 1, and PortOn, PortOff and GetPortState ignore any other number.
        /// </summary>
        protected int AC_SWITCH_NUMBER = 2;
        protected PlatformObject.GpioPin pin6PortB = null;
        protected PlatformObject.GpioPin pin7PortB = null;
        protected string serialNumber = null;
        protected PlatformObject.PlatformObject platformObject;

        public ThumbkingPowerControl(string serialNumber, PlatformObject.PlatformObject platformObject)
        {
            this.serialNumber = serialNumber;
            this.platformObject = platformObject;
        }

        #region IPowerControl
        public virtual void Open()
        {
            gpioPinInterface = GpioPinInterfaceConrol.GetThumbKingFtdiDeviceInterface(serialNumber);
            // The handlers forward to this class's ServerUpEvent and ServerDownEvent, skipping the
            // call when nothing is subscribed.
            gpioPinInterface.ServerUpEvent += new ServerUpDown(ftdiDevice_ServerUpEvent);
            gpioPinInterface.ServerDownEvent += new ServerUpDown(ftdiDevice_ServerDownEvent);
            pin6PortB = platformObject.GpioPorts[1].Gpios[1];
            pin7PortB = platformObject.GpioPorts[1].Gpios[2];
        }
        void ftdiDevice_ServerDownEvent()
        {
            if (ServerDownEvent != null)
            {
                ServerDownEvent();
            }
        }
        void ftdiDevice_ServerUpEvent()
        {
            if (ServerUpEvent != null)
            {
                ServerUpEvent();
            }
        }
        /// <summary>
        /// Closes the GPIO interface first, then calls Dispose, whose body is empty.
        /// </summary>
        public virtual void Close()
        {
            GpioPinInterfaceConrol.CloseInterface(gpioPinInterface);
            this.Dispose();
        }

        public int GetNumPorts()
        {
            return AC_SWITCH_NUMBER;
        }
        public int GetNumDevices()
        {
            // Counts connected devices through the hardware device manager rather than this
            // instance, so the result does not depend on serialNumber.
            return HardwareDeviceManagerInterfaceControl.GetConnectedThumbkingDevices().Count;
        }
        /// <summary>
        /// Applies PortOn in list order; out-of-range numbers are skipped rather than rejected, and
        /// a null list throws.
        /// </summary>
        public virtual void PortsOn(List<int> portsNum)
        {
            for (int index = 0; index < portsNum.Count; index++)
            {
                this.PortOn(portsNum[index]);
            }
        }

        public virtual void PortsOff(List<int> portsNum)
        {
            for (int index = 0; index < portsNum.Count; index++)
            {
                this.PortOff(portsNum[index]);
            }
        }

        public virtual void PortOn(int portNum)
        {
            // Lock and Unlock wrap each pin change; Unlock runs even if SetPin throws.
            if ((portNum < AC_SWITCH_NUMBER) && (portNum >= 0))
            {
                gpioPinInterface.Lock();
                try
                {
                    // Port 0 maps to pin6PortB and port 1 to pin7PortB; a number that passes the
                    // range check but is neither sets no pin.
                    if (portNum == 0)
                    {
                        gpioPinInterface.SetPin(pin6PortB);
                    }
                    else if (portNum == 1)
                    {
                        gpioPinInterface.SetPin(pin7PortB);
                    }
                }
                finally
                {
                    gpioPinInterface.Unlock();
                }
            }
        }

        public virtual void PortOff(int portNum)
        {
            // Mirrors PortOn with ClearPin, under the same lock and the same silent skip of
            // out-of-range numbers.
            if ((portNum < AC_SWITCH_NUMBER) && (portNum >= 0))
            {
                gpioPinInterface.Lock();
                try
                {
                    if (portNum == 0)
                    {
                        gpioPinInterface.ClearPin(pin6PortB);
                    }
                    else if (portNum == 1)
                    {
                        gpioPinInterface.ClearPin(pin7PortB);
                    }
                }
                finally
                {
                    gpioPinInterface.Unlock();
                }
            }
        }

        public virtual bool[] GetPortsStates(List<int> portsNums)
        {
            var portsStates = new bool[portsNums.Count];
            for (int x = 0; x < portsNums.Count; x++)
            {
                portsStates[x] = this.GetPortState(portsNums[x]);
            }
            return portsStates;
        }

        public virtual bool GetPortState(int portNum)
        {
            // Stays null when portNum is out of range, so such a port reads as off instead of
            // throwing.
            PlatformObject.GpioPin pin = null;
            if ((portNum < AC_SWITCH_NUMBER) && (portNum >= 0))
            {
                gpioPinInterface.Lock();
                try
                {
                    if (portNum == 0)
                    {
                        pin = gpioPinInterface.ReadPin(pin6PortB);
                    }
                    else if (portNum == 1)
                    {
                        pin = gpioPinInterface.ReadPin(pin7PortB);
                    }
                }
                finally
                {
                    gpioPinInterface.Unlock();
                }
            }
            // Only a pin reading GpioHigh counts as on; a pin read as null also counts as off.
            if ((pin != null) && (pin.GpioCurrentState == PlatformObject.GpioPinStates.GpioHigh))
            {
                return true;
            }
            return false;
        }

        public bool[] GetStateAllPorts()
        {
            // Example: with AC_SWITCH_NUMBER at 2 the result is [state of port 0, state of port
            // 1], each read under its own lock.
            var states = new bool[AC_SWITCH_NUMBER];
            for (int index = 0; index < AC_SWITCH_NUMBER; index++)
            {
                states[index] = this.GetPortState(index);
            }
            return states;
        }

        public void AllPortsOn()
        {
            // The lock is taken and released once per port rather than once for all ports.
            for (int x = 0; x < AC_SWITCH_NUMBER; x++)
            {
                PortOn(x);
            }
        }

        public void AllPortsOff()
        {
            for (int x = 0; x < AC_SWITCH_NUMBER; x++)
            {
                PortOff(x);
            }
        }

        /// <summary>
        /// Only the one device picked by serial number is driven, so selecting by index is not
        /// supported.
        /// </summary>
        public void SetDeviceIndex(int deviceIndex)
        {
            throw new NotSupportedException();
        }

        public int GetDeviceIndex()
        {
            throw new NotSupportedException();
        }

        public event DeviceInsertedHandler OnDeviceInserted;

        public event DeviceRemovedHandler OnDeviceRemoved;

        public string GetDeviceSerialNum(int deviceIndex)
        {
            throw new NotSupportedException();
        }
        
        #endregion

        #region IServerStatusUpdate

        public event ServerUpDown ServerDownEvent;

        public event ServerUpDown ServerUpEvent;

        #endregion

        public void Dispose()
        {

        }
    }
}
