/*
 * Reads and writes a device's dark-boot flag over RDM. In cached mode, the constructor fetches the
 * flag once and every set fetches it again, so the getter returns the stored copy without sending
 * anything. Otherwise, every get sends a new request. A null flag means no reply arrived.
 */
using static RDMLib.RDMLib;
using RDMLib;
using RDMLib.Packages.Get;
using RDMLib.Packages.Set;

namespace EvdeDor.Models.Groups
{
    /// <summary>
    /// Class that represents a Darboot variable on a device.
    /// </summary>
    public class DarkBoot
    {
        private Device dev;
        /// <summary>
        /// Null until fetched, or when a fetch got no reply; the getter only returns this when
        /// UseCachedValue is true.
        /// </summary>
        private bool? _darkBootEnabled;
        private bool UseCachedValue;

        /// <summary>
        /// Darboot value for the device.
        /// </summary>
        /// <param name="dev">Device instance to locally assign.</param>
        public DarkBoot(Device dev, bool UseCachedValue = false)
        {
            this.dev = dev;
            this.UseCachedValue = UseCachedValue;
            if (UseCachedValue) 
            {
                DarkBootEnableUpdate();
            }
        }

        private void DarkBootEnableUpdate() 
        {
            GetDarkBootPackage darkBootEnableGetPackage = new GetDarkBootPackage(dev.RDMDevice.UID);
            // A null result means no reply arrived, and the cached flag then becomes null.
            darkBootEnableGetPackage = Writer.SendAndRecievePackage<GetDarkBootPackage>(darkBootEnableGetPackage, 200, 10);
            if (darkBootEnableGetPackage == null)
            {
                this._darkBootEnabled = null;
                return;
            }
            this._darkBootEnabled = darkBootEnableGetPackage.DarkBootEnabled;
        }

        /// <summary>
        /// Sets or gets the current state of the darboot value. If a connection is not active it returns null.
        /// </summary>
        public bool? DarkBootEnabled
        {
            get
            {
                if (this.UseCachedValue) 
                {
                    return this._darkBootEnabled;
                }
                GetDarkBootPackage darkBootEnableGetPackage = new GetDarkBootPackage(dev.RDMDevice.UID);
                darkBootEnableGetPackage = Writer.SendAndRecievePackage<GetDarkBootPackage>(darkBootEnableGetPackage, 200, 10);
                if (darkBootEnableGetPackage == null)
                {
                    // This clears the cache even in uncached mode, where nothing reads it.
                    this._darkBootEnabled = null;
                    return null;
                }
                return darkBootEnableGetPackage.DarkBootEnabled;
            }
            set
            {
                // value.Value throws when value is null, so the setter needs a non-null bool.
                SetDarkBootPackage darkBootEnableSetPackage = new SetDarkBootPackage(dev.RDMDevice.UID, value.Value);
                Writer.PushToQueue(darkBootEnableSetPackage);
                if (this.UseCachedValue) 
                {
                    // Fetches the flag from the device instead of storing value, so the cache
                    // holds what the device reports.
                    this.DarkBootEnableUpdate();
                }
            }
        }
    }
}
