/*
 * Reads and writes a fixture's quick color bytes and keeps a saved copy beside the live values.
 * The saved copy is filled from the first successful read, or replaced by
 * SetAndUpdateQuickColorValues; SetQuickColor only sends.
 */
using RDMLib.Packages.Get;
using RDMLib.Packages.Set;
using EvdeDor.Models.Interfaces;
using System;
using System.Collections.Generic;

namespace EvdeDor.Models.Groups
{
    class QuickColor
    {
        IQuickColor dev;

        List<byte> savedQuickColorValues;

        /// <summary>
        /// Read from the fixture on first access. While it stays null, every get reads again.
        /// </summary>
        public List<byte> SavedQuickColorValues
        {
            get
            {
                if (savedQuickColorValues == null) GetQuickColor();
                return savedQuickColorValues;
            }
            private set { savedQuickColorValues = value; }
        }


        public QuickColor(IQuickColor dev)
        {
            this.dev = dev;
        }

        public List<byte> GetQuickColor()
        {
            GetQuickColorPackage package = new GetQuickColorPackage(dev.Device.RDMDevice.UID);
            RDMLib.RDMLib.Writer.PushToQueue(package);
            // One request and a single wait of 200 ms; with no reply the method returns null and
            // leaves the saved copy alone.
            GetQuickColorPackage response = RDMLib.RDMLib.Reader.WaitForPackageOfTypeFrom<GetQuickColorPackage>(dev.Device.RDMDevice.UID, TimeSpan.FromMilliseconds(200));
            if (response == null)
            {
                return null;
            }

            // Saved quick color after reading
            if (savedQuickColorValues == null)
            {
                SavedQuickColorValues = new List<byte>(response.Values);
            }

            // The reply's own list is returned, unlike the saved copy, which is a new list.
            return response.Values;

        }

        public void SetQuickColor(List<byte> values)
        {
            SetQuickColorPackage package = new SetQuickColorPackage(dev.Device.RDMDevice.UID, values);
            RDMLib.RDMLib.Writer.PushToQueue(package);
        }

        public void SetAndUpdateQuickColorValues(List<byte> values)
        {
            SetQuickColorPackage package = new SetQuickColorPackage(dev.Device.RDMDevice.UID, values);
            RDMLib.RDMLib.Writer.PushToQueue(package);
            // Copied, so later changes to the caller's list do not alter the saved values.
            SavedQuickColorValues = new List<byte>(values);
        }
    }
}
