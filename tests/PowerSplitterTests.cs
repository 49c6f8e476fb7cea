/*
 * Each test gets a new instance, and its constructor empties the shared static UsbBus lists and
 * plugs PS-4 and then PS-2, so PS-4 is device index 0 and PS-2 is index 1. Clearing the lists
 * directly raises no DeviceRemoved. The tests cover choosing a splitter by serial number, falling
 * back to the first one, forwarding events and the Thumbking-gated splitter control.
 */
using System;
using System.Collections.Generic;
using Intel.GALDETRO.Services.PowerControl;
using Stubs;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The power-splitter controls on stand-in splitters; each test starts from an empty bus.
    /// </summary>
    public class PowerSplitterTests
    {
        /// <summary>
        /// A fresh instance per test, so each test starts with all outlets off.
        /// </summary>
        private PowerSplitterDevice fourPorts = new PowerSplitterDevice("PS-4", 4);
        private PowerSplitterDevice twoPorts = new PowerSplitterDevice("PS-2", 2);

        public PowerSplitterTests()
        {
            UsbBus.Thumbkings.Clear();
            UsbBus.PowerSplitters.Clear();
            UsbBus.Plug(fourPorts);
            UsbBus.Plug(twoPorts);
        }

        [Fact]
        public void SwitchesOnlyTheSplitterChosenBySerialNumber()
        {
            var control = new PowerSplitterPowerControl(null, "PS-2");

            control.PortOn(1);
            Assert.Equal(new[] { false, true }, twoPorts.Outlets);
            control.PortsOn(new List<int> { 0 });
            control.PortsOff(new List<int> { 1 });
            Assert.Equal(new[] { true, false }, control.GetPortsStates(new List<int> { 0, 1 }));
            control.AllPortsOn();
            control.PortOff(0);
            Assert.Equal(new[] { false, true }, control.GetStateAllPorts());
            Assert.True(control.GetPortState(1));
            control.AllPortsOff();
            Assert.Equal(new[] { false, false }, twoPorts.Outlets);
            // The untouched four-port splitter shows that only the chosen splitter was switched.
            Assert.Equal(new bool[4], fourPorts.Outlets);
            Assert.Equal(2, control.GetNumPorts());
            Assert.Equal(2, control.GetNumDevices());
            Assert.Equal(1, control.GetDeviceIndex());
            Assert.Equal("PS-4", control.GetDeviceSerialNum(0));
            // Port 2 is past the end of a two-port splitter, so the control throws a plain
            // Exception with this message.
            var error = Assert.Throws<Exception>(() => control.PortOn(2));
            Assert.Equal("Invalid port number", error.Message);
        }

        [Fact]
        public void NoMatchingSerialSelectsTheFirstAndNoSplitterCountsNone()
        {
            // An unknown serial number falls back to index 0.
            Assert.Equal(0, new PowerSplitterPowerControl(null, "PS-9").GetDeviceIndex());

            UsbBus.PowerSplitters.Clear();
            // With the list emptied, the parameterless control counts zero splitters.
            Assert.Equal(0, new PowerSplitterPowerControl().GetNumDevices());
        }

        [Fact]
        public void SetDeviceIndexForwardsTheEventsOfTheChosenSplitterUntilClose()
        {
            var control = new PowerSplitterPowerControl();
            var events = new List<string>();
            control.OnDeviceRemoved += () => events.Add("removed");
            control.OnDeviceInserted += () => events.Add("inserted");

            // Choosing the same index twice must not forward each event twice, and index 2 is
            // rejected while two splitters exist.
            control.SetDeviceIndex(1);
            control.SetDeviceIndex(1);
            var error = Assert.Throws<Exception>(() => control.SetDeviceIndex(2));
            Assert.Equal("Invalid device index", error.Message);
            Assert.Equal(1, control.GetDeviceIndex());
            // Unplugging PS-4 raises nothing because it is not the chosen splitter. Unplugging
            // PS-2 gives "removed" and plugging it back gives "inserted". The unplug after Close
            // adds nothing.
            UsbBus.Unplug("PS-4");
            UsbBus.Unplug("PS-2");
            UsbBus.Plug(twoPorts);
            control.Close();
            UsbBus.Unplug("PS-2");

            Assert.Equal(new[] { "removed", "inserted" }, events);
        }

        [Fact]
        public void CnlMiniDvpPowerSplitterClearsPins6And7ThenSwitchesTheSplitter()
        {
            var board = new ThumbkingBoard("TK-1");
            // Sets pins 7, 6 and 3 (0x80 + 0x40 + 0x08). After Open only 0x08 remains, which shows
            // that pins 6 and 7 were cleared and pin 3 was kept.
            board.Levels["B"] = 0xC8;
            UsbBus.Plug(board);
            var control = new CnlMiniDvpPowerSplitter("TK-1", "PS-4");

            control.Open();
            Assert.Equal(0x08, board.Levels["B"]);
            // Port 3 is the last outlet of PS-4.
            control.PortOn(3);
            Assert.Equal(new[] { false, false, false, true }, fourPorts.Outlets);
            control.Close();
        }
    }
}
