/*
 * Exposes the wheels a device has as a list of Wheel objects.
 */
using EvdeDor.Models.Groups;
using System.Collections.Generic;

namespace EvdeDor.Models.Interfaces
{
    public interface IWheels
    {
        public List<Wheel> Wheels { get; }
    }
}
