/*
 * Controls a device's strobe: which strobe function is active, plus three levels from 0 to 100 for
 * duration, dimmer and rate. Channel numbers and the function list come from the device seen as
 * IStrobe. Each level maps its channel byte to 0 to 100 and back with Map. When dev is null, the
 * active function is held in CachedFunction instead of a channel. StrobeFunctionChanged fires
 * after every assignment of ActiveStrobeFunction.
 */
using Newtonsoft.Json;
using RDMLib.Packages;
using static RDMLib.RDMLib;
using ELVABEXModels.Extensions;
using System;

namespace EvdeDor.Models.Groups
{
    public class Strobe
    {
        [JsonIgnore]
        public Device dev;


        //We create an event to emit when the active strobe function is changed
        public event Action StrobeFunctionChanged;

        /// <summary>
        /// Null when dev does not implement IStrobe, and every member that uses it then throws
        /// NullReferenceException.
        /// </summary>
        private Interfaces.IStrobe StrobeInterface
        {
            get
            {
                return dev as Interfaces.IStrobe;
            }
        }

        public Strobe(Device dev)
        {
            this.dev = dev;
        }

        private StrobeFunction CachedFunction;

        public StrobeFunction ActiveStrobeFunction
        {
            get
            {
                if (dev == null)
                {
                    return CachedFunction;
                }

                byte val = dev.GetChannel(StrobeInterface.StrobeEffectChannel);

                foreach (StrobeFunction function in StrobeInterface.StrobeFunctions)
                {
                    if (val >= function.Range.Item1 && val <= function.Range.Item2)
                    {
                        return function;
                    }
                }

                // With no matching range, falls back to the first function instead of null, so
                // StrobeFunctions must not be empty.
                return StrobeInterface.StrobeFunctions[0];
            }
            set
            {
                if (dev == null)
                {
                    CachedFunction = value;
                }
                else
                {
                    // Integer midpoint: range (0, 9) gives 0 + 10 / 2 = 5, and (0, 10) gives 0 +
                    // 11 / 2 = 5.
                    dev.SetChannel(StrobeInterface.StrobeEffectChannel, (byte)(value.Range.Item1 + ((value.Range.Item2 - value.Range.Item1 + 1) / 2)));
                }

                // Fires even when the value is unchanged and when it was only cached.
                if (StrobeFunctionChanged != null) StrobeFunctionChanged();
            }
        }

        /// <summary>
        /// These levels need dev to be set; with a null dev they throw NullReferenceException.
        /// </summary>
        public double StrobeDuration
        {
            get
            {
                return ((double)dev.GetChannel(StrobeInterface.StrobeDurationChannel)).Map(0, 255, 0, 100);
            }
            set
            {
                var temp = value.Map(0, 100, 0, 255);
                dev.SetChannel(StrobeInterface.StrobeDurationChannel, (byte)temp);
            }
        }

        public double StrobeDimmer
        {
            get
            {
                return ((double)dev.GetChannel(StrobeInterface.StrobeDimmerChannel)).Map(0, 255, 0, 100);
            }
            set
            {
                var temp = value.Map(0, 100, 0, 255);
                dev.SetChannel(StrobeInterface.StrobeDimmerChannel, (byte)temp);
            }
        }

        public double StrobeRate
        {
            get
            {
                return ((double)dev.GetChannel(StrobeInterface.StrobeRateChannel)).Map(0, 255, 0, 100);
            }
            set
            {
                var temp = value.Map(0, 100, 0, 255);
                dev.SetChannel(StrobeInterface.StrobeRateChannel, (byte)temp);
            }
        }
    }

    public class StrobeFunction
    {
        public string Name { get; set; }
        public (int, int) Range { get; set; }
    }
}
