using Intel.GALDETRO.Data.PlatformObject;

namespace Intel.GALDETRO.Services.Gpio
{
    /// <summary>
    /// Hands out and closes port interfaces to Thumbking boards.
    /// </summary>
    public static class GpioPortInterfaceControl
    {
        /// <summary>
        /// The interface works on gpioPort of the board; a null serial number takes the first board.
        /// </summary>
        public static IGpioPort GetThumbKingFtdiDeviceInterface(GpioPort gpioPort, string serialNumber)
        {
            return new ThumbKingFtdiDeviceInterface(serialNumber, gpioPort.PortName);
        }

        public static void CloseCloseInterface(IGpioPort gpioPortInterface)
        {
            ((ThumbKingFtdiDeviceInterface)gpioPortInterface).Close();
        }
    }
}
