/*
 * Lists the fan modes a device offers and holds the selected one; FanModeUpdated is a
 * parameterless event that subscribers can listen on.
 */
using EvdeDor.Models.Groups;
using ELVABEXModels;
using System;
using System.Collections.Generic;

namespace EvdeDor.Models.Interfaces
{
    public interface IFanMode
    {
        public event Action FanModeUpdated;
        public Device Device{get;}
        
        public List<FanModeElement> FanModes { get; }

        public FanModeElement FanModeValue { get; set; }
    }
}
