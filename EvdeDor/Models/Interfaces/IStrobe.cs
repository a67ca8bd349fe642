using EvdeDor.Models.Groups;
using System;
using System.Collections.Generic;

namespace EvdeDor.Models.Interfaces
{
    public interface IStrobe
    {

        // Channels for strobing
        public byte StrobeDimmerChannel { get;  }
        /// <summary>
        /// Each strobe value has its own channel, so setting one leaves the others unchanged.
        /// </summary>
        public byte StrobeDurationChannel { get; }
        public byte StrobeRateChannel { get; }
        public byte StrobeEffectChannel { get; }


        // Value between 1 and 0 for the given function
        public double StrobeDuration { get; set; }
        /// <summary>
        /// Duration, dimmer and rate are all in the range 0 to 1, and implementations scale them to
        /// DMX.
        /// </summary>
        public double StrobeDimmer { get; set; }
        public double StrobeRate { get; set; }



        // List for the functions for the strobe (Manual, Alternatively, Dynamic)
        public List<StrobeFunction> StrobeFunctions { get; }
        // Currently active strobe function
        public StrobeFunction ActiveStrobeFunction { get; set; }
        /// <summary>
        /// Raised when ActiveStrobeFunction changes, so listeners can re-read which values apply.
        /// </summary>
        event Action StrobeFunctionChanged;

        /// <summary>
        /// Dimmer channels are listed separately from the single StrobeDimmerChannel byte.
        /// </summary>
        public List<StrobeDimmerChannel> DimmerChannels { get; }
    }
}
