/*
 * Describes a frost channel: its channel number, a value typed as object, a named byte min/max
 * range and the frost functions available.
 */
using EvdeDor.Models.Groups;
using System.Collections.Generic;

namespace EvdeDor.Models.Interfaces
{
    public interface IFrost
    {
        public Device Device {get; }
        public ushort FrostChannel { get; }
        public object FrostValue { get; set; }

        public (byte min, byte max) FrostRange { get; }
        public List<FrostFunction> FrostFunctions { get; }
    }
}
