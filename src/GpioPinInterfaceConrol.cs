namespace Intel.GALDETRO.Services.Gpio
{
    /// <summary>
    /// Hands out and closes pin interfaces to Thumbking boards.
    /// </summary>
    public static class GpioPinInterfaceConrol
    {
        /// <summary>
        /// A null serial number takes the first board on the bus.
        /// </summary>
        public static IGpioPin GetThumbKingFtdiDeviceInterface(string serialNumber)
        {
            return new ThumbKingFtdiDeviceInterface(serialNumber, null);
        }

        public static void CloseInterface(IGpioPin gpioPinInterface)
        {
            ((ThumbKingFtdiDeviceInterface)gpioPinInterface).Close();
        }
    }
}
