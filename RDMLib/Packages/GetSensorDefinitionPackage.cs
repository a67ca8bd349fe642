/*
 * Asks for one sensor's definition by sending the sensor number as the only parameter byte, and
 * turns a reply's payload into a SensorDefinition.
 */
using System.Collections.Generic;
using System.Linq;
using RDMLib.Models;
using static RDMLib.RDMEnums;

namespace RDMLib.Packages
{
    public class GetSensorDefinitionPackage : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock() { CommandClass = RDM_CommandClass.GET_COMMAND, ParameterID = RDM_PID.E120_SENSOR_DEFINITION, ParameterDataLength = 1 };

        /// <summary>
        /// Builds a new SensorDefinition from the whole payload on every read.
        /// </summary>
        public SensorDefinition Definition => new SensorDefinition(_mb.ParameterData.ToArray());

        public GetSensorDefinitionPackage(ulong destination, byte sensorId) : base(destination)
        {
            // Replaces the list with this single byte, which matches the length of 1 set in the
            // initializer.
            _mb.ParameterData = new List<byte> { sensorId };
        }

        internal GetSensorDefinitionPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}
