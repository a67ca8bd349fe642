/*
 * Maps a device's shutter channel to and from ChannelInterval options. The getter returns the
 * first option whose inclusive Range[0] to Range[1] holds the channel byte, or null. The setter
 * writes the middle of the given option's range.
 */
using EvdeDor.Models.Interfaces;
using EvdeDor.Structures;
using System;

namespace EvdeDor.Models.Groups
{
    class Shutter
    {
        private IShutter device;

        public Shutter(IShutter dev)
        {
            this.device = dev;
        }

        public ChannelInterval ShutterValue
        {
            get
            {
                var val = device.Device.GetChannel(device.ShutterChannel);

                foreach (ChannelInterval option in device.ShutterOptions)
                {
                    if (val >= option.Range[0] && val <= option.Range[1])
                    {
                        return option;
                    }
                }

                return null;
            }
            set
            {
                // Range [0, 7] gives 0 + 3.5, written as 3; a null value throws.
                byte val = (byte)(value.Range[0] + ((value.Range[1] - value.Range[0])/2f));

                device.Device.SetChannel(device.ShutterChannel, val);
            }
        }
    }
}
