/*
 * Holds the channel number of one single-colour pixel.
 */
namespace EvdeDor.Models.Groups
{
    public class SingleColorPixel
    {
        public byte SingleColorChannel { get; set; }
    }
}
