/*
 * Describes a shutter channel whose value is one of a list of channel intervals offered as shutter
 * options.
 */
using EvdeDor.Structures;
using System.Collections.Generic;

namespace EvdeDor.Models.Interfaces
{
    public interface IShutter
    {
        public Device Device {get; }
        public ushort ShutterChannel { get; }
        public List<ChannelInterval> ShutterOptions { get; }
        public ChannelInterval ShutterValue { get; set; }
    }
}
