using L_3_Configuration_Tool.Commands;
using EvdeDor.Models;
using EvdeDor.Models.Interfaces;
using EvdeDor.Models.Products;
using System;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;

namespace L_3_Configuration_Tool.ViewModels.Quick_Color
{
    /// <summary>
    /// Base view model for quickcolor devices
    /// </summary>
    abstract class QuickColorBaseViewModel : BaseViewModel
    {
        /// <summary>
        /// Updates the quick color value on the device
        /// </summary>
        protected abstract void UpdateQuickColor();
        /// <summary>
        /// Load quick color from device.
        /// </summary>
        protected abstract void LoadQuickColors();
        /// <summary>
        /// Disables the quick color
        /// </summary>
        public abstract void DisableQuickColor();
        /// <summary>
        /// Disables the quick color for all unselected devices
        /// </summary>
        protected abstract void DisableQuickColorForUnselectedDevices();

        /// <summary>
        /// Save the quick color to all selected devices and to the backup config files
        /// </summary>
        public abstract ICommand SaveQuickColor { get; }
        /// <summary>
        /// Revert quick colors back to the last saved value.
        /// </summary>
        public abstract ICommand RevertQuickColor { get; }
        /// <summary>
        /// Base constructor for quick color view models
        /// </summary>
        public QuickColorBaseViewModel()
        {
            // The handler is hooked before the first revert so selection changes during
            // construction are not missed.
            App.SelectedObjectsUpdated += App_SelectedObjectsUpdated;
            // This calls an abstract member from the base constructor, so the derived override
            // runs before the derived constructor body and field initialisers of derived classes
            // have already run.
            RevertQuickColor.Execute(this);
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~QuickColorBaseViewModel()
        {
            // The finalizer only runs once the object is unreachable, and the static event keeps
            // it reachable while subscribed, so this unhook does not end the subscription on its
            // own.
            App.SelectedObjectsUpdated -= App_SelectedObjectsUpdated;
        }
        /// <summary>
        /// Processes the selected object updated event from the app object.
        /// </summary>
        protected virtual void App_SelectedObjectsUpdated()
        {
            // Selection changes are ignored unless the quick colour tab is showing, so devices are
            // not previewed or switched off from other pages.
            if (App.QuickColorTabSelected)
            {
                NotifyPropertyChanged("EnableMenu");
                NotifyPropertyChanged("QuickColorEnabled");

                // Reloads the saved colour for the new selection before the other fixtures are
                // switched off.
                RevertQuickColor.Execute(this);
                // A null selection means nothing is selected, so quick colour is turned off on
                // every device rather than only on unselected ones.
                if (App.SelectedDevices == null)
                {
                    DisableQuickColor();
                }
                else
                {
                    DisableQuickColorForUnselectedDevices();
                }
            }
        }
        /// <summary>
        /// Is the quick color page enabled?
        /// </summary>
        public bool QuickColorEnabled
        {
            get
            {
                // The page is usable only with a selection and while the tab is showing, and both
                // conditions are read on every call.
                return (App.SelectedDevices != null && App.QuickColorTabSelected);
            }
        }

        /// <summary>
        /// Backing field for the red value of quick color
        /// </summary>
        protected internal byte _colorRed;
        /// <summary>
        /// Red color value
        /// </summary>
        protected internal byte ColorPickerRed
        {
            get { return _colorRed; }
            set
            {
                _colorRed = value;
                // The channel setters raise SelectedColor as well, because it is built from the
                // three channels.
                NotifyPropertyChanged("ColorPickerRed");
                NotifyPropertyChanged("SelectedColor");
            }
        }
        /// <summary>
        /// Backing field for green value of quick color
        /// </summary>
        protected internal byte _colorGreen;
        /// <summary>
        /// Green color value
        /// </summary>
        protected internal byte ColorPickerGreen
        {
            get { return _colorGreen; }
            set
            {
                _colorGreen = value;
                NotifyPropertyChanged("ColorPickerGreen");
                NotifyPropertyChanged("SelectedColor");
            }
        }
        /// <summary>
        /// Backing field for blue value of quick color
        /// </summary>
        protected internal byte _colorBlue;
        /// <summary>
        /// Blue color value
        /// </summary>
        protected internal byte ColorPickerBlue
        {
            get { return _colorBlue; }
            set
            {
                _colorBlue = value;
                NotifyPropertyChanged("ColorPickerBlue");
                NotifyPropertyChanged("SelectedColor");
            }
        }

        /// <summary>
        /// Used for custom color selection.
        /// </summary>
        public Color SelectedColor
        {
            get
            {
                // Colour is always opaque, with alpha fixed at 255.
                return Color.FromRgb(ColorPickerRed, ColorPickerGreen, ColorPickerBlue);
            }
            set
            {
                // This writes the backing fields directly, so the per-channel notifications do not
                // fire and only SelectedColor is raised before the device is updated.
                _colorRed = value.R;
                _colorGreen = value.G;
                _colorBlue = value.B;
                NotifyPropertyChanged("SelectedColor");
                UpdateQuickColor();
            }
        }
        /// <summary>
        /// backing field for selected color preview
        /// </summary>
        private Color _selectedColorPreview = Colors.Black;
        /// <summary>
        /// Changes the color used for quick color parameters, but does not update the quickcolor dialog.
        /// This allows for a preview of quickcolor while not cluttering the dialog with notifications.
        /// </summary>
        public Color SelectedColorPreview
        {
            get { return _selectedColorPreview; }
            set
            {
                // Preview values that arrive while the page is disabled or the preview is switched
                // off are dropped entirely, including the stored preview colour.
                if (QuickColorEnabled && ActivateColorPreview)
                {
                    _selectedColorPreview = value;
                    // The channels change without notifications, so the dialog is not flooded
                    // while a picker is being dragged.
                    _colorRed = value.R;
                    _colorGreen = value.G;
                    _colorBlue = value.B;

                    UpdateQuickColor();
                }
            }
        }

        /// <summary>
        /// Should the color preview property activate quickcolor for the device?
        /// </summary>
        protected bool ActivateColorPreview { get; set; } = true;
        /// <summary>
        /// set the color picker independent of the control update.  
        /// This is used when prereading the current quickcolor value to parse what is stored on the device.
        /// </summary>
        /// <param name="Red"></param>
        /// <param name="Green"></param>
        /// <param name="Blue"></param>
        protected internal void SetColorPicker(byte Red, byte Green, byte Blue)
        {
            // Device values are loaded without calling UpdateQuickColor, so reading them never
            // sends a colour back.
            _colorRed = Red;
            _colorGreen = Green;
            _colorBlue = Blue;
            NotifyPropertyChanged("SelectedColor");
        }
        /// <summary>
        /// Quickcolor menu is enabled for use.
        /// </summary>
        public bool EnableMenu
        {
            get
            {
                if(App.SelectedDevices != null)
                {
                    return true;
                }
                return false;
            }
        }
    }
}
