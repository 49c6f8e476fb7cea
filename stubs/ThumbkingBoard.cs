// Stand-in for a Thumbking board (an FTDI GPIO chip), a USB device these machines lack: it only
// holds the pin levels and directions; the library's own classes do the bit work.
using System.Collections.Generic;

namespace Stubs
{
    /// <summary>
    /// Bit n of a port is pin n: in Levels 1 is high, in Outputs 1 is an output. All 0 when new.
    /// </summary>
    public class ThumbkingBoard
    {
        public string SerialNumber { get; set; }
        public Dictionary<string, byte> Levels { get; } = NewPorts();
        public Dictionary<string, byte> Outputs { get; } = NewPorts();

        public ThumbkingBoard(string serialNumber)
        {
            SerialNumber = serialNumber;
        }

        private static Dictionary<string, byte> NewPorts()
        {
            return new Dictionary<string, byte> { { "A", 0 }, { "B", 0 }, { "C", 0 }, { "D", 0 } };
        }
    }
}
