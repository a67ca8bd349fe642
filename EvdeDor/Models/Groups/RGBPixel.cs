/*
 * Holds the red, green and blue channel numbers of one pixel.
 */
namespace EvdeDor.Models.Groups
{
    public class RGBPixel
    {
        public byte RedChannel { get; set; }
        public byte GreenChannel { get; set; }
        public byte BlueChannel { get; set; }
    }
}
