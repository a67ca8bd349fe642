/*
 * Reads and sets a fixture's DMX power limit and can list the limit modes the fixture offers. The
 * constructor can fetch those modes and, with UseCachedValue, reads the current limit; in that
 * mode gets return the copy and sets read it again, otherwise each get asks the fixture.
 * PowerLimitFixed does the same for a fixed limit option, resolved against the device's
 * PowerLimitFixedOptions; each of its gets queries the fixture and its sets are sent unconfirmed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RDMLib.Packages.Set;
using RDMLib.Packages.Get;
using EvdeDor.Models.Interfaces;

namespace EvdeDor.Models.Groups
{
    public class PowerLimit
    {
        Device dev;
        byte _powerLimit;
        bool UseCachedValue;
        /// <summary>
        /// Stays null unless the constructor was asked to fetch modes, and is empty when the first
        /// info request gets no reply.
        /// </summary>
        public List<PowerLimitMode> PowerLimitModes { get; private set; }

        public PowerLimit(Device dev, bool FetchAvailableModes = false, bool UseCachedValue = false)
        {
            this.dev = dev;
            this.UseCachedValue = UseCachedValue;
            if (FetchAvailableModes)
            {
                FetchPowerLimitModes();
            }
            if (UseCachedValue)
            {
                UpdatePowerLimit();
            }
        }

        public byte PowerLimiter
        {
            get
            {

                if (UseCachedValue)
                {
                    return _powerLimit;
                }

                GetDmxPowerLimitPackage package = new GetDmxPowerLimitPackage(dev.RDMDevice.UID);
                package = RDMLib.RDMLib.Writer.SendAndRecievePackage<GetDmxPowerLimitPackage>(package, 200, 10);
                if (package == null)
                {
                    // An uncached failure reports 0xFF, while UpdatePowerLimit stores 0 on
                    // failure, so the two modes show a missing answer differently.
                    _powerLimit = 0xFF;
                    return _powerLimit;
                }

                // A successful uncached read is returned without touching _powerLimit.
                return package.PowerLimitStatus;
            }
            set
            {
                SetDmxPowerLimitPackage package =
                    new SetDmxPowerLimitPackage(dev.RDMDevice.UID, value);
                RDMLib.RDMLib.Writer.PushToQueue(package);

                if (UseCachedValue)
                {
                    UpdatePowerLimit();
                }
            }
        }

        void UpdatePowerLimit()
        {
            GetDmxPowerLimitPackage package = new GetDmxPowerLimitPackage(dev.RDMDevice.UID);
            package = RDMLib.RDMLib.Writer.SendAndRecievePackage<GetDmxPowerLimitPackage>(package, 200, 10);
            if (package == null)
            {
                _powerLimit = 0;
                return;
            }
            _powerLimit = package.PowerLimitStatus;
        }

        void FetchPowerLimitModes()
        {
            PowerLimitModes = new List<PowerLimitMode>();
            GetPowerLimitInfoPackage package = new GetPowerLimitInfoPackage(dev.RDMDevice.UID, 0);
            package = RDMLib.RDMLib.Writer.SendAndRecievePackage<GetPowerLimitInfoPackage>(package, 200, 10);
            if (package == null)
            {
                return;
            }
            // Index 0 gives both its own name and the highest index. With MaxIndex 3, indices 1, 2
            // and 3 are then requested, giving up to four modes in all.
            byte max = package.MaxIndex;

            PowerLimitModes.Add(new PowerLimitMode { Name = package.PowerLimitName, Index = 0 });
            // An int counter, so MaxIndex 255 ends the loop too.
            for (int i = 1; i < max+1; i++)
            {
                package = new GetPowerLimitInfoPackage(dev.RDMDevice.UID, (byte)i);
                package = RDMLib.RDMLib.Writer.SendAndRecievePackage<GetPowerLimitInfoPackage>(package, 200, 10);
                // A mode that gets no reply is skipped, so list positions may then differ from the
                // Index values.
                if (package != null)
                {
                    PowerLimitModes.Add(new PowerLimitMode { Name = package.PowerLimitName, Index = (byte)i });
                }
            }

        }
    }

    public class PowerLimitMode
    {
        public byte Index { get; set; }
        public string Name { get; set; }
        public override string ToString()
        {
            return Name;
        }
    }

    public class PowerLimitFixed
    {
        IPowerLimitFixed dev;

        public PowerLimitFixed(IPowerLimitFixed dev)
        {
            this.dev = dev;
        }

        public PowerLimitFixedOption CurrentPowerLimitFixed
        {
            get
            {
                GetPowerLimitFixedPackage package = new GetPowerLimitFixedPackage(dev.Device.RDMDevice.UID);
                package = RDMLib.RDMLib.Writer.SendAndRecievePackage<GetPowerLimitFixedPackage>(package, 200, 10);
                if (package == null)
                {
                    return null;
                }
                // Find returns null when the reported index has no matching option.
                return dev.PowerLimitFixedOptions.Find(x => x.Index == package.LimitIndex);
            }
            set
            {
                // No readback follows; the next get shows what the fixture holds.
                SetPowerLimitFixedPackage package = new SetPowerLimitFixedPackage(dev.Device.RDMDevice.UID, value.Index);
                RDMLib.RDMLib.Writer.PushToQueue(package);
            }
        }
    }

    public class PowerLimitFixedOption
    {
        public string Name { get; set; }
        public byte Index { get; set; }
        public override string ToString()
        {
            return Name;
        }
    }


}
