/*
 * Tests the Thumbking controls on board TK-1, which each instance plugs into a freshly emptied
 * UsbBus. Test parallelization is disabled for the assembly because every test shares the static
 * bus. ThumbkingPowerControl drives pins 6 and 7 of port B active high and ignores out-of-range
 * ports. CnlMiniDvpThumbking drives the same pins active low, takes its starting state from pin 3,
 * and holds pin 0 of port C low while open.
 */
using System;
using System.Collections.Generic;
using Intel.GALDETRO.Data.PlatformObject;
using Intel.GALDETRO.Services.PowerControl;
using Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The Thumbking controls on stand-in boards; each test starts from an empty bus.
    /// </summary>
    public class ThumbkingTests
    {
        private ThumbkingBoard board = new ThumbkingBoard("TK-1");

        public ThumbkingTests()
        {
            UsbBus.Thumbkings.Clear();
            UsbBus.PowerSplitters.Clear();
            UsbBus.Plug(board);
        }

        [Fact]
        public void ThumbkingPowerControlSwitchesPins6And7OfPortBActiveHigh()
        {
            // A second board makes choosing by serial number matter and makes GetNumDevices count
            // 2.
            UsbBus.Plug(new ThumbkingBoard("TK-2"));
            var control = new ThumbkingPowerControl("TK-1", new PlatformObject());
            control.Open();

            control.PortOn(0);
            // 0x40 is bit 6, so outlet 0 is pin 6. The later 0xC0 adds bit 7 for outlet 1.
            Assert.Equal(0x40, board.Levels["B"]);
            Assert.Equal(new[] { true, false }, control.GetStateAllPorts());
            control.PortsOn(new List<int> { 1 });
            Assert.Equal(0xC0, board.Levels["B"]);
            control.PortOff(0);
            Assert.Equal(new[] { false, true }, control.GetPortsStates(new List<int> { 0, 1 }));
            control.PortsOff(new List<int> { 1 });
            Assert.Equal(0, board.Levels["B"]);
            control.AllPortsOn();
            Assert.Equal(0xC0, board.Levels["B"]);
            control.AllPortsOff();
            Assert.Equal(0, board.Levels["B"]);
            Assert.Equal(2, control.GetNumPorts());
            Assert.Equal(2, control.GetNumDevices());
            control.Close();
        }

        [Fact]
        public void ThumbkingPowerControlIgnoresPortsOutOfRangeAndHasNoDeviceIndex()
        {
            var control = new ThumbkingPowerControl("TK-1", new PlatformObject());
            control.Open();
            // Set after Open, so the asserts show that ports 2 and -1 change no level, and reading
            // port 2 gives false instead of throwing.
            board.Levels["B"] = 0xFF;

            control.PortOff(2);
            control.PortOn(-1);
            Assert.Equal(0xFF, board.Levels["B"]);
            Assert.False(control.GetPortState(2));
            Assert.Throws<NotSupportedException>(() => control.SetDeviceIndex(0));
            Assert.Throws<NotSupportedException>(() => control.GetDeviceIndex());
            Assert.Throws<NotSupportedException>(() => control.GetDeviceSerialNum(0));
        }

        [Fact]
        public void ServerEventsFollowTheBoardUntilClose()
        {
            var control = new ThumbkingPowerControl("TK-1", new PlatformObject());
            var events = new List<string>();
            control.ServerDownEvent += () => events.Add("down");
            control.ServerUpEvent += () => events.Add("up");
            control.Open();

            // Unplugging TK-2 first shows that events from other boards are ignored. After Close,
            // the unplug adds no "down".
            UsbBus.Unplug("TK-2");
            UsbBus.Unplug("TK-1");
            UsbBus.Plug(board);
            control.Close();
            UsbBus.Unplug("TK-1");

            Assert.Equal(new[] { "down", "up" }, events);
        }

        [Fact]
        public void ABoardNotOnTheBusThrowsNamingIt()
        {
            // The constructor accepts the missing board, and Open throws with a message containing
            // its serial number.
            var control = new ThumbkingPowerControl("TK-9", new PlatformObject());

            var error = Assert.Throws<InvalidOperationException>(() => control.Open());
            Assert.Contains("TK-9", error.Message);
        }

        /// <summary>
        /// Pin 3 of port B low (0x00) starts both outlets on, and pin 3 high (0x08) starts them
        /// off.
        /// </summary>
        [Theory]
        [InlineData(0x00, true)]
        [InlineData(0x08, false)]
        public void CnlMiniDvpThumbkingStartsFromPin3AndIsActiveLow(byte startLevels, bool startsOn)
        {
            board.Levels["B"] = startLevels;
            var control = new CnlMiniDvpThumbking("TK-1", new PlatformObject());

            control.Open();
            Assert.Equal(new[] { startsOn, startsOn }, control.GetStateAllPorts());
            // Open makes pin 0 of port C an output driven low, and Close drives it high again.
            Assert.Equal(1, board.Outputs["C"]);
            Assert.Equal(0, board.Levels["C"]);

            control.PortOn(0);
            control.PortOff(1);
            // Active low: PortOn(0) clears pin 6 and PortOff(1) sets pin 7, leaving 0x80. The mask
            // 0xC0 hides pin 3 and the other bits.
            Assert.Equal(0x80, board.Levels["B"] & 0xC0);
            Assert.Equal(new[] { true, false }, control.GetStateAllPorts());

            control.Close();
            Assert.Equal(1, board.Levels["C"]);
        }
    }
}
