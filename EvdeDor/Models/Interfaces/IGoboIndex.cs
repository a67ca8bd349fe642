/*
 * Describes a gobo index by its resolution, a list of channel bytes, an object-typed value, and
 * its functions.
 */
using EvdeDor.Models.Groups;
using System.Collections.Generic;

namespace EvdeDor.Models.Interfaces
{
    public interface IGoboIndex
    {
        public Device Device { get; }
        public GoboIndexResolutionEnum GoboIndexResolution { get; }
        public List<byte> GoboIndexChannel { get;  }
        public object GoboIndexValue { get; set; }

        /// <summary>
        /// Unlike the byte ranges of the other channel interfaces, this range is ushort, so its
        /// bounds can exceed 255.
        /// </summary>
        public (ushort min, ushort max) GoboIndexRange { get; }
        public List<GoboIndexFunction> GoboIndexFunctions { get; }
    }
}
