namespace EvdeDor.Models.Interfaces
{
    /// <summary>
    /// Only present on Ultra ATERA
    /// </summary>
    public interface IResetStatus
    {
        /// <summary>
        /// Returns the raw status bytes with no decoding.
        /// </summary>
        public byte[] GetResetStatus();


    }
}
