/*
 * Pairs a name with a byte range; nothing here constrains the array's length.
 */
using System;

namespace EvdeDor.Structures
{
    public class ChannelInterval
    {
        public string Name { get; set; }
        public byte[] Range { get; set; }
    }
}
