/*
 * Reads and sets a fixture's frequency mode, resolving the reported index against the device's
 * FrequencyModes list. With UseCachedValue, the mode is read once at construction and again after
 * each set, and gets answer from that copy; otherwise each get queries the fixture. Sets are sent
 * without waiting for confirmation. FrequencyModeDescription is the list entry type, compared by
 * Name and Index.
 */
using EvdeDor.Models.Interfaces;
using System.Linq;
using System;
using RDMLib.Packages.Get;

namespace EvdeDor.Models.Groups
{
    public class FrequencyMode
    {
        IFrequencyMode dev;
        FrequencyModeDescription _currentFrequencyMode;
        /// <summary>
        /// Set only in the constructor, it decides for the object's lifetime whether gets use the
        /// cached copy.
        /// </summary>
        bool UseCachedValue;



        public FrequencyMode(IFrequencyMode dev, bool UseCachedValue = false)
        {
            this.dev = dev;
            this.UseCachedValue = UseCachedValue;
            if (UseCachedValue)
            {
                UpdateCachedFrequencyMode();
            }
        }

        public FrequencyModeDescription CurrentFrequencyMode
        {
            get
            {
                if (UseCachedValue)
                {
                    // In cached mode this is null if the initial read failed, since
                    // _currentFrequencyMode stays null.
                    return dev.FrequencyModes.Find(x => x.Index == _currentFrequencyMode?.Index);
                }
                RDMLib.Packages.Get.GetFrequencyModePackage package = new RDMLib.Packages.Get.GetFrequencyModePackage(dev.Device.RDMDevice.UID);
                package = RDMLib.RDMLib.Writer.SendAndRecievePackage<RDMLib.Packages.Get.GetFrequencyModePackage>(package, 200, 10);
                if (package == null)
                {
                    return null;
                }
                // Find returns null when the reported index is not in FrequencyModes.
                return dev.FrequencyModes.Find(x => x.Index == package.FrequencyMode);
            }
            set
            {
                RDMLib.Packages.Set.SetFrequencyModePackage package =
                    new RDMLib.Packages.Set.SetFrequencyModePackage(dev.Device.RDMDevice.UID, value.Index);
                RDMLib.RDMLib.Writer.PushToQueue(package);

                // A reread that gets no answer leaves the previous cached mode in place.
                if (UseCachedValue)
                {
                    UpdateCachedFrequencyMode();
                }
            }
        }

        void UpdateCachedFrequencyMode()
        {
            RDMLib.Packages.Get.GetFrequencyModePackage package = new RDMLib.Packages.Get.GetFrequencyModePackage(dev.Device.RDMDevice.UID);
            package = RDMLib.RDMLib.Writer.SendAndRecievePackage<RDMLib.Packages.Get.GetFrequencyModePackage>(package, 200, 10);
            if (package == null)
            {
                return;
            }
            _currentFrequencyMode = dev.FrequencyModes.Find(x => x.Index == package.FrequencyMode);
        }

    }

    public class FrequencyModeDescription
    {
        public string Name { get; set; }
        public byte Index { get; set; }
        public ushort MaxFrequency { get; set; }
        public ushort MinFrequency { get; set; }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// MaxFrequency and MinFrequency take no part here, so two entries with the same Name and
        /// Index are equal even when their ranges differ.
        /// </summary>
        public override bool Equals(object obj)
        {

            if (obj == null || !(GetType().Equals(obj.GetType())))
            {
                return false;
            }
            else
            {
                FrequencyModeDescription other = (FrequencyModeDescription)obj;
                return (Name == other.Name && Index == other.Index);
            }
        }

        public override int GetHashCode()
        {
            // Shift binds tighter than XOR, so Name "Low" with Index 1 gives (3 << 2) ^ 1 = 13.
            // Equal entries share Name, and so its length, and Index, so their hashes agree.
            return Name.Length << 2 ^ Index;
        }
    }
}
