using static RDMLib.RDMLib;
using System;
using System.Linq;
using RDMLib;
using EvdeDor.Models.Interfaces;
using RDMLib.Packages.Get;
using RDMLib.Packages.Set;

namespace EvdeDor.Models.Groups
{
    /// <summary>
    /// Same pattern as the loss-function control: a lazy read cached until the next write.
    /// </summary>
    internal class DmxStartupFunctionControl
    {
        private byte? currentValue = null;
        private IDmxStartupFunction dev;

        public DmxStartupFunctionControl(IDmxStartupFunction dev)
        {
            this.dev = dev;
        }

        public DmxStartupFunction DmxStartupFunctionValue
        {
            get
            {
                if (currentValue == null)
                {
                    GetDmxStartupFunction pack = new GetDmxStartupFunction(this.dev.Device.RDMDevice.UID);
                    Writer.PushToQueue(pack);
                    GetDmxStartupFunction res = null;
                    for (int i = 0; res == null && i < 10; i++)
                    {
                        res = Reader.WaitForPackageOfTypeFrom<GetDmxStartupFunction>(dev.Device.RDMDevice.UID, TimeSpan.FromMilliseconds(200));
                    }
                    currentValue = res?.StartupFunction;
                }
                if (currentValue == null)
                {
                    return null;
                }
                // First() throws if the reported value has no matching entry.
                return this.dev.DmxStartupFunctions.Where(o => o.Value == currentValue).First();
            }
            set
            {
                SetDmxStartupFunction pack = new SetDmxStartupFunction(this.dev.Device.RDMDevice.UID, value.Value);
                Writer.PushToQueue(pack);
                // The cache is set optimistically without any acknowledgement.
                currentValue = value.Value;
            }
        }
    }

    /// <summary>
    /// Represents a Dmx Startup Function
    /// </summary>
    public class DmxStartupFunction
    {
        /// <summary>
        ///  Name of the dmx startup function, the label and the value.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Index value of the startup function, does not correspond to the actual value.
        /// </summary>
        public byte Value { get; set; }

        /// <summary>
        /// Overrids the to string function. Returns the name of the dmx startup function. AKA the Label.
        /// </summary>
        public override string ToString() => Name;

        /// <summary>
        /// Compares if the name and value of starup function is the same.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !GetType().Equals(obj.GetType()))
            {
                return false;
            }
            else
            {
                DmxStartupFunction other = (DmxStartupFunction)obj;
                return (Name == other.Name && Value == other.Value);
            }
        }
        /// <summary>
        /// Returns the hashcode combonation of the value and name length.
        /// </summary>
        public override int GetHashCode()
        {
            // Throws when Name is null.
            return Name.Length << 2 ^ Value;
        }
    }
}
