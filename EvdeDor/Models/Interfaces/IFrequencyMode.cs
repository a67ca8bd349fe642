/*
 * Lists the frequency modes a device describes and holds the currently selected one, readable and
 * settable.
 */
using EvdeDor.Models.Groups;
using System.Collections.Generic;

namespace EvdeDor.Models.Interfaces
{
    public interface IFrequencyMode
    {
        public Device Device { get; }

        public List<FrequencyModeDescription> FrequencyModes { get; }
        public FrequencyModeDescription CurrentFrequencyMode { get; set; }
    }
}
