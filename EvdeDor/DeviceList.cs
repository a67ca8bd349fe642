/*
 * Holds the discovered fixtures as Device wrappers around RDMLib discovery results. Update runs
 * one discovery pass and, for each device found, drops any entry with the same UID and rebuilds
 * it. Each addition, removal or clear raises DeviceListUpdated, which the constructor wires to a
 * sort by DMX start address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvdeDor.Models;
using EvdeDor.Models.Products;
using RDMLib.Discovery;

namespace EvdeDor
{
    public class DeviceList : List<Device>
    {
        public bool IsScanning
        {
            get { return Discovery.IsDiscovering; }
        }

        public object Lock = new object();

        RDMLib.Discovery.Discovery _discovery = new RDMLib.Discovery.Discovery();

        public event Action DeviceListUpdated;
        public event Action<int> DiscoveredItem;

        public bool SetDefault = true;

        public DeviceList()
        {
            // Subscribed first, so the sort runs on every raise before later subscribers see the
            // list; devices without loaded info report address -1 and sort first.
            DeviceListUpdated += DeviceList_DeviceListUpdated;
        }

        void AddNewDev(Device newDev)
        {
            Add(newDev);
        }

        bool IsUpdating { get; set;}

        public void Update(bool Force = false)
        {
            // Clears before the IsUpdating check, so a forced call empties the list and raises
            // DeviceListUpdated even while a pass is running.
            if (Force)
            {
                Clear();
            }

            if (IsUpdating)
                return;

            IsUpdating = true;
            List<RDMLib.Models.Device> receivedDevices = new List<RDMLib.Models.Device>();
            _discovery.Discover(receivedDevices, Force);

            // Reports the count before replacement: with 3 listed and 2 received, one of them
            // already listed, it passes 5 although the list ends with at most 4.
            DiscoveredItem?.Invoke(Count + receivedDevices.Count);

            lock (Lock)
            {
                foreach (var dev in receivedDevices)
                {
                    // remove from list to udpate
                    if (this.Where(o => o.RDMDevice.UID == dev.UID).Count() != 0 ){
                        RemoveAll((o) => o.RDMDevice.UID == dev.UID);
                    }

                    AddNewProduct(dev);
                }
            }
            IsUpdating = false;
        }

        private void AddNewProduct(RDMLib.Models.Device dev)
        {

            try{
                // A null result or an exception adds nothing for this UID, and any old entry for
                // it has already been removed.
                var newDevice = Device.DeviceFromRDM(dev, SetDefault);
                
                if (newDevice != null)
                {
                    Add(newDevice);
                    
                    DeviceListUpdated?.Invoke();
                }
            }
            catch (Exception)
            {
                Console.WriteLine("Failed to fetch device info, not adding to list!");
            }
             
    }

    public void RemoveDevice (Device d, bool unmute = false)
    {
        base.Remove(d);
        if (unmute)
        {
            _discovery.UnmuteDevice(d.RDMDevice.UID);
        }
        DeviceListUpdated?.Invoke();
    }

    /// <summary>
    /// Hides rather than overrides, so a call through a List&lt;Device&gt; reference reaches the
    /// base method and raises no event.
    /// </summary>
    public new void Remove(Device d){
        RemoveDevice(d);
    }

    void DeviceList_DeviceListUpdated()
    {
        Sort((x, y) => x.DMXAddress.CompareTo(y.DMXAddress));
    }

    public new void Clear()
    {
        base.Clear();
        
        DeviceListUpdated?.Invoke();
    }

    public void ResetAllDevices()
    {
        RDMLib.Packages.SetResetDevice package = new RDMLib.Packages.SetResetDevice();
        RDMLib.RDMLib.Writer.PushToQueue(package);
        this.Clear();
    }
}
}
