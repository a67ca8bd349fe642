/*
 * Builds one CRMX log-out package for the device's UID and queues it five times per call, without
 * waiting for any reply.
 */
using RDMLib.Packages.Set;

namespace EvdeDor.Models.Groups
{
    internal class CrmxLogOut
    {
        Device dev;

        public CrmxLogOut(Device dev)
        {
            this.dev = dev;
        }

        public void CrmxLogOutPerform() 
        {
            SetCrmxLogOutPackage package = new SetCrmxLogOutPackage(dev.RDMDevice.UID);
            for (int i = 0; i < 5; i++)
            {
                RDMLib.RDMLib.Writer.PushToQueue(package);
            }
        }
    }
}
