/*
 * Reads and sets a fixture's operation mode byte; each access goes to the fixture and nothing is
 * cached.
 */
using RDMLib.Packages.Get;
using RDMLib.Packages.Set;
using System;

namespace EvdeDor.Models.Groups
{
    public class OperationMode
    {
        Device dev;
        public OperationMode(Device dev)
        {
            this.dev = dev;
        }

        public byte CurrentOperationMode
        {
            get
            {
                return GetOperationMode();
            }
            set
            {
                // The property setter drops SetOperationMode's result; only the method reports
                // success.
                SetOperationMode(value);
            }
        }

        public bool SetOperationMode(byte mode)
        {
            // Runs up to five rounds: queue the set, queue a get, wait 200 ms for a get reply, and
            // return true as soon as the reported mode equals the requested one.
            for (int i = 0; i < 5; i++)
            {
                RDMLib.Packages.Set.SetOperationModePackage set = new RDMLib.Packages.Set.SetOperationModePackage(dev.RDMDevice.UID, mode);
                RDMLib.RDMLib.Writer.PushToQueue(set);


                RDMLib.Packages.Get.GetOperationModePackage get = new RDMLib.Packages.Get.GetOperationModePackage(dev.RDMDevice.UID);
                RDMLib.RDMLib.Writer.PushToQueue(get);

                get = RDMLib.RDMLib.Reader.WaitForPackageOfTypeFrom<RDMLib.Packages.Get.GetOperationModePackage>(dev.RDMDevice.UID, TimeSpan.FromMilliseconds(200));
                // Logged on every round; the text says Standard for mode 1 and Legacy for any
                // other value.
                Console.WriteLine($"Setting operation mode to " + ((mode == 1) ? "Standard" : "Legacy"));
                if (get != null)
                {
                    if (get.CurrentOperationMode == mode)
                    {
                        return true;
                    }
                }
            }
            // Reached after five rounds without a matching readback.
            Console.WriteLine("Failed to set operation mode");
            return false;
        }

        public byte GetOperationMode()
        {
            GetOperationModePackage get = new GetOperationModePackage(dev.RDMDevice.UID);

            // Reports 0xFF when all ten tries go unanswered.
            return RDMLib.RDMLib.Writer.SendAndRecievePackage<RDMLib.Packages.Get.GetOperationModePackage>(get, 200, 10)?.CurrentOperationMode ?? 0xFF;
        }

    }
}
