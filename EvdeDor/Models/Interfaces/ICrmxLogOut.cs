namespace EvdeDor.Models.Interfaces
{
    /// <summary>
    /// Only used by the RC2 and Ultra ATERA
    /// </summary>
    public interface ICrmxLogOut
    {
        /// <summary>
        /// This method logs the user out of a device.
        /// </summary>
        public void CrmxLogOut();
    }
}
