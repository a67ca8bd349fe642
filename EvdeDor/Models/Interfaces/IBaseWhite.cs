/*
 * Exposes the base white modes a device offers and the currently selected mode, readable and
 * settable.
 */
using EvdeDor.Models.Groups;
using System.Collections.Generic;

namespace EvdeDor.Models.Interfaces
{
    public interface IBaseWhite
    {
        public Device Device { get; }

        public List<BaseWhiteMode> BaseWhiteModes { get; }
        public BaseWhiteMode CurrentBaseWhiteMode { get; set; }
    }
}
