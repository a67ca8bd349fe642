using EvdeDor.Models.Groups;
using System.Collections.Generic;

namespace EvdeDor.Models.Interfaces
{
    /// <summary>
    /// Only implemented on product with horizontal barndoors
    /// Each door can be oppened and close individually
    /// </summary>
    public interface IBarndoor
    {
        /// <summary>
        /// Every capability shares the same Device property, so code holding only this interface
        /// can reach the owning fixture.
        /// </summary>
        public Device Device { get; }
        /// <summary>
        /// Collection of available barndoors
        /// </summary>
        public List<Barndoor> Barndoors { get; }

        /// <summary>
        /// Rotation of the barndoors 
        /// </summary>
        public double BarndoorRotation { get; set; }

        // needed for conversion
        public byte BarndoorRotationChannel { get;  }
        /// <summary>
        /// Channel and range together let a normalised rotation be turned into a raw DMX value for
        /// this one channel.
        /// </summary>
        public int[] BarndoorRotationRange {get;  }

        /// <summary>
        /// Method to open the barndoors
        /// </summary>
        public void OpenBarndoors();

        /// <summary>
        /// Method to close the barndoors
        /// </summary>
        public void CloseBarndoors();

    }
}
