namespace Intel.GALDETRO.Data.PlatformObject
{
    public enum GpioPinStates
    {
        GpioLow,
        GpioHigh
    }

    /// <summary>
    /// One GPIO line: the board port it is on, its bit in that port, and its level when last read.
    /// </summary>
    public class GpioPin
    {
        public string PortName { get; set; }
        public int GpioNumber { get; set; }
        public GpioPinStates GpioCurrentState { get; set; }
    }
}
