/*
 * Reads and writes a fixture's serial number string and caches it in _serialNumber. An empty cache
 * means not yet read. Reads go through SerialNumberUpdate; writes go through SetSerialNumber,
 * which confirms by reading back before it updates the cache.
 */
using System;

namespace EvdeDor.Models.Groups
{
    class Serial
    {
        /// <summary>
        /// "Err" stored here after a failed read counts as filled, so later gets return "Err"
        /// without asking again until SerialNumberUpdate is called.
        /// </summary>
        public string _serialNumber = "";
        private Device Device { get; }
        public string SerialNumber
        {
            get
            {
                // The first read fetches and keeps the serial, as SerialNumberUpdate does.
                if (_serialNumber.Equals(""))
                {
                    SerialNumberUpdate();
                }
                // Trailing spaces are cut only on output: a stored "AB12  " reads as "AB12".
                return _serialNumber.TrimEnd(' ');
            }
            // The setter drops SetSerialNumber's result; on failure the cache keeps the old
            // serial.
            set { SetSerialNumber(value); }
        }

        public Serial(Device dev)
        {
            this.Device = dev;
        }

        public bool SerialNumberUpdate()
        {
            string ser = GetSerialNumber();
            _serialNumber = ser;
            if (ser == "Err")
            {
                return false;
            }
            return true;
        }

        public string GetSerialNumber()
        {
            RDMLib.Packages.GetSerialNumberPackage get = new RDMLib.Packages.GetSerialNumberPackage(Device.RDMDevice.UID);
            get = RDMLib.RDMLib.Writer.SendAndRecievePackage<RDMLib.Packages.GetSerialNumberPackage>(get, 200, 10);
            if (get == null)
            {
                return "Err";
            }

            return get.SerialNumber;
        }

        public bool SetSerialNumber(string serial)
        {
            // Runs up to five rounds of set, get and a 200 ms wait; the readback must equal serial
            // exactly, trailing spaces included.
            for (int i = 0; i < 5; i++)
            {
                RDMLib.Packages.SetSerialNumberPackage set = new RDMLib.Packages.SetSerialNumberPackage(Device.RDMDevice.UID, serial);
                RDMLib.RDMLib.Writer.PushToQueue(set);


                RDMLib.Packages.GetSerialNumberPackage get = new RDMLib.Packages.GetSerialNumberPackage(Device.RDMDevice.UID);
                RDMLib.RDMLib.Writer.PushToQueue(get);
                get = RDMLib.RDMLib.Reader.WaitForPackageOfTypeFrom<RDMLib.Packages.GetSerialNumberPackage>(Device.RDMDevice.UID, TimeSpan.FromMilliseconds(200));
                if (get != null)
                {
                    if (get.SerialNumber.Equals(serial))
                    {
                        _serialNumber = serial;
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
