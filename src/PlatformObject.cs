using System.Collections.Generic;

namespace Intel.GALDETRO.Data.PlatformObject
{
    /// <summary>
    /// The board as the power controls use it: GpioPorts[1] is port B with pins 5, 6, 7 and 3
    /// (Gpios[1] and Gpios[2] switch outlets 0 and 1, Gpios[3] is the start-state input), and
    /// GpioPorts[2] is port C with pin 0. Port A has no pins in use.
    /// </summary>
    public class PlatformObject
    {
        public List<GpioPort> GpioPorts { get; set; }

        public PlatformObject()
        {
            GpioPorts = new List<GpioPort> { NewPort("A"), NewPort("B", 5, 6, 7, 3), NewPort("C", 0) };
        }

        private static GpioPort NewPort(string portName, params int[] gpioNumbers)
        {
            var port = new GpioPort { PortName = portName, Gpios = new List<GpioPin>() };
            foreach (int gpioNumber in gpioNumbers)
            {
                port.Gpios.Add(new GpioPin { PortName = portName, GpioNumber = gpioNumber });
            }
            return port;
        }
    }
}
