using EvdeDor.Models.Groups;
using System.Collections.Generic;

namespace EvdeDor.Models.Interfaces
{
    /// <summary>
    /// Only on certain device types it is possible to enable dmx start
    /// </summary>
    public interface IDmxStartupFunction
    {
        public Device Device { get; }
        /// <summary>
        /// Only functions taken from DmxStartupFunctions are expected to be set as the current one.
        /// </summary>
        public List<DmxStartupFunction> DmxStartupFunctions { get; }

        public DmxStartupFunction DmxStartupFunction { get; set; }

    }
}
