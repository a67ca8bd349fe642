/*
 * Describes a CTC channel with its channel number, a value typed as object, and the CTC functions
 * available.
 */
using EvdeDor.Models.Groups;
using System.Collections.Generic;

namespace EvdeDor.Models.Interfaces
{
    public interface ICTC
    {
        public Device Device {get; }
        public ushort CTCChannel { get; }
        public object CTCValue { get; set; }

        /// <summary>
        /// The range is a named byte tuple, so min and max stay within 0 to 255.
        /// </summary>
        public (byte min, byte max) CTCRange { get; }
        public List<CTCFunction> CTCFunctions { get; }
    }
}
