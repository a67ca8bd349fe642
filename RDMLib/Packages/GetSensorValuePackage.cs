/*
 * Asks for one sensor's reading by number and decodes the reply. Byte 0 is the sensor number,
 * followed by the current, lowest and highest values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static RDMLib.RDMEnums;

namespace RDMLib.Packages
{
    public class GetSensorValuePackage : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock() { CommandClass = RDM_CommandClass.GET_COMMAND, ParameterID = RDM_PID.E120_SENSOR_VALUE, ParameterDataLength = 1 };        

        public byte SensorId => _mb.ParameterData[0];
        /// <summary>
        /// Each value is two big-endian bytes read as signed, so FF 38 gives -200. A reply shorter
        /// than 7 bytes makes the later readers throw.
        /// </summary>
        public Int16 CurrentValue => BitConverter.ToInt16(_mb.ParameterData.Skip(1).Take(2).Reverse().ToArray(), 0);
        public Int16 LowestValue => BitConverter.ToInt16(_mb.ParameterData.Skip(3).Take(2).Reverse().ToArray(), 0);
        public Int16 HighestValue => BitConverter.ToInt16(_mb.ParameterData.Skip(5).Take(2).Reverse().ToArray(), 0);

        public GetSensorValuePackage(ulong destination, byte sensorId) : base(destination)
        {
            // The request payload is only the sensor number, which agrees with the initializer's
            // length of 1.
            _mb.ParameterData = new List<byte> { sensorId };
        }
        internal GetSensorValuePackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}
