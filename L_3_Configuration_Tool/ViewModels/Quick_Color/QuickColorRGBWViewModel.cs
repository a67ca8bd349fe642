using L_3_Configuration_Tool.Commands;
using EvdeDor.Models;
using EvdeDor.Models.Interfaces;
using EvdeDor.Models.Products;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace L_3_Configuration_Tool.ViewModels.Quick_Color
{
    class QuickColorRGBWViewModel : QuickColorBaseViewModel
    {
        /// <summary>
        /// Backing field for white led value of quickcolor
        /// </summary>
        private byte _colorWhite;
        /// <summary>
        /// Backing field for calibration mode value of quickcolor
        /// </summary>
        private int _currentCalibrationMode = 0;
        /// <summary>
        /// Backing field for visibility of the menu
        /// </summary>
        private Visibility _visibility;

        /// <summary>
        /// backing fields for quickcolor last send. Limits spamming device with quickcolor values.
        /// </summary>
        private DateTime lastSend = DateTime.Now;

        /// <summary>
        /// Backing field for Quickcolor mode list
        /// </summary>
        private ObservableCollection<string> _availableQuickColorModes = new ObservableCollection<string>() { "Raw", "Calibrated" };

        /// <summary>
        /// Constructor of the quickcolor tab for RGBW series devices.
        /// </summary>
        public QuickColorRGBWViewModel()
            : base()
        {         
        }
        /// <summary>
        /// Processes the selected object updated event from the app object.
        /// </summary>
        protected override void App_SelectedObjectsUpdated()
        {
            // Everything except the Visibility notification is skipped when the tab is not
            // selected.
            if (App.QuickColorTabSelected)
            {
                // A selection that holds any non-RGBW fixture skips the revert and the
                // notifications, and only darkens the RGBW fixtures outside the selection.
                if (App.SelectedDevices == null || App.SelectedDevices.All(d => d is L_3_RGBW))
                {
                    base.App_SelectedObjectsUpdated();
                    NotifyPropertyChanged("CurrentCalibrationMode");
                    NotifyPropertyChanged("QuickColorCalibrationEnabled");
                }
                else
                {
                    DisableQuickColorForUnselectedDevices();
                }
            }
            NotifyPropertyChanged("Visibility");
        }

        /// <summary>
        /// Destructor for fixture quick color object.
        /// </summary>
        ~QuickColorRGBWViewModel()
        {
            App.SelectedObjectsUpdated -= App_SelectedObjectsUpdated;
        }
        /// <summary>
        /// Red color value of the device
        /// </summary>
        public byte ColorRed
        {
            get
            {
                return ColorPickerRed;
            }
            set
            {
                ColorPickerRed = value;

                if (QuickColorEnabled)
                    UpdateQuickColor();
                NotifyPropertyChanged("ColorRed");
            }
        }
        /// <summary>
        /// Green color value of the device
        /// </summary>
        public byte ColorGreen
        {
            get
            {
                return ColorPickerGreen;
            }
            set
            {
                ColorPickerGreen = value;

                if (QuickColorEnabled)
                    UpdateQuickColor();
                NotifyPropertyChanged("ColorGreen");
            }
        }
        /// <summary>
        /// Blue color value of the device
        /// </summary>
        public byte ColorBlue
        {
            get
            {
                return ColorPickerBlue;
            }
            set
            {
                ColorPickerBlue = value;

                if (QuickColorEnabled)
                    UpdateQuickColor();
                NotifyPropertyChanged("ColorBlue");
            }
        }
        /// <summary>
        /// White color value of the device.
        /// </summary>
        public byte ColorWhite
        {
            get
            {
                return _colorWhite;
            }
            set
            {
                _colorWhite = value;

                if (QuickColorEnabled)
                    UpdateQuickColor();

                NotifyPropertyChanged("ColorWhite");
            }
        }
        /// <summary>
        /// Updates the quickcolor values on the device object that was manually set from the quickcolor menu.
        /// </summary>
        protected override void UpdateQuickColor()
        {
            // Returns early with no notifications when there is nothing selected, the page is
            // disabled or no RGBW fixture is selected.
            if (App.SelectedDevices == null || 
                !QuickColorEnabled ||
                App.SelectedDevices.Where(d => d is L_3_RGBW).ToList().Count == 0)
            {
                return;
            }

            //limit the rate of update on the device.
            if ((DateTime.Now - lastSend).TotalMilliseconds > 50)
            {
                foreach (var dev in App.SelectedDevices.Where(d => d is L_3_RGBW).ToList())
                {
                    // A fixture that reports zero supported colours gets nothing sent.
                    if ((dev as IQuickColor).QuickColorSupportedColors != 0)
                    {
                        var numColors = (dev as IQuickColor).QuickColorSupportedColors;
                        List<byte> quickColors = new List<byte>();
                        // Sends one byte per supported colour in R, G, B, W order. Values of 4 or
                        // more add only those four bytes, so a count of 3 sends R, G, B.
                        for (var i = 0; i < numColors; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    quickColors.Add(ColorRed);
                                    break;
                                case 1:
                                    quickColors.Add(ColorGreen);
                                    break;
                                case 2:
                                    quickColors.Add(ColorBlue);
                                    break;
                                case 3:
                                    quickColors.Add(ColorWhite);
                                    break;
                            }
                        }

                        // The frame is the colour bytes, then the calibration mode, then two
                        // trailing bytes: 0x00, 0x03 for a live preview, 0x00, 0x01 for a save,
                        // and 0x01, 0x02 for switching off.
                        quickColors.Add((byte)_currentCalibrationMode);

                        //add the mode. 
                        quickColors.Add(0x00);
                        quickColors.Add(0x03);
                        (dev as IQuickColor).SetQuickColor(quickColors);
                    }
                }
                // The timestamp is set only when a batch was actually sent.
                lastSend = DateTime.Now;
            }

            NotifyPropertyChanged("ColorRed");
            NotifyPropertyChanged("ColorGreen");
            NotifyPropertyChanged("ColorBlue");
            NotifyPropertyChanged("ColorWhite");
            NotifyPropertyChanged("CurrentCalibrationMode");
            NotifyPropertyChanged("QuickColorCalibrationEnabled");
        }
        /// <summary>
        /// Should the calibration mode be set
        /// </summary>
        public bool QuickColorCalibrationEnabled 
        {
            get
            {
                // Raw mode, index 0, enables the calibration controls. Mixed or unknown modes
                // return -1, which leaves them disabled.
                return (QuickColorEnabled && CurrentCalibrationMode == 0);
            }
        }
        /// <summary>
        /// Load quick color from device.
        /// </summary>
        protected override void LoadQuickColors()
        {
            if (App.SelectedDevices == null)
                return;

            byte r = 0, g = 0, b = 0;
            _colorWhite = 0;

            //need an active reading from device need a set to device capability for individual programming off device values
            if (App.SelectedDevices.Where(d => d is L_3_RGBW).ToList().Count == 1)
            {
                var quickColor = App.SelectedDevices.Where(d => d is L_3_RGBW).ToList().First() as IQuickColor;
                // With no saved values the method returns before SetColorPicker, so the channels
                // set earlier stay as they were and only white has been cleared.
                if (quickColor.SavedQuickColorValues == null)
                    return;
                var numColors = quickColor.SavedQuickColorValues.Count;

                //prevent dereferencing.
                var vals = quickColor.SavedQuickColorValues.Select(x=> x).ToList();
                for(var i = 0; i < numColors; i++)
                {
                    switch(i)
                    {
                        case 0:
                            r = vals[i];
                            break;
                        case 1:
                            g = vals[i];
                            break;
                        case 2:
                            b = vals[i];
                            break;
                        case 3:
                            _colorWhite = vals[i];
                            break;
                        // Index 4 of the saved values holds the calibration mode, placed after the
                        // four colour bytes.
                        case 4:
                            _currentCalibrationMode = vals[i];
                            break;
                    }
                }
            }
            SetColorPicker(r, g, b);
            NotifyPropertyChanged("ColorRed");
            NotifyPropertyChanged("ColorGreen");
            NotifyPropertyChanged("ColorBlue");
            NotifyPropertyChanged("ColorWhite");
            NotifyPropertyChanged("CurrentCalibrationMode");
        }
        /// <summary>
        /// disable the quickcolor for all devices
        /// </summary>
        public override void DisableQuickColor()
        {
            // Goes over every known RGBW device, selected or not, and sends zeros for all of its
            // colours.
            foreach (var dev in App.devList.Where(d => d is L_3_RGBW).ToList())
            {
                if ((dev as IQuickColor).QuickColorSupportedColors != 0)
                {
                    var numColors = (dev as IQuickColor).QuickColorSupportedColors;
                    List<byte> quickColors = new List<byte>();
                    for (var i = 0; i < numColors; i++)
                    {
                        quickColors.Add(0x00);
                    }

                    quickColors.Add((byte)_currentCalibrationMode);

                    //add the mode. 
                    quickColors.Add(0x01);
                    quickColors.Add(0x02);
                    (dev as IQuickColor).SetQuickColor(quickColors);
                }
            }
        }
        /// <summary>
        /// disable quickcolor for all unselected devices.
        /// </summary>
        protected override void DisableQuickColorForUnselectedDevices()
        {
            if (App.SelectedDevices == null)
                return;

            // Sends zero colour only to RGBW fixtures outside the selection, with the dialog's
            // calibration mode byte.
            foreach (var dev in App.devList.Where(d => d is L_3_RGBW && !App.SelectedDevices.Contains(d)).ToList())
            {
                if ((dev as IQuickColor).QuickColorSupportedColors != 0)
                {
                    var numColors = (dev as IQuickColor).QuickColorSupportedColors;
                    List<byte> quickColors = new List<byte>();
                    for (var i = 0; i < numColors; i++)
                    {
                        quickColors.Add(0x00);
                    }

                    quickColors.Add((byte)_currentCalibrationMode);

                    //add the mode. 
                    quickColors.Add(0x01);
                    quickColors.Add(0x02);

                    (dev as IQuickColor).SetQuickColor(quickColors);
                }
            }
        }

        /// <summary>
        /// Save the quick color to all selected devices and to the backup config files
        /// </summary>
        public override ICommand SaveQuickColor
        {
            get
            {
                return new RelayCommand(obj =>
                {
                    // Unlike preview, saving is not rate limited and calls
                    // SetAndUpdateQuickColorValues so the value is kept.
                    foreach (var dev in App.SelectedDevices.Where(d => d is L_3_RGBW).ToList())
                    {
                        if ((dev as IQuickColor).QuickColorSupportedColors != 0)
                        {
                            var numColors = (dev as IQuickColor).QuickColorSupportedColors;
                            List<byte> quickColors = new List<byte>();
                            for (var i = 0; i < numColors; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        quickColors.Add(ColorRed);
                                        break;
                                    case 1:
                                        quickColors.Add(ColorGreen);
                                        break;
                                    case 2:
                                        quickColors.Add(ColorBlue);
                                        break;
                                    case 3:
                                        quickColors.Add(ColorWhite);
                                        break;
                                }
                            }

                            quickColors.Add((byte)_currentCalibrationMode);

                            //add the mode. 
                            quickColors.Add(0x00);
                            quickColors.Add(0x01);
                            (dev as IQuickColor).SetAndUpdateQuickColorValues(quickColors);
                        }
                    }
                },
                param => (App.SelectedDevices != null));
            }
        }
        /// <summary>
        /// Revert quick colors back to the last saved value.
        /// </summary>
        public override ICommand RevertQuickColor
        {
            get
            {
                return new RelayCommand(obj =>
                {
                    if (App.SelectedDevices == null)
                        return;

                    // For a single fixture the value is loaded into the dialog and then previewed.
                    // For several fixtures, each one gets its own saved colour back instead.
                    if (App.SelectedDevices.Where(d => d is L_3_RGBW).ToList().Count == 1)
                    {
                        LoadQuickColors();
                        UpdateQuickColor();
                    }
                    else
                    {
                        foreach (var dev in App.SelectedDevices.Where(d => d is L_3_RGBW).ToList())
                        {
                            // A fixture with no saved values is left as it is. Saved values end in
                            // two mode bytes; only those two are dropped, so the calibration byte
                            // stays in place.
                            if ((dev as IQuickColor).SavedQuickColorValues == null)
                                continue;
                            var numColors = (dev as IQuickColor).SavedQuickColorValues.Count;
                            List<byte> quickColors = (dev as IQuickColor).SavedQuickColorValues.Take(numColors - 2).ToList();        //remove mode settings from list. Initiate a set mode request by inserting additional no/no with different mode.

                            //add the mode. 
                            quickColors.Add(0x00);
                            quickColors.Add(0x03);
                            (dev as IQuickColor).SetQuickColor(quickColors);
                        }
                    }
                },
                param => (App.SelectedDevices != null));
            }
        }

        /// <summary>
        /// Available calibration modes 
        /// </summary>
        public ObservableCollection<string> AvailableQuickColorModes
        {
            get
            {
                return _availableQuickColorModes;
            }
        }
        /// <summary>
        /// Current quick color calibration mode
        /// </summary>
        public int CurrentCalibrationMode
        {
            get
            {
                if (App.SelectedDevices == null)
                    return -1;

                // This checks the total count of selected devices, not only the RGBW ones; with no
                // RGBW fixture selected there is no saved mode to compare either.
                if (App.SelectedDevices.Count == 1 || !App.SelectedDevices.Any(d => d is L_3_RGBW))
                {
                    return _currentCalibrationMode;
                }
                else
                {
                    //Cross quick color mode.
                    var calibrationMode = (App.SelectedDevices.Where(d => d is L_3_RGBW).ToList().First() as IQuickColor).SavedQuickColorValues[4];
                    if (App.SelectedDevices.Where(d => d is L_3_RGBW).ToList().All(d => (d as IQuickColor).SavedQuickColorValues[4] == calibrationMode))
                    {
                        return calibrationMode;
                    }
                }
                return -1;
            }
            set
            {
                // Any value above 1 becomes Raw, 0. Negative values, such as -1 from a mixed
                // selection, are stored unchanged.
                _currentCalibrationMode = value > 1 ? 0 : value;
                UpdateQuickColor();
                NotifyPropertyChanged("CurrentCalibrationMode");
                NotifyPropertyChanged("QuickColorCalibrationEnabled");
            }
        }
        /// <summary>
        /// Is the menu visible?
        /// </summary>
        public Visibility Visibility
        {
            get
            {
                // With no selection the last computed visibility is kept, and the default value of
                // the field is Visible.
                if (App.SelectedDevices == null)
                    return _visibility;

                if (App.SelectedDevices.All(d => d is L_3_RGBW))
                {
                    _visibility = Visibility.Visible;
                }
                else if (!App.SelectedDevices.All(d => d is L_3_RGBW))
                {
                    _visibility = Visibility.Collapsed;
                }
                return _visibility;
            }
        }
    }
}
