/*
 * Builds a SET request for the MAX_SMPS parameter whose payload is eight 0xFF bytes, or wraps the
 * block of a received package.
 */
namespace RDMLib.Packages.Set
{
    public class SetSMPSCalibrationPackage : ReceivedPackage
    {
        MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.SET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.MAX_SMPS
        };

        public SetSMPSCalibrationPackage(ulong destination) : base(destination)
        {
            for(int c = 0; c < 8; c++)
            {
                _mb.ParameterData.Add(0xFF);
            }
            // The length is taken from the list count, so it is 8 here and follows the loop if the
            // bound changes.
            _mb.ParameterDataLength = (byte)_mb.ParameterData.Count;
            
        }

        public SetSMPSCalibrationPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
                
    }
}
