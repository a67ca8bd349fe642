using static RDMLib.RDMLib;
using System;
using System.Linq;
using RDMLib;
using EvdeDor.Models.Interfaces;
using RDMLib.Packages.Get;
using RDMLib.Packages.Set;

namespace EvdeDor.Models.Groups
{
    internal class DmxLossFunctionControl
    {
        /// <summary>
        /// Caches after the first successful read; null repeats the query on the next read.
        /// </summary>
        private byte? currentValue = null;
        private IDmxLossFunction dev;

        public DmxLossFunctionControl(IDmxLossFunction dev)
        {
            this.dev = dev;
        }

        public DmxLossFunction DmxLossFunctionValue
        {
            get 
            {
                if (currentValue == null)
                {
                    GetDmxLossFunctionPackage pack = new GetDmxLossFunctionPackage(this.dev.Device.RDMDevice.UID);
                    Writer.PushToQueue(pack);
                    GetDmxLossFunctionPackage res = null;
                    for (int i = 0; res == null && i < 10; i++)
                    {
                        // One request is sent and the code waits for the reply up to 10 × 200 ms,
                        // without re-sending.
                        res = Reader.WaitForPackageOfTypeFrom<GetDmxLossFunctionPackage>(dev.Device.RDMDevice.UID, TimeSpan.FromMilliseconds(200));
                    }
                    currentValue = res?.LossFunction;
                }
                if (currentValue == null)
                {
                    return null;
                }
                // First() throws if the device reports a value that no listed function has.
                return this.dev.DmxLossFunctions.Where(o => o.Value == currentValue).First();
            }
            set 
            {
                SetDmxLossFunction pack = new SetDmxLossFunction(this.dev.Device.RDMDevice.UID, value.Value);
                Writer.PushToQueue(pack);
                // The cache is updated without confirmation, so later reads return this value even
                // if the device rejected it.
                currentValue = value.Value;
            }
        }
    }
    /// <summary>
    /// Represents a Dmx Loss Function, name and value.
    /// </summary>
    public class DmxLossFunction
    {
        /// <summary>
        /// Name of the dmx loss function. Also referend to as the label.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Value as an index, does not correspond to the actiual value.
        /// </summary>
        public byte Value { get; set; }

        /// <summary>
        /// Overrids the to string function. Returns the name of the dmx loss function. AKA the Label.
        /// </summary>
        public override string ToString() => Name;

        /// <summary>
        /// Compares if the name and value of the object is the same.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !GetType().Equals(obj.GetType()))
            {
                return false;
            }
            else
            {
                DmxLossFunction other = (DmxLossFunction)obj;
                return (Name == other.Name && Value == other.Value);
            }
        }
        /// <summary>
        /// Returns a combination of the value and the length of the functions name.
        /// </summary>
        public override int GetHashCode()
        {
            // Throws when Name is null.
            return Name.Length << 2 ^ Value;
        }
    }
}
