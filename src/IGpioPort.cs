namespace Intel.GALDETRO.Services.Gpio
{
    /// <summary>
    /// Works on one port of a board; bit n of a mask is pin n.
    /// </summary>
    public interface IGpioPort
    {
        void Lock();

        void Unlock();

        /// <summary>
        /// The pins in mask take the direction of their bit in mode: 1 is an output, 0 an input.
        /// </summary>
        void GPIOSetMode(uint mask, uint mode);

        /// <summary>
        /// Drives the pins in mask high.
        /// </summary>
        void GPIOSetPins(uint mask);

        /// <summary>
        /// Drives the pins in mask low.
        /// </summary>
        void GPIOClearPins(uint mask);
    }
}
