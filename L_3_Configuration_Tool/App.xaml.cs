using EvdeDor.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

namespace L_3_Configuration_Tool
{
    /// <summary>
    /// The program's start and the state its view models share: the fixture list, the selection,
    /// the overlay and the loading events.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Created with the App type, before any view model reads it.
        /// </summary>
        public static DeviceLoadingList devList = new DeviceLoadingList();

        public static event Action SelectedObjectsUpdated;
        public static event Action OverlayOpacityChanged;
        public static event Action<bool> ActivateFakeLoadingScreen;
        public static event Action<bool> ActivateDeviceLoadingScreen;
        public static event Action DeviceLoadingFinished;

        public static bool QuickColorTabSelected { get; set; }

        static List<Device> _selectedDevices;

        /// <summary>
        /// Null means nothing is selected, so an empty selection is stored as null.
        /// </summary>
        public static List<Device> SelectedDevices
        {
            get { return _selectedDevices; }
            set
            {
                _selectedDevices = value == null || value.Count == 0 ? null : value;
                OnUi(() => SelectedObjectsUpdated?.Invoke());
            }
        }

        static double _overlayOpacity = 1;

        public static double OverlayOpacity
        {
            get { return _overlayOpacity; }
            set
            {
                _overlayOpacity = value;
                OnUi(() => OverlayOpacityChanged?.Invoke());
            }
        }

        /// <summary>
        /// Shows the busy overlay for ms milliseconds without blocking the caller.
        /// </summary>
        public static void ActivateFakeProgressBar(int ms)
        {
            OnUi(() => ActivateFakeLoadingScreen?.Invoke(true));
            Task.Delay(ms).ContinueWith(t => OnUi(() => ActivateFakeLoadingScreen?.Invoke(false)));
        }

        /// <summary>
        /// Events raised off the UI thread reach the views through the dispatcher.
        /// </summary>
        static void OnUi(Action raise)
        {
            var dispatcher = Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                raise();
            }
            else
            {
                dispatcher.Invoke(raise);
            }
        }

        void App_Startup(object sender, StartupEventArgs e)
        {
            EvdeDor.EvdeDor.Start();
            new MainWindow().Show();
        }

        void App_Exit(object sender, ExitEventArgs e)
        {
            EvdeDor.EvdeDor.Stop();
        }

        /// <summary>
        /// The program's fixture list: each update, the discovery and the building of the models,
        /// runs between the device loading events.
        /// </summary>
        public class DeviceLoadingList : EvdeDor.DeviceList
        {
            public new void Update(bool Force = false)
            {
                OnUi(() => ActivateDeviceLoadingScreen?.Invoke(true));
                try
                {
                    base.Update(Force);
                }
                finally
                {
                    OnUi(() => DeviceLoadingFinished?.Invoke());
                }
            }
        }
    }
}
