/*
 * Describes a prism channel: its channel number, a value typed as object, a named byte min/max
 * range and the prism functions available.
 */
using EvdeDor.Models.Groups;
using static EvdeDor.Structures.Enums;
using System.Collections.Generic;

namespace EvdeDor.Models.Interfaces
{
    public interface IPrism
    {
        public Device Device {get; }
        public ushort PrismChannel { get; }
        public object PrismValue { get; set; }

        public (byte min, byte max) PrismRange { get; }
        public List<PrismFunction> PrismFunctions { get; }
    }
}
