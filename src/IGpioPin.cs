using Intel.GALDETRO.Data.PlatformObject;
using Intel.GALDETRO.Hardware.HardwareDeviceManager;

namespace Intel.GALDETRO.Services.Gpio
{
    /// <summary>
    /// Drives and reads single pins of a board; each pin names its own port.
    /// </summary>
    public interface IGpioPin : IServerStatusUpdate
    {
        void Lock();

        void Unlock();

        /// <summary>
        /// Drives the pin high.
        /// </summary>
        void SetPin(GpioPin pin);

        /// <summary>
        /// Drives the pin low.
        /// </summary>
        void ClearPin(GpioPin pin);

        /// <summary>
        /// Returns the pin with its GpioCurrentState read from the board.
        /// </summary>
        GpioPin ReadPin(GpioPin pin);
    }
}
