/*
 * Describes pan and tilt for a moving head, giving each axis a channel resolution, an array of
 * channel bytes, an int range and a settable double position.
 */
using static EvdeDor.Structures.Enums;

namespace EvdeDor.Models.Interfaces
{
    public interface IMovingHead
    {
        public Device Device {get; }
        /// <summary>
        /// The two axes have separate resolution, channel and range members, so pan and tilt can be
        /// set up independently.
        /// </summary>
        public ChannelResolution PanResolution { get; }
        public byte[] PanChannel { get;  }
        /// <summary>
        /// standard range: min - max
        /// </summary>
        public int[] PanRange { get; }

        public ChannelResolution TiltResolution { get; }       
        public byte[] TiltChannel { get; }
        /// <summary>
        /// standard range: min - max
        /// </summary>
        public int[] TiltRange { get; }

        public double Pan { get; set; }
        public double Tilt { get; set; }
    }
}
