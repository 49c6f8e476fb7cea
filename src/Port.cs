namespace Intel.GALDETRO.Services.PowerSplitter
{
    public enum POWER
    {
        PowerOff,
        PowerOn
    }

    /// <summary>
    /// One outlet of a power splitter and its power when it was read.
    /// </summary>
    public class Port
    {
        public int PortNumber { get; set; }
        public POWER CurrentPortPower { get; set; }
    }
}
