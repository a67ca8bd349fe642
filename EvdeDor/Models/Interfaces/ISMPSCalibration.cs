/*
 * Exposes an SMPSCalibration object through the SMPSScreen property.
 */
using EvdeDor.Models.Groups;

namespace EvdeDor.Models.Interfaces
{
    public interface ISMPSCalibration
    {
        public SMPSCalibration SMPSScreen { get; }
    }
}
