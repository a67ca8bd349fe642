/*
 * Converts pan and tilt angles to and from channel values on the device behind an IMovingHead.
 * Each property reads or writes the device's channels on every access, so the channels hold the
 * state and nothing is cached here. The resolution setting picks one channel for 8 bits or a
 * high/low channel pair for 16 bits. The two range entries give the angles that channel value 0
 * and full scale stand for.
 */
using EvdeDor.Models.Interfaces;
using static EvdeDor.Structures.Enums;
using ELVABEXModels.Extensions;
using System;
using System.Text;

namespace EvdeDor.Models.Groups
{
    /// <summary>
    /// Pan and tilt, mapped between the fixture's angle ranges and 8- or 16-bit channel values.
    /// </summary>
    class MovingHead
    {
        /// <summary>
        /// Nothing is checked here. In 16-bit mode the channel arrays need two entries, and each
        /// range array always needs two.
        /// </summary>
        public MovingHead(IMovingHead dev)
        {
            this.iMovingHead = dev;
        }

        private IMovingHead iMovingHead;

        public double Pan
        {
            get
            {
                // Channel 0 is the most significant byte. Any resolution other than 8 or 16 bits
                // throws.
                switch (this.iMovingHead.PanResolution)
                {
                    case ChannelResolution.bit8:
                        {
                            byte panVal = this.iMovingHead.Device.GetChannel(this.iMovingHead.PanChannel[0]);
                            // Example: with PanRange 0..540, a channel value of 128 reads back as
                            // about 271.06.
                            return ((double)panVal).Map(0, 255, this.iMovingHead.PanRange[0], this.iMovingHead.PanRange[1]);
                        }
                    case ChannelResolution.bit16:
                        {
                            byte panValMsb = this.iMovingHead.Device.GetChannel(this.iMovingHead.PanChannel[0]);
                            byte panValLsb = this.iMovingHead.Device.GetChannel(this.iMovingHead.PanChannel[1]);

                            // The low byte goes first for BitConverter, which reads little-endian.
                            var bytes = new byte[] { panValLsb, panValMsb };

                            var panVal = BitConverter.ToUInt16(bytes, 0);

                            // Full 16-bit scale. Example: with PanRange 0..540, 32768 maps to
                            // about 270.
                            return ((double)panVal).Map(0, ushort.MaxValue, this.iMovingHead.PanRange[0], this.iMovingHead.PanRange[1]);
                        }
                }

                throw new NotImplementedException();
            }
            set
            {
                // Unlike the getter, an unhandled resolution falls through the switch, so nothing
                // is written and no error is raised.
                switch (this.iMovingHead.PanResolution)
                {
                    case ChannelResolution.bit8:
                        {
                            var val = value.Map(this.iMovingHead.PanRange[0], this.iMovingHead.PanRange[1], 0, byte.MaxValue);
                            // Math.Round rounds halves to even. Example: with PanRange 0..540, 270
                            // maps to 127.5 and is written as 128, which reads back as about
                            // 271.06 because 8 bits give coarse steps. The byte cast doesn't
                            // clamp, so keep value within PanRange.
                            this.iMovingHead.Device.SetChannel(this.iMovingHead.PanChannel[0], (byte)Math.Round(val));
                            break;
                        }
                    case ChannelResolution.bit16:
                        {

                            // Rounded before the cast. A value outside PanRange maps outside
                            // 0..65535 and wraps when cast.
                            var val = value.Map(this.iMovingHead.PanRange[0], this.iMovingHead.PanRange[1], 0, ushort.MaxValue);

                            // Example: with PanRange 0..540, 270 maps to 32767.5 and rounds to
                            // 32768. GetBytes follows the machine byte order, as ToUInt16 does on
                            // the read, so bytes[1] here is the high byte the getter expects on
                            // channel 0.
                            byte[] bytes = BitConverter.GetBytes((ushort)Math.Round(val));

                            // High byte to channel 0 and low byte to channel 1, mirroring the
                            // read.
                            this.iMovingHead.Device.SetChannel(this.iMovingHead.PanChannel[0], bytes[1]);
                            this.iMovingHead.Device.SetChannel(this.iMovingHead.PanChannel[1], bytes[0]);

                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Same encoding as Pan, using the tilt channels and TiltRange.
        /// </summary>
        public double Tilt
        {
            get
            {
                // TiltChannel[0] is the high byte and TiltChannel[1] the low byte, as with pan.
                switch (this.iMovingHead.TiltResolution)
                {
                    case ChannelResolution.bit8:
                        {
                            byte panVal = this.iMovingHead.Device.GetChannel(this.iMovingHead.TiltChannel[0]);
                            return ((double)panVal).Map(0, 255, this.iMovingHead.TiltRange[0], this.iMovingHead.TiltRange[1]);
                        }
                    case ChannelResolution.bit16:
                        {
                            byte panValMsb = this.iMovingHead.Device.GetChannel(this.iMovingHead.TiltChannel[0]);
                            byte panValLsb = this.iMovingHead.Device.GetChannel(this.iMovingHead.TiltChannel[1]);

                            var bytes = new byte[] { panValLsb, panValMsb };

                            var panVal = BitConverter.ToUInt16(bytes, 0);

                            return ((double)panVal).Map(0, ushort.MaxValue, this.iMovingHead.TiltRange[0], this.iMovingHead.TiltRange[1]);
                        }
                }

                // Reached only for a resolution other than 8 or 16 bits.
                throw new NotImplementedException();
            }
            set
            {
                // As with pan, an unhandled resolution writes nothing and raises no error.
                switch (this.iMovingHead.TiltResolution)
                {
                    case ChannelResolution.bit8:
                        {
                            var val = value.Map(this.iMovingHead.TiltRange[0], this.iMovingHead.TiltRange[1], 0, byte.MaxValue);
                            // Rounds halves to even. A value outside TiltRange isn't clamped
                            // before the byte cast.
                            this.iMovingHead.Device.SetChannel(this.iMovingHead.TiltChannel[0], (byte)Math.Round(val));
                            break;
                        }
                    case ChannelResolution.bit16:
                        {

                            var val = value.Map(this.iMovingHead.TiltRange[0], this.iMovingHead.TiltRange[1], 0, ushort.MaxValue);

                            // The low byte is bytes[0] and goes to TiltChannel[1]. The high byte
                            // goes to TiltChannel[0].
                            byte[] bytes = BitConverter.GetBytes((ushort)Math.Round(val));

                            this.iMovingHead.Device.SetChannel(this.iMovingHead.TiltChannel[0], bytes[1]);
                            this.iMovingHead.Device.SetChannel(this.iMovingHead.TiltChannel[1], bytes[0]);

                            break;
                        }
                }
            }
        }
    }
}
