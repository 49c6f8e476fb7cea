namespace Intel.GALDETRO.Hardware.HardwareDeviceManager
{
    public delegate void ServerUpDown();

    /// <summary>
    /// Raised when the device behind an object goes away (down) and comes back (up).
    /// </summary>
    public interface IServerStatusUpdate
    {
        event ServerUpDown ServerDownEvent;

        event ServerUpDown ServerUpEvent;
    }
}
