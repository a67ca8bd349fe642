/*
 * Lists the fixed power limit options a device offers and holds the currently selected option.
 */
using EvdeDor.Models.Groups;
using System.Collections.Generic;


namespace EvdeDor.Models.Interfaces
{
    public interface IPowerLimitFixed
    {
        public Device Device { get; }
        public List<PowerLimitFixedOption> PowerLimitFixedOptions { get; }

        public PowerLimitFixedOption CurrentPowerLimitFixedOption { get; set; }
    }
}
