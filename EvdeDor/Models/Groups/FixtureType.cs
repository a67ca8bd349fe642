/*
 * Mirrors a fixture's type as one of the device's SupportedFixtureTypes, matched by Index. The
 * constructor reads the type at once. Writes through Type are sent and then read back, and the
 * local value changes only when the reply matches.
 */
using RDMLib.Packages.Get;
using RDMLib.Packages.Set;
using EvdeDor.Models.Interfaces;
using System;
using System.Linq;

namespace EvdeDor.Models.Groups
{
    class FixtureType
    {
        private Device Device { get; }
        /// <summary>
        /// Writing this field directly changes only the local value; Type's setter is the path that
        /// reaches the fixture.
        /// </summary>
        public Interfaces.FixtureType _type;
        public Interfaces.FixtureType Type
        {
            get { return _type; }
            // Holds the new type once the fixture confirms it; otherwise the old one stays.
            set { if (SetFixtureType(value)) _type = value; }
        }

        public FixtureType(Device dev)
        {
            this.Device = dev;
            FixtureTypeUpdate();
        }

        public bool FixtureTypeUpdate()
        {
            byte type = GetFixtureType();
            // 0xFF is the no-answer result of GetFixtureType, in which case _type keeps its prior
            // value and false is returned. First throws if the reported index has no supported
            // type.
            if (type != 0xFF)
            {
                _type = (Device as ISetFixtureType).SupportedFixtureTypes.Where(o => o.Index == type).First();
                return true;
            }
            return false;
        }

        public byte GetFixtureType()
        {

            GetFixtureTypePackage get = new GetFixtureTypePackage(Device.RDMDevice.UID);
            get = RDMLib.RDMLib.Writer.SendAndRecievePackage<GetFixtureTypePackage>(get, 200, 10);

            if (get == null)
            {
                return 0xFF;
            }

            return get.FixtureType;
        }

        public bool SetFixtureType(Interfaces.FixtureType type)
        {
            // Runs up to five rounds of a set followed by a get; the first readback equal to
            // type.Index ends the loop with true.
            for (int i = 0; i < 5; i++)
            {
                SetFixtureTypePackage set = new SetFixtureTypePackage(Device.RDMDevice.UID, type.Index);
                RDMLib.RDMLib.Writer.PushToQueue(set);


                GetFixtureTypePackage get = new GetFixtureTypePackage(Device.RDMDevice.UID);
                get = RDMLib.RDMLib.Writer.SendAndRecievePackage<GetFixtureTypePackage>(get, 200, 10);
                if (get != null)
                {
                    if (get.FixtureType == type.Index)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
