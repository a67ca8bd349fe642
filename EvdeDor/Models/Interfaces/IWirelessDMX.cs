namespace EvdeDor.Models.Interfaces
{
    /// <summary>
    /// can enable sensor DMX
    /// </summary>
    public interface IWirelessDMX
    {
        public Device Device { get; }
        /// <summary>
        /// Returns null when the status cannot be read; the setter returns whether the change went
        /// through.
        /// </summary>
        public bool? GetWirelessDMXStatus();
        public bool SetWirelessDMXStatus(bool status);
    }
}
