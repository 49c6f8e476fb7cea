/*
 * Plugs one Thumbking board and two power splitters into UsbBus, then opens, switches, prints and
 * closes four IPowerControl implementations in turn. The devices go on the bus first, because
 * opening a control for a Thumbking board that is not plugged in throws. Each control is closed
 * before the next one is made. Three of the four controls use board TK-1.
 */
using System;
using System.Collections.Generic;
using Intel.GALDETRO.Data.PlatformObject;
using Intel.GALDETRO.Services.PowerControl;
using Stubs;

namespace Example
{
    /// <summary>
    /// Plugs stand-in devices into the bus, as the host would, then switches the outlets of each of
    /// the four controls and prints what they read back.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            UsbBus.Plug(new ThumbkingBoard("TK-1"));
            UsbBus.Plug(new PowerSplitterDevice("PS-4", 4));
            UsbBus.Plug(new PowerSplitterDevice("PS-2", 2));

            var thumbking = new ThumbkingPowerControl("TK-1", new PlatformObject());
            thumbking.Open();
            thumbking.PortOn(0);
            Print("ThumbkingPowerControl, port 0 on", thumbking);
            thumbking.Close();

            var cnlThumbking = new CnlMiniDvpThumbking("TK-1", new PlatformObject());
            cnlThumbking.Open();
            cnlThumbking.PortOff(1);
            Print("CnlMiniDvpThumbking, opened with both on, port 1 off", cnlThumbking);
            cnlThumbking.Close();

            // Selects PS-2 by serial number and, as in the tests, is used without Open. PS-4 was
            // plugged first, so PS-2 is device index 1.
            var powerSplitter = new PowerSplitterPowerControl(null, "PS-2");
            powerSplitter.PortsOn(new List<int> { 0, 1 });
            powerSplitter.PortOff(0);
            Print("PowerSplitterPowerControl on PS-2, ports 0 and 1 on, port 0 off", powerSplitter);
            powerSplitter.Close();

            var cnlPowerSplitter = new CnlMiniDvpPowerSplitter("TK-1", "PS-4");
            cnlPowerSplitter.Open();
            cnlPowerSplitter.AllPortsOn();
            cnlPowerSplitter.PortOff(2);
            Print("CnlMiniDvpPowerSplitter on PS-4, all on, port 2 off", cnlPowerSplitter);
            cnlPowerSplitter.Close();
        }

        /// <summary>
        /// Turns each port state into on or off, so states {true, false} print as "title: on off".
        /// </summary>
        private static void Print(string title, IPowerControl powerControl)
        {
            var states = new List<string>();
            foreach (bool on in powerControl.GetStateAllPorts())
            {
                states.Add(on ? "on" : "off");
            }
            Console.WriteLine(title + ": " + string.Join(" ", states));
        }
    }
}
