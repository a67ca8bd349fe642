/*
 * Chooses one-channel 8-bit or two-channel 16-bit gobo index values.
 */
using EvdeDor.Structures;
using static EvdeDor.Models.Groups.GoboIndex;

namespace EvdeDor.Models.Interfaces
{
    public enum GoboIndexResolutionEnum
    {
        bit8 = 0,
        bit16 = 1
    }
}
