using System.Collections.Generic;

namespace Intel.GALDETRO.Data.PlatformObject
{
    /// <summary>
    /// A port of the board and the pins of it that the platform uses.
    /// </summary>
    public class GpioPort
    {
        public string PortName { get; set; }
        public List<GpioPin> Gpios { get; set; }
    }
}
