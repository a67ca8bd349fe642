/*
 * Sets and reads the single channel of each of a device's single-colour pixels. SingleColorValue
 * reads pixel 0 only but writes every pixel through SetValue.
 */
namespace EvdeDor.Models.Groups
{
    public class SingleColorDevice
    {
        private Interfaces.ISingleColorDevice iSingleColorDevice;

        public SingleColorDevice(Interfaces.ISingleColorDevice dev)
        {
            this.iSingleColorDevice = dev;
        }


        public byte SingleColorValue
        {
            get
            {
                return this.GetValueForPixel(0);
            }
            set
            {
                this.SetValue(value);
            }
        }

        /// <summary>
        /// Pixel -1, the default, writes every pixel and does nothing on an empty list. Any other
        /// value must be a valid index into SingleColorPixels.
        /// </summary>
        public void SetValue(byte ChannelValue, int Pixel = -1)
        {
            if (Pixel == -1)
            {
                foreach (SingleColorPixel p in this.iSingleColorDevice.SingleColorPixels)
                {
                    this.iSingleColorDevice.Device.SetChannel(p.SingleColorChannel, ChannelValue);
                }
            }
            else
            {
                this.iSingleColorDevice.Device.SetChannel(this.iSingleColorDevice.SingleColorPixels[Pixel].SingleColorChannel, ChannelValue);
            }
        }

        /// <summary>
        /// The pixel must be a valid index; pixel 0 needs a non-empty list.
        /// </summary>
        public byte GetValueForPixel(int pixel)
        {
            return iSingleColorDevice.Device.GetChannel(iSingleColorDevice.SingleColorPixels[pixel].SingleColorChannel);
        }
    }
}
