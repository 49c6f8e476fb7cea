using System.Collections.Generic;
using Stubs;

namespace Intel.GALDETRO.Services.PowerSplitter
{
    /// <summary>
    /// Hands out and closes the interfaces of the power splitters on the bus.
    /// </summary>
    public static class PowerSplitterInterfcaeControl
    {
        /// <summary>
        /// One open interface for each splitter on the bus; an empty list when there is none.
        /// </summary>
        public static IList<IPowerSplitterInterface> GetPowerSplitterInterfaces()
        {
            var powerSplitterInterfaces = new List<IPowerSplitterInterface>();
            foreach (PowerSplitterDevice powerSplitter in UsbBus.PowerSplitters)
            {
                var powerSplitterInterface = new PowerSplitterInterface(powerSplitter);
                powerSplitterInterface.Open();
                powerSplitterInterfaces.Add(powerSplitterInterface);
            }
            return powerSplitterInterfaces;
        }

        public static void Close(IList<IPowerSplitterInterface> powerSplitterInterfaces)
        {
            foreach (IPowerSplitterInterface powerSplitterInterface in powerSplitterInterfaces)
            {
                powerSplitterInterface.Close();
            }
        }
    }
}
