/*
 * Sets and reads the red, green and blue channels of a device's RGB pixels. RGBColorValue reads
 * pixel 0 only but writes every pixel through SetColor. Reading it therefore needs at least one
 * entry in RGBPixels.
 */
namespace EvdeDor.Models.Groups
{
    public class RGBDevice
    {
        Interfaces.IRGBDevice iRGBDevice;

        public RGBDevice(Interfaces.IRGBDevice dev)
        {
            this.iRGBDevice = dev;
        }

        public ELVABEXModels.Color RGBColorValue
        {
            get
            {
                return this.GetColorForPixel(0);
            }
            set
            {
                this.SetColor(value);
            }
        }

        /// <summary>
        /// Pixel -1, the default, writes the colour to every pixel and does nothing on an empty
        /// list. Any other value must be a valid index into RGBPixels.
        /// </summary>
        public void SetColor(ELVABEXModels.Color color, int Pixel = -1)
        {
            if (Pixel == -1)
            {
                foreach (RGBPixel p in this.iRGBDevice.RGBPixels)
                {
                    this.iRGBDevice.Device.SetChannel(p.RedChannel, color.Red);
                    this.iRGBDevice.Device.SetChannel(p.GreenChannel, color.Green);
                    this.iRGBDevice.Device.SetChannel(p.BlueChannel, color.Blue);
                }
            }
            else
            {
                this.iRGBDevice.Device.SetChannel(this.iRGBDevice.RGBPixels[Pixel].RedChannel, color.Red);
                this.iRGBDevice.Device.SetChannel(this.iRGBDevice.RGBPixels[Pixel].GreenChannel, color.Green);
                this.iRGBDevice.Device.SetChannel(this.iRGBDevice.RGBPixels[Pixel].BlueChannel, color.Blue);
            }
        }

        /// <summary>
        /// Builds a Color from the three channel bytes of the given pixel, which must be a valid
        /// index.
        /// </summary>
        public ELVABEXModels.Color GetColorForPixel(int pixel)
        {
            return new ELVABEXModels.Color(
                this.iRGBDevice.Device.GetChannel(this.iRGBDevice.RGBPixels[pixel].RedChannel), //Red
                this.iRGBDevice.Device.GetChannel(this.iRGBDevice.RGBPixels[pixel].GreenChannel), //Green
                this.iRGBDevice.Device.GetChannel(this.iRGBDevice.RGBPixels[pixel].BlueChannel) //Blue
            );
        }
    }
}
