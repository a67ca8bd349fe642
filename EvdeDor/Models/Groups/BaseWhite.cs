using static RDMLib.RDMLib;
using System;
using RDMLib;
using RDMLib.Packages.Get;
using RDMLib.Packages.Set;
using EvdeDor.Models.Interfaces;

namespace EvdeDor.Models.Groups
{
    /// <summary>
    /// Represents a group of devices that have a base white mode.
    /// </summary>
    public class BaseWhite
    {
        private IBaseWhite dev;
        private BaseWhiteMode _baseWhiteMode;
        /// <summary>
        /// When true, reads return the value fetched at construction or after the last write,
        /// instead of querying the device each time.
        /// </summary>
        private bool UseCachedValue;

        /// <summary>
        /// Represents a group of devices that have a base white mode.
        /// </summary>
        /// <param name="dev">The Interface type of Ibase, which contains needed variables.</param>
        public BaseWhite(IBaseWhite dev, bool UseCachedValue = false)
        {
            this.dev = dev;
            this.UseCachedValue = UseCachedValue;
            if (UseCachedValue) 
            {
                // Queries the device immediately, so construction blocks for up to the package
                // retry time when caching is on.
                UpdateCachedBaseWhiteMode();
            }
        }

        /// <summary>
        /// Get/ set for the current base white mode the device is in.
        /// </summary>
        public BaseWhiteMode CurrentBaseWhiteMode
        {
            get
            {
                if (this.UseCachedValue) 
                {
                    return this._baseWhiteMode;
                }
                GetBaseWhitePackage package = new GetBaseWhitePackage(dev.Device.RDMDevice.UID);
                package = Writer.SendAndRecievePackage<GetBaseWhitePackage>(package, 200, 10);
                if (package == null)
                {
                    // Null means no reply arrived; a reply with a value not in BaseWhiteModes also
                    // gives null through Find.
                    return null;
                }
                return dev.BaseWhiteModes.Find(x => x.CTCValue == package.BaseWhiteValue);
            }
            set
            {
                // Throws if value is null, because CTCValue is read before anything is sent.
                SetBaseWhitePackage package = new SetBaseWhitePackage(dev.Device.RDMDevice.UID, value.CTCValue);
                Writer.PushToQueue(package);
                if (this.UseCachedValue)
                {
                    // The set is only queued, so this read-back can run before the device has
                    // applied it and cache the old mode.
                    this.UpdateCachedBaseWhiteMode();
                }
            }
        }
        private void UpdateCachedBaseWhiteMode()
        {
            GetBaseWhitePackage package = new GetBaseWhitePackage(dev.Device.RDMDevice.UID);
            package = Writer.SendAndRecievePackage<GetBaseWhitePackage>(package, 200, 10);
            if (package == null)
            {
                this._baseWhiteMode = null;
                return;
            }
            this._baseWhiteMode = dev.BaseWhiteModes.Find(x => x.CTCValue == package.BaseWhiteValue);
        }
    }

    /// <summary>
    /// Class representing a base white mode.
    /// Name and CTC Value.
    /// </summary>
    public class BaseWhiteMode
    {
        /// <summary>
        /// Name(Label) of the base white mode.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The value for the base white mode.
        /// Enumeration type 16-bit.
        /// </summary>
        public ushort CTCValue { get; set; }

        /// <summary>
        /// Returns the name
        /// </summary>
        public override string ToString() => Name;

        /// <summary>
        /// Overiding the equials function for objects. Compareing name and CTC value of the objects.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Exact type match, so a subclass instance never equals a base instance even with the
            // same fields.
            if (obj == null || !GetType().Equals(obj.GetType()))
            {
                return false;
            }
            else
            {
                BaseWhiteMode other = (BaseWhiteMode)obj;
                return Name == other.Name && CTCValue == other.CTCValue;
            }
        }
        /// <summary>
        /// Overidign the default hash code function.
        /// </summary>
        public override int GetHashCode()
        {
            // Throws when Name is null; equal objects share Name and CTCValue, so they always get
            // the same hash.
            return Name.Length << 2 ^ CTCValue;
        }
    }

}
