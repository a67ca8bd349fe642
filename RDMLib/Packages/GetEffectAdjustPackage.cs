/*
 * Requests effect-adjust values with a one-byte selector and decodes a reply's payload into a list
 * of signed 16-bit values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static RDMLib.RDMEnums;

namespace RDMLib.Packages
{
    public class GetEffectAdjustPackage : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock() { CommandClass = RDM_CommandClass.GET_COMMAND, ParameterID = RDM_PID.ELVABEX_EFFECT_ADJUST_VALUE, ParameterDataLength = 1 };

        public List<Int16> CalibrationData
        {
            get
            {
                List<Int16> cd = new List<short>();
                // Loops over ParameterDataLength / 2 but reads only at even i. With a 12-byte
                // payload, i runs from 0 to 5 and values come from offsets 0, 4 and 8, in host
                // byte order without reversal.
                for (int i = 0; i < _mb.ParameterDataLength /2; i++)
                {
                    if (i % 2 == 0)
                    {
                        cd.Add(BitConverter.ToInt16(_mb.ParameterData.ToArray(), i * 2));
                    }
                }
                return cd;
            }
        }

        /// <summary>
        /// The selector byte is 4 when GetStored is set and 0 otherwise. ParameterDataLength is
        /// already 1 from the field initializer.
        /// </summary>
        public GetEffectAdjustPackage(ulong destination, bool GetStored = false) : base(destination)
        {
            if(GetStored)
                _mb.ParameterData.Add(4);
            else
                _mb.ParameterData.Add(0);
        }
        internal GetEffectAdjustPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}
