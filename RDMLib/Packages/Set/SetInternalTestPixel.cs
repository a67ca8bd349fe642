/*
 * Builds a SET request for the internal test pixel PID that sets one pixel and color to a 16-bit
 * PWM level.
 */
using System;
using System.Linq;
namespace RDMLib.Packages.Set
{
    public class SetInternalTestPixel : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.SET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_INTERNAL_TEST_PIXEL,
        };

        public SetInternalTestPixel(UInt64 destination, byte pixel, byte color, UInt16 pwmValue) : base(destination)
        {
            // Data is added only when pixel, color and pwmValue are all nonzero; if any of them is
            // 0, the block keeps no data and its initial length.
            if (pixel != 0 && color != 0 && pwmValue != 0)
            {
                _mb.ParameterData.Add(pixel);
                _mb.ParameterData.Add(color);
                // The PWM value goes high byte first on little-endian hosts: pixel 2, color 1, pwm
                // 0x0100 gives 02 01 01 00, length 4.
                _mb.ParameterData.AddRange(BitConverter.GetBytes(pwmValue).Reverse());

                _mb.ParameterDataLength = (byte)_mb.ParameterData.Count;
            }
        }

        public SetInternalTestPixel(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        

        internal override MessageDataBlock MessageDataBlock
        {
            get
            {
                return _mb;
            }
        }
    }
}
