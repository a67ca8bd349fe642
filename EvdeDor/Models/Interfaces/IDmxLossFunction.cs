/*
 * Lists the DMX loss functions a device offers and holds the currently selected one, readable and
 * settable.
 */
using EvdeDor.Models.Groups;
using ELVABEXModels;
using System.Collections.Generic;

namespace EvdeDor.Models.Interfaces
{
    public interface IDmxLossFunction
    {
        public Device Device { get; }
        public List<DmxLossFunction> DmxLossFunctions { get; }

        public DmxLossFunction DmxLossFunction { get; set; }

    }
}
