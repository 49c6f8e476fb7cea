// Stand-in for a USB power splitter, a device these machines lack: it only holds its outlets.
namespace Stubs
{
    /// <summary>
    /// One entry an outlet, true while it is powered; all off when new.
    /// </summary>
    public class PowerSplitterDevice
    {
        public string SerialNumber { get; set; }
        public bool[] Outlets { get; }

        public PowerSplitterDevice(string serialNumber, int portCount)
        {
            SerialNumber = serialNumber;
            Outlets = new bool[portCount];
        }
    }
}
