/*
 * Exposes the USB controller state and the discovered-device count for a status display. USBStatus
 * and ConnectionColor hold no state and read RDMLib.IsControllerOpen on each get, so the
 * port-change handler only has to raise notifications for them. The device count is pushed in by
 * the device list's DiscoveredItem event.
 */
using MahApps.Metro.IconPacks;
using RDMLib;
using System.Windows.Media;

namespace L_3_Configuration_Tool.ViewModels
{
    internal class ConnectionStatusViewModel : BaseViewModel
    {
        public PackIconModernKind USBStatus
        {
            get
            {
                if (!RDMLib.RDMLib.IsControllerOpen)
                {
                    return PackIconModernKind.Usb;
                }
                else return PackIconModernKind.UsbSelected;
            }
        }

        public Brush ConnectionColor
        {
            get
            {
                if (!RDMLib.RDMLib.IsControllerOpen)
                {
                    return Brushes.Red;
                }
                else return Brushes.Green;
            }
        }

        /// <summary>
        /// Set only through the discovery event, which also raises the notification; a direct
        /// assignment would not update bindings.
        /// </summary>
        public int DiscoveredDevices { get; set; }

        public ConnectionStatusViewModel()
        {
            App.devList.DiscoveredItem += Devices_DiscoveredItem;
            RDMLib.RDMLib.USBPortChanged += RDMLib_USBPortChanged;
        }

        private void RDMLib_USBPortChanged()
        {
                NotifyPropertyChanged(nameof(USBStatus));
                NotifyPropertyChanged(nameof(ConnectionColor));
        }

        private void Devices_DiscoveredItem(int count)
        {
            DiscoveredDevices = count;

            NotifyPropertyChanged(nameof(DiscoveredDevices));
        }
    }
}
