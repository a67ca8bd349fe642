/*
 * Sets and reads a device's white channels, one channel number per pixel in WhiteChannels.
 * WhiteChannelValue reads pixel 0 only but writes every pixel through SetWhite.
 */
namespace EvdeDor.Models.Groups
{
    class WhiteChannel
    {
        private Interfaces.IWhiteChannel iWhiteChannel;

        public WhiteChannel(Interfaces.IWhiteChannel dev)
        {
            this.iWhiteChannel = dev;
        }


        public byte WhiteChannelValue
        {
            get
            {
                return this.GetWhiteForPixel(0);
            }
            set
            {
                this.SetWhite(value);
            }
        }

        /// <summary>
        /// Pixel -1, the default, writes every channel in WhiteChannels; any other value must be a
        /// valid index.
        /// </summary>
        public void SetWhite(byte value, int Pixel = -1)
        {
            if (Pixel == -1)
            {
                foreach(byte b in this.iWhiteChannel.WhiteChannels)
                {
                    this.iWhiteChannel.Device.SetChannel(b, value);
                }
            }
            else
            {
                this.iWhiteChannel.Device.SetChannel(this.iWhiteChannel.WhiteChannels[Pixel], value);
            }
        }

        public byte GetWhiteForPixel(int pixel)
        {
            return iWhiteChannel.Device.GetChannel(iWhiteChannel.WhiteChannels[pixel]);
        }
    }
}
