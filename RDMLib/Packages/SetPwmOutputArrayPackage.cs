/*
 * Builds a SET request for a PWM output array in which at most one channel gets a non-zero value.
 */
using System;
using System.Collections.Generic;
using static RDMLib.RDMEnums;

namespace RDMLib.Packages
{
    public class SetPwmOutputArrayPackage : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock() { CommandClass = RDM_CommandClass.SET_COMMAND, ParameterID = RDM_PID.ELVABEX_COLOR_PWM_OUTPUT_ARRAY };

        public SetPwmOutputArrayPackage(ulong destination, int channels ,int channel, UInt16 value) : base(destination)
        {
            // Channel 0 sends only a single 0 byte. Any other channel sends a 2 byte followed by
            // one 16-bit slot per channel in host order.
            if(channel == 0)
            {
                _mb.ParameterDataLength = 1;
                _mb.ParameterData.Add(0);
            }
            else
            {
                _mb.ParameterDataLength = (byte)(channels * 2 + 1);
                _mb.ParameterData.Add(2);
                for (int i = 0; i < channels; i++)
                {
                    // Channels are 1-based. For example, channels 3, channel 2 and value 0x1234
                    // give 02 00 00 34 12 00 00 with length 7, and a channel above channels leaves
                    // every slot zero.
                    if (i + 1 == channel)
                        _mb.ParameterData.AddRange(BitConverter.GetBytes(value));
                    else
                        _mb.ParameterData.AddRange(BitConverter.GetBytes((UInt16)0));

                }
            }
        }
        public SetPwmOutputArrayPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}
