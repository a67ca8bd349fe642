/*
 * Describes an iris channel: its channel number, a value typed as object, a named byte min/max
 * range and the iris functions available.
 */
using EvdeDor.Models.Groups;
using System.Collections.Generic;

namespace EvdeDor.Models.Interfaces
{
    public interface IIris
    {
        public Device Device {get; }
        public ushort IrisChannel { get; }
        public object IrisValue { get; set; }

        public (byte min, byte max) IrisRange { get; }
        public List<IrisFunction> IrisFunctions { get; }
    }
}
