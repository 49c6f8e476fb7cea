/*
 * Switches two outputs, pin6PortB and pin7PortB, where a low level means on, and also drives pin 0
 * of GpioPorts[2] through a second port interface. Open has to run first: it resolves that pin and
 * its interface, copies the level read from pin 3 of GpioPorts[1] onto both outputs, and drives
 * pin 0 low. Close drives pin 0 high and releases the interface before the base cleanup. Each port
 * operation holds the pin interface lock around its single write or read, and the list methods
 * repeat the single-port calls in order.
 */
using Intel.GALDETRO.Data.PlatformObject;
using Intel.GALDETRO.Hardware.HardwareDeviceManager;
using Intel.GALDETRO.Services.Gpio;
using System.Collections.Generic;

namespace Intel.GALDETRO.Services.PowerControl
{
    public class CnlMiniDvpThumbking : ThumbkingPowerControl, IPowerControl, IServerStatusUpdate
    {
        /// <summary>
        /// Pin 0 of GpioPorts[2], assigned in Open and used again by Close.
        /// </summary>
        private GpioPin pin0PortC;
        /// <summary>
        /// Interface for GpioPorts[2], obtained in Open and closed in Close, separate from the base
        /// gpioPinInterface.
        /// </summary>
        private IGpioPort gpioPortInterface;

        /// <summary>
        /// Passes a null serial number and platform object to the other constructor.
        /// </summary>
        public CnlMiniDvpThumbking()
            : this(null, null)
        {
        }

        public CnlMiniDvpThumbking(string serialNumber, PlatformObject platformObject)
            : base(serialNumber, platformObject)
        {
        }

        public override void Open()
        {
            base.Open();

            pin0PortC = platformObject.GpioPorts[2].Gpios[0];

            gpioPortInterface = GpioPortInterfaceControl.GetThumbKingFtdiDeviceInterface(platformObject.GpioPorts[2], serialNumber);
            // A low level on this input clears both outputs (both on); any other level sets both
            // (both off).
            if (gpioPinInterface.ReadPin(platformObject.GpioPorts[1].Gpios[3]).GpioCurrentState == GpioPinStates.GpioLow)
            {
                gpioPinInterface.ClearPin(pin6PortB);
                gpioPinInterface.ClearPin(pin7PortB);
            }
            else
            {
                gpioPinInterface.SetPin(pin6PortB);
                gpioPinInterface.SetPin(pin7PortB);
            }

            gpioPortInterface.Lock();
            try
            {
                // Passes the same one-bit value as mask and mode, so only this pin is touched:
                // GpioNumber 0 gives 1, GpioNumber 3 gives 8.
                gpioPortInterface.GPIOSetMode((uint)(1 << pin0PortC.GpioNumber), (uint)(1 << pin0PortC.GpioNumber));
                // Holding the lock keeps the mode change and the low level together against other
                // users of this interface.
                gpioPortInterface.GPIOClearPins((uint)(1 << pin0PortC.GpioNumber));
            }
            finally
            {
                gpioPortInterface.Unlock();
            }
        }

        public override void Close()
        {
            // Writes the mode and a high level while the interface is still open, then closes it;
            // base.Close runs last, reversing Open's order.
            gpioPortInterface.GPIOSetMode((uint)(1 << pin0PortC.GpioNumber), (uint)(1 << pin0PortC.GpioNumber));
            gpioPortInterface.GPIOSetPins((uint)(1 << pin0PortC.GpioNumber));
            GpioPortInterfaceControl.CloseCloseInterface(gpioPortInterface);

            base.Close();
        }

        public override void PortOff(int portNum)
        {
            // Out-of-range indices do nothing; an in-range index other than 0 or 1 also touches no
            // pin.
            if ((portNum < AC_SWITCH_NUMBER) && (portNum >= 0))
            {
                gpioPinInterface.Lock();
                try
                {
                    if (portNum == 0)
                    {
                        // A high level is off, matching GetPortState, which reports a low level as
                        // on.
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

        /// <summary>
        /// Ports are handled in list order with no de-duplication, and each call takes the lock
        /// separately.
        /// </summary>
        public void PortsOn(List<int> portsNum)
        {
            for (int i = 0; i < portsNum.Count; i++)
            {
                PortOn(portsNum[i]);
            }
        }

        public void PortsOff(List<int> portsNum)
        {
            for (int i = 0; i < portsNum.Count; i++)
            {
                PortOff(portsNum[i]);
            }
        }

        public override void PortOn(int portNum)
        {
            if ((portNum < AC_SWITCH_NUMBER) && (portNum >= 0))
            {
                gpioPinInterface.Lock();
                try
                {
                    if (portNum == 0)
                    {
                        // A low level is on.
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

        /// <summary>
        /// Returns true only when the read pin is low; a bad or unmapped index leaves stateGpio
        /// null and returns false, the same result as off.
        /// </summary>
        public override bool GetPortState(int portNum)
        {
            GpioPin stateGpio = null;
            if ((portNum < AC_SWITCH_NUMBER) && (portNum >= 0))
            {
                gpioPinInterface.Lock();
                try
                {
                    if (portNum == 0)
                    {
                        stateGpio = gpioPinInterface.ReadPin(pin6PortB);
                    }
                    else if (portNum == 1)
                    {
                        stateGpio = gpioPinInterface.ReadPin(pin7PortB);
                    }
                }
                finally
                {
                    gpioPinInterface.Unlock();
                }
            }

            if ((stateGpio != null) && (stateGpio.GpioCurrentState == GpioPinStates.GpioLow))
            {
                return true;
            }

            return false;
        }
    }
}
