using EvdeDor.Models.Groups;
using System.Collections.Generic;

namespace EvdeDor.Models.Interfaces
{
    /// <summary>
    /// Cyan - Magenta - Yellow
    /// Color subtractive mixing
    /// </summary>
    public interface ICMY
    {
        /// <summary>
        /// Each colour has its own channel and its own list of allowed raw values.
        /// </summary>
        public Device Device { get; }
        /// <summary>
        /// Corresponding Channel 
        /// </summary>
        public byte CyanChannel { get; }
        /// <summary>
        /// Corresponding Channel 
        /// </summary>
        public byte MagentaChannel { get; }
        /// <summary>
        /// Corresponding Channel 
        /// </summary>
        public byte YellowChannel { get; }

        /// <summary>
        /// differen't ranges of values are possible 
        /// </summary>
        public List<byte> CyanRange { get; }
        /// <summary>
        /// differen't ranges of values are possible 
        /// </summary>
        public List<byte> MagentaRange { get; }
        /// <summary>
        /// differen't ranges of values are possible 
        /// </summary>
        public List<byte> YellowRange { get; }

        /// <summary>
        /// Cyan, Magenta and Yellow are floats that implementations convert to raw values using the
        /// matching channel and range.
        /// </summary>
        public float Cyan { get; set; }
        public float Magenta { get; set; }
        /// <summary>
        /// Setting one colour leaves the other two as they are, since each maps to its own channel.
        /// </summary>
        public float Yellow { get; set; }
    }
}
