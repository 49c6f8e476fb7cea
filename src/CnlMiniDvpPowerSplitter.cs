/*
 * Drives two pins of the second GPIO port low when a power splitter is opened, alongside the base
 * splitter control. The constructor picks the pins and gets the GPIO interface for the device id.
 * Open clears both pins under the interface lock before the base Open runs. Close closes the
 * splitter interfaces before releasing the GPIO interface.
 */
using Intel.GALDETRO.Services.Gpio;
using Intel.GALDETRO.Data.PlatformObject;
namespace Intel.GALDETRO.Services.PowerControl
{
    // CNL
    public class CnlMiniDvpPowerSplitter :PowerSplitterPowerControl
    {
        private string deviceId = null;
        private GpioPin pin6PortB = null;
        private GpioPin pin7PortB = null;
        protected IGpioPin gpioPinInterface;
        private PlatformObject platformObject = null;
        
        #region Constructor
        public CnlMiniDvpPowerSplitter() : this(null, null)
        {
        }

        public CnlMiniDvpPowerSplitter(string deviceId, string powerSplitterId)
            : base(deviceId, powerSplitterId)
        {
            this.deviceId = deviceId;
            platformObject = new PlatformObject();
            pin6PortB = platformObject.GpioPorts[1].Gpios[1];
            pin7PortB = platformObject.GpioPorts[1].Gpios[2];
            gpioPinInterface = GpioPinInterfaceConrol.GetThumbKingFtdiDeviceInterface(this.deviceId);
        }

        #endregion
        
        public override void Open()
        {
            // Unlock sits in finally so the lock is released even if a ClearPin call throws;
            // base.Open only runs once both pins are cleared.
            gpioPinInterface.Lock();
            try
            {
                gpioPinInterface.ClearPin(pin6PortB);
                gpioPinInterface.ClearPin(pin7PortB);
            }
            finally
            {
                gpioPinInterface.Unlock();
            }
            base.Open();
        }
        public override void Close()
        {
            base.Close();
            GpioPinInterfaceConrol.CloseInterface(gpioPinInterface);
        }
    }
}
