using System;
using System.Threading;
using Intel.GALDETRO.Data.PlatformObject;
using Intel.GALDETRO.Hardware.HardwareDeviceManager;
using Stubs;

namespace Intel.GALDETRO.Services.Gpio
{
    /// <summary>
    /// The GPIO pins of one Thumbking board on the USB bus. As an IGpioPort it works on the port it
    /// was made for. Lock holds the board itself, so every interface on one board shares the lock.
    /// </summary>
    public class ThumbKingFtdiDeviceInterface : IGpioPin, IGpioPort
    {
        private ThumbkingBoard board;
        private string portName;

        /// <summary>
        /// A null serial number takes the first board on the bus; a board not found throws.
        /// </summary>
        public ThumbKingFtdiDeviceInterface(string serialNumber, string portName)
        {
            board = UsbBus.Thumbkings.Find(found => serialNumber == null || found.SerialNumber == serialNumber);
            if (board == null)
            {
                throw new InvalidOperationException("Thumbking board " + serialNumber + " is not connected");
            }
            this.portName = portName;
            UsbBus.DeviceArrived += UsbBus_DeviceArrived;
            UsbBus.DeviceRemoved += UsbBus_DeviceRemoved;
        }

        public event ServerUpDown ServerDownEvent;

        public event ServerUpDown ServerUpEvent;

        /// <summary>
        /// Stops the server events.
        /// </summary>
        public void Close()
        {
            UsbBus.DeviceArrived -= UsbBus_DeviceArrived;
            UsbBus.DeviceRemoved -= UsbBus_DeviceRemoved;
        }

        public void Lock()
        {
            Monitor.Enter(board);
        }

        public void Unlock()
        {
            Monitor.Exit(board);
        }

        public void SetPin(GpioPin pin)
        {
            Drive(pin, true);
        }

        public void ClearPin(GpioPin pin)
        {
            Drive(pin, false);
        }

        public GpioPin ReadPin(GpioPin pin)
        {
            bool high = (board.Levels[pin.PortName] & (1 << pin.GpioNumber)) != 0;
            pin.GpioCurrentState = high ? GpioPinStates.GpioHigh : GpioPinStates.GpioLow;
            return pin;
        }

        public void GPIOSetMode(uint mask, uint mode)
        {
            board.Outputs[portName] = (byte)((board.Outputs[portName] & ~mask) | (mode & mask));
        }

        public void GPIOSetPins(uint mask)
        {
            board.Levels[portName] = (byte)(board.Levels[portName] | mask);
        }

        public void GPIOClearPins(uint mask)
        {
            board.Levels[portName] = (byte)(board.Levels[portName] & ~mask);
        }

        /// <summary>
        /// A pin driven on its own becomes an output.
        /// </summary>
        private void Drive(GpioPin pin, bool high)
        {
            int mask = 1 << pin.GpioNumber;
            board.Outputs[pin.PortName] = (byte)(board.Outputs[pin.PortName] | mask);
            board.Levels[pin.PortName] = (byte)(high ? board.Levels[pin.PortName] | mask : board.Levels[pin.PortName] & ~mask);
        }

        private void UsbBus_DeviceRemoved(string serialNumber)
        {
            if (serialNumber == board.SerialNumber && ServerDownEvent != null)
            {
                ServerDownEvent();
            }
        }

        private void UsbBus_DeviceArrived(string serialNumber)
        {
            if (serialNumber == board.SerialNumber && ServerUpEvent != null)
            {
                ServerUpEvent();
            }
        }
    }
}
