/*
 * Pushes quick-color (intensity and colour temperature) values to the selected L_3_TW devices, and
 * maps between a CTC byte and the colour picker's RGB colour in both directions. Slider and picker
 * changes end in UpdateQuickColorFromCTC, which builds a byte list per device and sends it through
 * IQuickColor.SetQuickColor, at most once every 50 ms. The Save, Revert and Disable paths build
 * the same kind of list but end it with different fixed trailing byte pairs. The selection-changed
 * handler either defers to the base class or turns quick color off on TW devices that are not
 * selected.
 */
using L_3_Configuration_Tool.Commands;
using EvdeDor.Models;
using EvdeDor.Models.Groups;
using EvdeDor.Models.Interfaces;
using EvdeDor.Models.Products;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace L_3_Configuration_Tool.ViewModels.Quick_Color
{
    class QuickColorTWViewModel : QuickColorBaseViewModel
    {
        private byte _intensity;
        private byte _colorCTC;
        /// <summary>
        /// Shared send throttle for UpdateQuickColorFromCTC and UpdateQuickColor; because it starts
        /// at construction time, a send within 50 ms of creating the view model is skipped.
        /// </summary>
        private DateTime lastSend = DateTime.Now;
        /// <summary>
        /// Cached result of the Visibility getter, returned unchanged while there is no selection;
        /// it starts as Hidden until a selection exists.
        /// </summary>
        private Visibility _visibility = Visibility.Hidden;
        public QuickColorTWViewModel() : base()
        {
        }

        protected override void App_SelectedObjectsUpdated()
        {
            if (App.QuickColorTabSelected)
            {
                // A mixed selection that holds any non-TW device takes the else branch. A null
                // selection takes the base path, because DisableQuickColorForUnselectedDevices
                // would return at once for null.
                if (App.SelectedDevices == null || App.SelectedDevices.All(d => d is L_3_TW))
                {
                    base.App_SelectedObjectsUpdated();
                }
                else
                {
                    DisableQuickColorForUnselectedDevices();
                }
            }
            // Raised even when the tab is not selected, so the panel shows or hides for every
            // selection change.
            NotifyPropertyChanged("Visibility");
        }

        ~QuickColorTWViewModel()
        {
            App.SelectedObjectsUpdated -= App_SelectedObjectsUpdated;
        }

        public byte Intensity
        {
            get { return _intensity; }
            set
            {
                _intensity = value;

                // The setter stores the value whether or not quick color is enabled, but only
                // sends it to the devices when it is.
                if (QuickColorEnabled)
                {
                    UpdateQuickColorFromCTC();
                }

                NotifyPropertyChanged("Intensity");
            }
        }
        public byte ColorCTC
        {
            get { return _colorCTC; }
            set
            {

                _colorCTC = value;

                // The picker follows the new CTC before the send, so the preview matches what the
                // devices receive.
                SetColorPickerFromCTC(value);

                UpdateQuickColorFromCTC();

                NotifyPropertyChanged("ColorCTC");
            }
        }

        public override ICommand SaveQuickColor
        {
            get
            {
                // A new command is built on each get, and it can run whenever any selection
                // exists, even one with no TW device.
                return new RelayCommand(new Action<object>((obj) =>
                {
                    foreach (Device d in App.SelectedDevices.Where(d => d is L_3_TW).ToList())
                    {
                        if ((d as IQuickColor).QuickColorSupportedColors != 0)
                        {
                            List<byte> values = new List<byte>();
                            // Only indices 0 and 1 add a value, so a device reporting 2 colours
                            // gets [Intensity, ColorCTC, 0x00, 0x01], one reporting 1 gets
                            // [Intensity, 0x00, 0x01], and counts above 2 add nothing more.
                            for (int i = 0; i < (d as IQuickColor).QuickColorSupportedColors; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        values.Add(Intensity);
                                        break;
                                    case 1:
                                        values.Add(ColorCTC);
                                        break;
                                }
                            }
                            values.Add(0x00);
                            values.Add(0x01);
                            (d as IQuickColor).SetAndUpdateQuickColorValues(values);
                        }
                    }
                }), (param) => { return App.SelectedDevices != null; });
            }
        }


        public override ICommand RevertQuickColor
        {
            get
            {
                return new RelayCommand(new Action<object>((obj) =>
                {
                    if (App.SelectedDevices == null)
                    {
                        return;
                    }
                    else if (App.SelectedDevices.Where(d => d is L_3_TW).ToList().Count == 1)
                    {
                        LoadQuickColors();
                        UpdateQuickColorFromCTC();
                    }
                    else
                    {
                        foreach (Device d in App.SelectedDevices.Where(d => d is L_3_TW).ToList())
                        {
                            // A fixture with no saved values is left as it is.
                            if ((d as IQuickColor).SavedQuickColorValues == null)
                                continue;
                            int count = (d as IQuickColor).SavedQuickColorValues.Count;
                            // Drops the last two saved bytes and appends 0x00, 0x03, so saved
                            // [120, 80, 0x00, 0x01] is sent as [120, 80, 0x00, 0x03]. This assumes
                            // the saved list holds at least two bytes.
                            List<byte> values = (d as IQuickColor).SavedQuickColorValues.Take(count - 2).ToList();
                            values.Add(0x00);
                            values.Add(0x03);
                            (d as IQuickColor).SetQuickColor(values);
                        }
                    }
                }), (param) => { return App.SelectedDevices != null; });
            }
        }

        public override void DisableQuickColor()
        {
            // Walks every known TW device in App.devList, not just the selected ones. Each gets
            // one zero per supported colour, so a 2-colour device receives [0, 0, 0x01, 0x02].
            foreach (Device d in App.devList.Where(d => d is L_3_TW).ToList())
            {
                if ((d as IQuickColor).QuickColorSupportedColors != 0)
                {
                    List<byte> values = new List<byte>();
                    for (int i = 0; i < (d as IQuickColor).QuickColorSupportedColors; i++)
                    {
                        values.Add(0x00);
                    }
                    values.Add(0x01);
                    values.Add(0x02);
                    (d as IQuickColor).SetQuickColor(values);
                }
            }
        }

        protected override void DisableQuickColorForUnselectedDevices()
        {
            if (App.SelectedDevices == null)
            {
                return;
            }

            // Same byte list as DisableQuickColor, but only for TW devices outside the current
            // selection.
            foreach (Device d in App.devList.Where(d => d is L_3_TW && !App.SelectedDevices.Contains(d)))
            {
                if ((d as IQuickColor).QuickColorSupportedColors != 0)
                {
                    List<byte> values = new List<byte>();
                    for (int i = 0; i < (d as IQuickColor).QuickColorSupportedColors; i++)
                    {
                        values.Add(0x00);
                    }
                    values.Add(0x01);
                    values.Add(0x02);
                    (d as IQuickColor).SetQuickColor(values);
                }
            }
        }

        protected override void LoadQuickColors()
        {
            if (App.SelectedDevices == null)
            {
                return;
            }
            else if (App.SelectedDevices.Where(d => d is L_3_TW).ToList().Count == 1)
            {
                // Assigning through the properties, not the fields, means each value also moves
                // the picker and may trigger a send, subject to the enabled check and the 50 ms
                // throttle.
                List<byte> values = (App.SelectedDevices.Where(d => d is L_3_TW).ToList().First() as IQuickColor).SavedQuickColorValues;

                if (values == null)
                {
                    return;
                }

                for (int i = 0; i < values.Count; i++)
                {
                    switch (i)
                    {
                        case 0:
                            Intensity = values[i];
                            break;
                        case 1:
                            ColorCTC = values[i];
                            break;
                    }
                }
            }
            // Runs even when the selection does not hold exactly one TW device, so the picker is
            // redrawn from whatever CTC is already held.
            SetColorPickerFromCTC(ColorCTC);

            NotifyPropertyChanged("Intensity");
            NotifyPropertyChanged("ColorCTC");
        }

        private void UpdateQuickColorFromCTC()
        {
            if (App.SelectedDevices == null || !QuickColorEnabled)
            {
                return;
            }

            // lastSend moves only when a send happens, so changes arriving within 50 ms of the
            // last send are dropped, not queued. The property notifications below still fire
            // either way.
            if ((DateTime.Now - lastSend).TotalMilliseconds > 50)
            {
                foreach (Device d in App.SelectedDevices.Where(d => d is L_3_TW).ToList())
                {
                    if ((d as IQuickColor).QuickColorSupportedColors != 0)
                    {
                        List<byte> values = new List<byte>();
                        // Same index rule as SaveQuickColor, with 0x00, 0x03 appended instead of
                        // 0x00, 0x01.
                        for (int i = 0; i < (d as IQuickColor).QuickColorSupportedColors; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    values.Add(Intensity);
                                    break;
                                case 1:
                                    values.Add(ColorCTC);
                                    break;
                            }
                        }
                        values.Add(0x00);
                        values.Add(0x03);
                        (d as IQuickColor).SetQuickColor(values);
                    }
                }

                lastSend = DateTime.Now;
            }
            NotifyPropertyChanged("Intensity");
            NotifyPropertyChanged("ColorCTC");
        }

        protected override void UpdateQuickColor()
        {
            // Returns before any work when no TW device is selected, since the CTC lookup and the
            // send both need one.
            if (App.SelectedDevices == null || !QuickColorEnabled || App.SelectedDevices.Where(d => d is L_3_TW).ToList().Count == 0)
            {
                return;
            }

            if ((DateTime.Now - lastSend).TotalMilliseconds > 50)
            {
                // Writes the field directly rather than ColorCTC, so the picker is not moved back
                // from the CTC while the user is dragging it.
                _colorCTC = GetColorCTCFromColorPicker(SelectedColor);
                UpdateQuickColorFromCTC();
                lastSend = DateTime.Now;
            }

            NotifyPropertyChanged("Intensity");
            NotifyPropertyChanged("ColorCTC");
        }

        private void SetColorPickerFromCTC(byte CTC)
        {
            ActivateColorPreview = false;
            // Red stays at 255, and green and blue come from quadratic fits of the CTC, truncated
            // by the byte cast. For example, CTC 0 gives green 169 and blue 87, and CTC 255 gives
            // green 208 and blue 163.
            SetColorPicker(255, (byte)(-0.00016337 * Math.Pow(CTC, 2) + 0.19635919 * CTC + 169.17620366), (byte)(-0.00022515 * Math.Pow(CTC, 2) + 0.35600623 * CTC + 87.03700086));
            // The flag is cleared only around the SetColorPicker call and is left true afterward,
            // whatever it was before.
            ActivateColorPreview = true;
        }

        private byte GetColorCTCFromColorPicker(Color color)
        {
            // Three green values map to the lower bound of a named CTC range, and four more map
            // through the inverse fit. For example, G 184 gives CTC 80. Any other green falls back
            // to the first TW device's saved CTC, or keeps the current CTC when it has none.
            switch (color.G)
            {
                case 169:
                    // The named ranges are read from the first selected device as ICTC, which is
                    // not filtered to L_3_TW here.
                    return (App.SelectedDevices.First() as ICTC).CTCFunctions.Find(c => c.Name.Equals("2700K")).Range.Item1;
                case 193:
                    return (App.SelectedDevices.First() as ICTC).CTCFunctions.Find(c => c.Name.Equals("3400K")).Range.Item1;
                case 209:
                    return (App.SelectedDevices.First() as ICTC).CTCFunctions.Find(c => c.Name.Equals("4000K")).Range.Item1;
                case 177:
                case 184:
                case 199:
                case 204:
                    // The byte cast truncates, so G 177 works out to about 40.5 and gives CTC 40.
                    return (byte)(0.04333379 * Math.Pow(color.G, 2) - 9.98115331 * color.G + 449.56490052);
                default:
                    var saved = (App.SelectedDevices.Where(d => d is L_3_TW).ToList().First() as IQuickColor).SavedQuickColorValues;
                    return saved?.Count > 1 ? saved[1] : _colorCTC;

            }
        }

        public Visibility Visibility
        {
            get
            {
                // With no selection the last computed value is returned. An empty selection passes
                // All and so becomes Visible.
                if (App.SelectedDevices == null)
                {
                    return _visibility;
                }
                if (App.SelectedDevices.All(d => d is L_3_TW))
                {
                    _visibility = Visibility.Visible;
                }
                else if (!App.SelectedDevices.All(d => d is L_3_TW))
                {
                    _visibility = Visibility.Collapsed;
                }
                return _visibility;
            }
        }
    }
}
