/*
 * Reads and sets a fixture's maximum power value, taken from the reply's MaxWatts. It reads lazily
 * on the first get and reads again after each set.
 */
using RDMLib.Packages.Get;
using RDMLib.Packages.Set;

namespace EvdeDor.Models.Groups
{
    public class MaxSMPSPrivate
    {
        Device dev;
        /// <summary>
        /// 0 doubles as "not read yet", so a fixture that reports 0 or never answers is asked again
        /// on every get.
        /// </summary>
        ushort _maxSMPS;

        public MaxSMPSPrivate(Device dev)
        {
            this.dev = dev;
        }
        
        public ushort MaxSMPSPrivateValue
        {
            get
            {
                if (_maxSMPS == 0)
                {
                    UpdateMaxSMPSPrivate();
                }
                return _maxSMPS;
            }
            set
            {
                SetMaxSMPSPrivatePackage package =
                    new SetMaxSMPSPrivatePackage(dev.RDMDevice.UID, value);
                RDMLib.RDMLib.Writer.PushToQueue(package);

                // If this reread gets no answer, _maxSMPS keeps the value it had before the set.
                UpdateMaxSMPSPrivate();
            }
        }

        void UpdateMaxSMPSPrivate()
        {
            RDMLib.Packages.Get.GetMaxSMPSPrivatePackage package = new RDMLib.Packages.Get.GetMaxSMPSPrivatePackage(dev.RDMDevice.UID);
            package = RDMLib.RDMLib.Writer.SendAndRecievePackage<RDMLib.Packages.Get.GetMaxSMPSPrivatePackage>(package, 200, 10);
            if (package == null)
            {
                return;
            }
            _maxSMPS = package.MaxWatts;
        }
    }
}
