/*
 * Connects the application-wide device list and loading events to the device list view. Devices
 * wraps every L_3_Base device in a fresh DeviceItemViewModel on each read. SelectedDevices maps
 * between those wrappers and App.SelectedDevices by their underlying device. Loading events switch
 * the busy overlay between a gears animation and a progress ring, and overlay opacity is stored on
 * App.
 */
using EvdeDor.Models;
using EvdeDor.Models.Interfaces;
using EvdeDor.Models.Products;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace L_3_Configuration_Tool.ViewModels
{
    internal class DeviceListViewModel : BaseViewModel
    {
        /// <summary>
        /// Initial animation name, matching the one the simulated loading screen uses.
        /// </summary>
        string _animationType = "Gears";

        /// <summary>
        /// The handlers registered here are how this view model learns of list, selection, loading
        /// and opacity changes.
        /// </summary>
        internal DeviceListViewModel()
        {
            App.devList.DeviceListUpdated += Devices_DeviceListUpdated;
           
            App.ActivateFakeLoadingScreen += FakeLoading_activated;
            App.ActivateDeviceLoadingScreen += DeviceLoading_activated;
            App.DeviceLoadingFinished += App_DeviceLoadingFinished;
            App.SelectedObjectsUpdated += App_SelectedObjectsUpdated;
            App.OverlayOpacityChanged += App_OverlayOpacityChanged;
        }

        public ObservableCollection<DeviceItemViewModel> Devices
        {
            get
            {
                // Builds new wrappers each time the property is read, so row objects are not
                // reused between refreshes; devices that are not L_3_Base are left out.
                var items = new ObservableCollection<DeviceItemViewModel>();

                foreach (var device in App.devList.Where(d => d is L_3_Base))
                {
                    items.Add(new DeviceItemViewModel(device));
                }
               
                return items;
            }
        }       

        public object[] SelectedDevices
        {
            get
            {
                if (App.SelectedDevices == null)
                {
                    return null;
                }

                // Matches by the wrapped device, which is why fresh wrappers from Devices can
                // still be reported as selected.
                return Devices.Where(o => App.SelectedDevices.Contains(o.dev)).ToList().ToArray();
            }
            set
            {
                // A null selection is ignored and keeps the previous App.SelectedDevices.
                if (value == null)
                {
                    return;
                }

                List<Device> selected = new List<Device>();
                foreach (var o in value)
                {
                    // Items of any other type are skipped, so only wrapped devices reach the
                    // application selection.
                    if (o is DeviceItemViewModel)
                    {
                        selected.Add((o as DeviceItemViewModel).dev);
                    }
                }
                App.SelectedDevices = new List<Device>(selected);

                NotifyPropertyChanged(nameof(SelectedDevices));
            }
        }

        private void Devices_DeviceListUpdated()
        {
            NotifyPropertyChanged(nameof(SelectedDevices));

            // The row list is rebuilt here only when it has become empty; otherwise it is rebuilt
            // when device loading finishes.
            if(App.devList.Count == 0)
            {
                NotifyPropertyChanged(nameof(Devices));
            }
        }

        private void App_SelectedObjectsUpdated()
        {
            NotifyPropertyChanged(nameof(SelectedDevices));
        }

        /// <summary>
        /// IsBusy and IsIndeterminate raise no notification themselves; the loading handlers notify
        /// after setting them.
        /// </summary>
        public bool IsBusy { get; set; }

        public bool IsIndeterminate { get; set; }

        public string AnimationType
        {
            get
            {
                return _animationType;
            }
            set
            {
                _animationType = value;

                NotifyPropertyChanged(nameof(AnimationType));
            }
        }

        public float ProgressValue { get; set; }

        private void FakeLoading_activated(bool enabled)
        {
            IsIndeterminate = enabled;
            IsBusy = enabled;
            AnimationType = "Gears";

            NotifyPropertyChanged(nameof(IsBusy));
            NotifyPropertyChanged(nameof(IsIndeterminate));
        }

        private void DeviceLoading_activated(bool enabled)
        {
            // Forces a fully opaque overlay before the progress ring is shown.
            App.OverlayOpacity = 1;

            IsIndeterminate = enabled;
            IsBusy = enabled;
            AnimationType = "ProgressRing";

            
            NotifyPropertyChanged(nameof(IsIndeterminate));
            NotifyPropertyChanged(nameof(IsBusy));
        }

        private void App_DeviceLoadingFinished()
        {
            // Only IsBusy is cleared; IsIndeterminate keeps its last value until the next loading
            // event.
            IsBusy = false;

            NotifyPropertyChanged(nameof(IsBusy));
            NotifyPropertyChanged(nameof(Devices));
        }

        private void App_OverlayOpacityChanged()
        {
            NotifyPropertyChanged(nameof(OverlayOpacity));
        }

        public double OverlayOpacity
        {
            get
            {
                return App.OverlayOpacity;
            }
            set
            {
                App.OverlayOpacity = value;

                NotifyPropertyChanged(nameof(OverlayOpacity));
            }
        }
    }
}
