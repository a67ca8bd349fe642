/*
 * Wraps the ChannelResolution enum, which marks channels as 8-bit (0) or 16-bit (1).
 */
namespace EvdeDor.Structures
{
    public class Enums
    {
        public Enums()
        {
        }

        public enum ChannelResolution : int
        {
            bit8 = 0,
            bit16 = 1
        }
    }
}
