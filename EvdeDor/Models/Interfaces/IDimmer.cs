namespace EvdeDor.Models.Interfaces
{
    /// <summary>
    /// Independent controllable dimmer channel
    /// </summary>
    public interface IDimmer
    {
        public Device Device {get; }
        /// <summary>
        /// Intensity is a double that implementations map onto this channel.
        /// </summary>
        public ushort IntensityChannel { get; }
        public double Intensity { get; set; }       
    }
}
