/*
 * Exposes one caller-chosen channel of a strobe device as an intensity from 0 to 100, mapping its
 * byte with Map. The IStrobe must also be a Device, or the casts throw InvalidCastException.
 */
using EvdeDor.Models.Interfaces;
using ELVABEXModels.Extensions;

namespace EvdeDor.Models.Groups
{
    public class StrobeDimmerChannel
    {
        private IStrobe dev;

        public byte Channel { get; set; }

        public double Intensity
        {
            get
            {
                return ((double)((Device)dev).GetChannel(Channel)).Map(0, 255, 0, 100);
            }
            set
            {
                double map = value.Map(0, 100, 0, 255);
                ((Device)dev).SetChannel(Channel, (byte)map);
            }
        }

        public StrobeDimmerChannel(IStrobe dev)
        {
            this.dev = dev;
        }
    }
}
