/*
 * Holds one named wheel channel of a device and its active segment, the one whose inclusive range
 * holds the channel byte. Only Channel and Name are serialized to JSON. When dev is null, the
 * segment is kept in CachedSegment. WheelChanged fires after every assignment of ActiveSegment.
 */
using Newtonsoft.Json;
using ELVABEXModels.Extensions;
using System;
using System.Collections.Generic;

namespace EvdeDor.Models.Groups
{
    public class Wheel
    {
        [JsonIgnore]
        public Device dev;
        public ushort Channel { get; set; }
        public string Name { get; set; }
        [JsonIgnore]
        public List<WheelSegment> Segments { get; set; }

        //We create an event to emit when the active wheel segment is changed
        public event Action WheelChanged;

        public Wheel(Device dev)
        {
            this.dev = dev;
        }

        private WheelSegment CachedSegment;

        public WheelSegment ActiveSegment { 
            get
            {
                if (dev == null)
                {
                    return CachedSegment;
                }

                byte val = dev.GetChannel(Channel);

                foreach (WheelSegment function in Segments)
                {
                    if (val >= function.Range.Item1 && val <= function.Range.Item2)
                    {
                        return function;
                    }
                }

                // No match falls back to the first segment, so Segments must hold at least one
                // entry.
                return Segments[0];
            }
            set
            {
                if (dev == null)
                {
                    CachedSegment = value;
                }
                else
                {
                    // Integer midpoint: range (16, 31) gives 16 + 16 / 2 = 24.
                    dev.SetChannel(Channel, (byte)(value.Range.Item1 + ((value.Range.Item2 - value.Range.Item1 + 1) / 2)));
                }

                if (WheelChanged != null) WheelChanged();
            }

        }
    }

    public class WheelSegment
    {
        public string Name { get; set; }
        public (int, int) Range { get; set; }
    }
}
