/*
 * Keeps the top menu's bindable state in step with the device selection held in the static App
 * members. When App raises SelectedObjectsUpdated, the option lists are rebuilt and change
 * notifications are raised so bindings re-read every value. Each Current… getter returns a value
 * only when all selected devices agree, and otherwise null or -1. Setters and commands write only
 * to devices whose value differs. They then call ReloadDevices, which dims the overlay, starts a
 * timed progress bar and pokes each changed device in turn.
 */
using L_3_Configuration_Tool.Commands;
using L_3_Configuration_Tool.ViewModels.Quick_Color;
using EvdeDor.Models;
using EvdeDor.Models.Groups;
using EvdeDor.Models.Interfaces;
using EvdeDor.Models.Products;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace L_3_Configuration_Tool.ViewModels
{
    class TopMenuViewModel : BaseViewModel
    {
        /// <summary>
        /// Subscribing to App's static event is what drives every refresh. The handler is
        /// App_SelectedObjectsUpdated, which runs on whichever thread raises the event.
        /// </summary>
        public TopMenuViewModel() {
            App.SelectedObjectsUpdated += App_SelectedObjectsUpdated;
        }

        /// <summary>
        /// The Update… calls run first because they replace the option lists, and the Current…
        /// getters read those lists. Raising change notifications for command properties such as
        /// ResetSelectedDevices makes bindings fetch a fresh RelayCommand, so the null-selection
        /// check in its CanExecute is evaluated again for the new selection.
        /// </summary>
        private void App_SelectedObjectsUpdated() {
            UpdateDMXMode();
            UpdateDMXLossMode();
            UpdateDMXStartUpMode();
            UpdateFrequencyMode();
            UpdateBaseWhiteMode();
            UpdatePowerLimitMode();
            NotifyPropertyChanged("FactoryDefault");
            NotifyPropertyChanged("ResetSelectedDevices");
            NotifyPropertyChanged("DMXAddress");
            NotifyPropertyChanged("EnableMenu");
            NotifyPropertyChanged("Frequency");
            NotifyPropertyChanged("BlackoutBootloader");
            NotifyPropertyChanged("FrequencyMask");
            // While Identify is on, it follows the selection. Devices in the new selection get
            // Identify set to true, and every other device in devList gets false. A null selection
            // therefore turns Identify off on all devices.
            if (Identify) {
                foreach (Device d in App.devList) {
                    if (App.SelectedDevices != null && App.SelectedDevices.Contains(d)) {
                        d.Identify = true;
                    } else {
                        d.Identify = false;
                    }
                }
            }
        }

        /// <summary>
        /// A new command is built on each read. Discovery runs on the thread pool so the caller is
        /// not held while devList.Update(true) works, and CanExecute always returns true.
        /// </summary>
        public ICommand Discover {
            get {
                return new RelayCommand(obj => {
                    Task.Run(() => {
                        App.devList.Update(true);
                    });
                }, param => true);
            }
        }
        /// <summary>
        /// After the reset, devList.Update(false) runs on the thread pool so the reset devices can
        /// be found again without blocking the caller.
        /// </summary>
        public ICommand ResetSelectedDevices {
            get {
                return new RelayCommand(obj => {
                    App.OverlayOpacity = 1;
                    // A partial selection resets and removes each device one at a time, while a
                    // selection covering the whole list uses one ResetAllDevices call. For
                    // example, 3 of 10 devices selected gives 3 individual resets, and 10 of 10
                    // gives a single bulk reset.
                    if (App.SelectedDevices.Count < App.devList.Count) {
                        foreach (Device d in App.SelectedDevices) {
                            d.ResetDevice();
                            App.devList.Remove(d);
                        }
                    } else {
                        App.devList.ResetAllDevices();
                    }
                    Task.Run(() => {
                        App.devList.Update(false);
                    });
                }, param => App.SelectedDevices != null);
            }
        }
        /// <summary>
        /// Unlike ResetSelectedDevices, no rediscovery follows. Each device is restored to its
        /// defaults and then removed from devList with RemoveDevice(d, true).
        /// </summary>
        public ICommand SetFactoryDefault {
            get {
                return new RelayCommand(obj => {
                    App.OverlayOpacity = 1;
                    foreach (Device d in App.SelectedDevices) {
                        d.SetFactoryDefault();
                        App.devList.RemoveDevice(d, true);
                    }
                }, param => App.SelectedDevices != null);
            }
        }

        /// <summary>
        /// Backing value for Identify. It is kept even when nothing is selected, so the selection
        /// handler can apply it once devices are chosen.
        /// </summary>
        private bool _identify;
        public bool Identify {
            get {
                return _identify;
            }
            // The value is always stored, but it is pushed to devices and notified only when a
            // selection exists.
            set {
                _identify = value;
                if (App.SelectedDevices != null) {
                    foreach (Device d in App.SelectedDevices)
                        d.Identify = _identify;
                    NotifyPropertyChanged("Identify");
                }
            }
        }

        /// <summary>
        /// Each option list is replaced rather than cleared and refilled. Because of that, every
        /// Update… method must raise a change notification for its Available… property, or bindings
        /// keep showing the old collection.
        /// </summary>
        private ObservableCollection<string> _availableDMXModes = new ObservableCollection<string>();
        public ObservableCollection<string> AvailableDMXModes { get { return _availableDMXModes; } }

        /// <summary>
        /// Returns null when nothing is selected or the mode list is empty, which happens when the
        /// selected devices differ in product. Otherwise it returns the shared personality. For
        /// example, two devices both on "A" give "A", while "A" and "B" give null, leaving the
        /// selector blank.
        /// </summary>
        public string CurrentDMXMode {
            get {
                if (App.SelectedDevices == null || AvailableDMXModes.Count() == 0)
                    return null;
                string CurrentDMXMode = (App.SelectedDevices.First() as IDMXPersonality).currentDMXPersonality;
                if (App.SelectedDevices.All(d => (d as IDMXPersonality).currentDMXPersonality.Equals(CurrentDMXMode)))
                    return (App.SelectedDevices.First() as IDMXPersonality).currentDMXPersonality;
                else
                    return null;
            }
            // Blank or null values are ignored, so a cleared selector changes no device.
            set {
                if (value == "" || value == null)
                    return;

                bool DevHasChanged = false;

                // Only devices whose current personality differs are changed. Each gets its first
                // personality whose Name contains the value, activated without verification. If no
                // device needed a change, no reload is done.
                foreach (Device d in App.SelectedDevices) {
                    if (!(d as IDMXPersonality).currentDMXPersonality.Equals(value)) {
                        (d as IDMXPersonality).DMXPersonalities
                            .Where(p => p.Name.Contains(value))
                            .First()
                            .ActivatePersonalityWithoutVerify();
                        DevHasChanged = true;
                    }
                }
                NotifyPropertyChanged("CurrentDMXMode");
                if (DevHasChanged)
                    ReloadDevices(App.SelectedDevices);
            }
        }

        /// <summary>
        /// Modes are listed only when every selected device has the same ProductName. The list is
        /// then built from the first device's personalities, with duplicates removed and each entry
        /// turned into text by ToString.
        /// </summary>
        private void UpdateDMXMode() {
            if (App.SelectedDevices == null) {
                _availableDMXModes = new ObservableCollection<string>();
            } else {
                string ProductName = App.SelectedDevices.First().ProductName;
                if (App.SelectedDevices.All(d => d.ProductName.Equals(ProductName))) {
                    ObservableCollection<string> modeNames = new ObservableCollection<string>();
                    foreach (var mode in (App.SelectedDevices.First() as IDMXPersonality).DMXPersonalities.Distinct()) {
                        modeNames.Add(mode.ToString());
                    }
                    _availableDMXModes = new ObservableCollection<string>(modeNames);
                } else {
                    _availableDMXModes = new ObservableCollection<string>();
                }
            }
            NotifyPropertyChanged("EnableMenu");
            NotifyPropertyChanged("AvailableDMXModes");
            NotifyPropertyChanged("CurrentDMXMode");
        }

        private ObservableCollection<string> _availableDMXLossModes = new ObservableCollection<string>();
        public ObservableCollection<string> AvailableDMXLossModes { get { return _availableDMXLossModes; } }

        /// <summary>
        /// Agreement is checked on the byte Value of each device's loss function, but the text
        /// returned is the first device's Name.
        /// </summary>
        public string CurrentDMXLossMode {
            get {
                if (App.SelectedDevices == null)
                    return null;
                byte CurrentDMXLossModeValue = (App.SelectedDevices.First() as IDmxLossFunction).DmxLossFunction.Value;
                if (App.SelectedDevices.All(d => (d as IDmxLossFunction).DmxLossFunction.Value.Equals(CurrentDMXLossModeValue)))
                    return (App.SelectedDevices.First() as IDmxLossFunction).DmxLossFunction.Name;
                else
                    return null;
            }
            // Each device whose loss-function Name differs is set to the first entry in its own
            // list whose Name contains the value.
            set {
                if (value == "" || value == null)
                    return;

                bool DevHasChanged = false;

                foreach (Device d in App.SelectedDevices) {
                    if (!(d as IDmxLossFunction).DmxLossFunction.Name.Equals(value)) {
                        (d as IDmxLossFunction).DmxLossFunction = (d as IDmxLossFunction)
                            .DmxLossFunctions.Find(f => f.Name.Contains(value));
                        DevHasChanged = true;
                    }
                }
                NotifyPropertyChanged("CurrentDMXLossMode");
                if (DevHasChanged)
                    ReloadDevices(App.SelectedDevices);
            }
        }
        /// <summary>
        /// Unlike the DMX mode list, this one is gated on the function lists themselves. Every
        /// selected device's list must be element-by-element equal to the first device's, in the
        /// same order, or the list is left empty.
        /// </summary>
        private void UpdateDMXLossMode() {
            if (App.SelectedDevices == null) {
                _availableDMXLossModes = new ObservableCollection<string>();
            } else {
                List<DmxLossFunction> DmxLossFunctions = (App.SelectedDevices.First() as IDmxLossFunction).DmxLossFunctions;
                if (App.SelectedDevices.All(d => (d as IDmxLossFunction).DmxLossFunctions.SequenceEqual(DmxLossFunctions))) {
                    ObservableCollection<string> modeNames = new ObservableCollection<string>();
                    foreach (var mode in (App.SelectedDevices.First() as IDmxLossFunction).DmxLossFunctions.Distinct()) {
                        modeNames.Add(mode.ToString());
                    }
                    _availableDMXLossModes = new ObservableCollection<string>(modeNames);
                } else {
                    _availableDMXLossModes = new ObservableCollection<string>();
                }
            }
            NotifyPropertyChanged("EnableMenu");
            NotifyPropertyChanged("AvailableDMXLossModes");
            NotifyPropertyChanged("CurrentDMXLossMode");
        }

        private ObservableCollection<string> _availableDMXStartUpModes = new ObservableCollection<string>();
        public ObservableCollection<string> AvailableDMXStartUpModes { get { return _availableDMXStartUpModes; } }

        /// <summary>
        /// Agreement is checked by Value, and the result is the first device's ToString(), the same
        /// text the option list is built from.
        /// </summary>
        public string CurrentDMXStartUpMode {
            get {
                if (App.SelectedDevices == null)
                    return null;
                byte CurrentDMXStartUpModeValue = (App.SelectedDevices.First() as IDmxStartupFunction).DmxStartupFunction.Value;
                if (App.SelectedDevices.All(d => (d as IDmxStartupFunction).DmxStartupFunction.Value.Equals(CurrentDMXStartUpModeValue)))
                    return (App.SelectedDevices.First() as IDmxStartupFunction).DmxStartupFunction.ToString();
                else
                    return null;
            }
            // Matching works by Name. A device whose Name already equals the value is skipped, and
            // the others get the first start-up function whose Name contains it.
            set {
                if (value == "" || value == null)
                    return;

                bool DevHasChanged = false;

                foreach (Device d in App.SelectedDevices) {
                    if (!(d as IDmxStartupFunction).DmxStartupFunction.Name.Equals(value)) {
                        (d as IDmxStartupFunction).DmxStartupFunction = (d as IDmxStartupFunction)
                            .DmxStartupFunctions.Find(f => f.Name.Contains(value));
                        DevHasChanged = true;
                    }
                }
                NotifyPropertyChanged("CurrentDMXStartUpMode");
                if (DevHasChanged)
                    ReloadDevices(App.SelectedDevices);
            }
        }
        /// <summary>
        /// Uses the same rule as the loss-mode list: the options appear only when all selected
        /// devices carry an identical sequence of start-up functions.
        /// </summary>
        private void UpdateDMXStartUpMode() {
            if (App.SelectedDevices == null) {
                _availableDMXStartUpModes = new ObservableCollection<string>();
            } else {
                List<DmxStartupFunction> DmxStartUpFunctions = (App.SelectedDevices.First() as IDmxStartupFunction).DmxStartupFunctions;
                if (App.SelectedDevices.All(d => (d as IDmxStartupFunction).DmxStartupFunctions.SequenceEqual(DmxStartUpFunctions))) {
                    ObservableCollection<string> modeNames = new ObservableCollection<string>();
                    foreach (var mode in (App.SelectedDevices.First() as IDmxStartupFunction).DmxStartupFunctions.Distinct()) {
                        modeNames.Add(mode.ToString());
                    }
                    _availableDMXStartUpModes = new ObservableCollection<string>(modeNames);
                } else {
                    _availableDMXStartUpModes = new ObservableCollection<string>();
                }
            }
            NotifyPropertyChanged("EnableMenu");
            NotifyPropertyChanged("AvailableDMXStartUpModes");
            NotifyPropertyChanged("CurrentDMXStartUpMode");
        }

        /// <summary>
        /// Returns -1 when nothing is selected or the addresses differ. The setter is empty, so a
        /// two-way binding writes nothing here, and address changes go only through
        /// ChangeDMXAddress.
        /// </summary>
        public int DMXAddress {
            get {
                if (App.SelectedDevices == null)
                    return -1;
                int DMXAddr = App.SelectedDevices.First().DMXAddress;
                if (App.SelectedDevices.All(d => d.DMXAddress == DMXAddr))
                    return DMXAddr;
                else
                    return -1;
            }
            set {
            }
        }
        public ICommand ChangeDMXAddress {
            get {
                return new RelayCommand(obj => {
                    // An empty string becomes 0. Other text is parsed as a short, so non-numeric
                    // input throws FormatException and values beyond the short range throw
                    // OverflowException. When the selection is mixed, DMXAddress is -1, so any
                    // typed address counts as a change and is written to all selected devices.
                    int address = (string)obj == "" ? 0 : short.Parse((string)obj);
                    if (address != DMXAddress) {
                        foreach (Device d in App.SelectedDevices)
                            d.SetDmxAddress(address);
                        NotifyPropertyChanged("DMXAddress");
                        ReloadDevices(App.SelectedDevices);
                    }
                }, param => App.SelectedDevices != null);
            }
        }

        private ObservableCollection<string> _availableBaseWhiteModes = new ObservableCollection<string>();
        public ObservableCollection<string> AvailableBaseWhiteModes { get { return _availableBaseWhiteModes; } }

        /// <summary>
        /// Returns null as soon as any selected device lacks IBaseWhite, so the value is shown only
        /// for selections made entirely of such devices, and then only when they share one mode
        /// Name.
        /// </summary>
        public string CurrentBaseWhiteMode {
            get {
                if (App.SelectedDevices == null || App.SelectedDevices.Any(d => !(d is IBaseWhite)))
                    return null;
                string CurrentBaseWhiteModeName = (App.SelectedDevices.Where(d => d is IBaseWhite).First() as IBaseWhite).CurrentBaseWhiteMode.Name;
                if (App.SelectedDevices.Where(d => d is IBaseWhite).All(d => (d as IBaseWhite).CurrentBaseWhiteMode.Name.Equals(CurrentBaseWhiteModeName)))
                    return CurrentBaseWhiteModeName;
                else
                    return null;
            }
            set {
                if (value == "" || value == null)
                    return;

                bool DevHasChanged = false;

                // Only IBaseWhite devices are written. Each one whose mode Name differs gets the
                // first base-white mode whose Name contains the value.
                foreach (Device d in App.SelectedDevices.Where(d => d is IBaseWhite)) {
                    if (!(d as IBaseWhite).CurrentBaseWhiteMode.Name.Equals(value)) {
                        (d as IBaseWhite).CurrentBaseWhiteMode = (d as IBaseWhite)
                            .BaseWhiteModes.Find(m => m.Name.Contains(value));
                        DevHasChanged = true;
                    }
                }
                NotifyPropertyChanged("CurrentBaseWhiteMode");
                if (DevHasChanged)
                    ReloadDevices(App.SelectedDevices);
            }
        }
        /// <summary>
        /// The list stays empty unless every selected device implements IBaseWhite and all of them
        /// carry the same ordered sequence of modes.
        /// </summary>
        private void UpdateBaseWhiteMode() {
            if (App.SelectedDevices == null || App.SelectedDevices.Any(d => !(d is IBaseWhite))) {
                _availableBaseWhiteModes = new ObservableCollection<string>();
            } else {
                List<BaseWhiteMode> baseWhiteModes = (App.SelectedDevices.First() as IBaseWhite).BaseWhiteModes;
                if (App.SelectedDevices.All(d => (d as IBaseWhite).BaseWhiteModes.SequenceEqual(baseWhiteModes))) {
                    ObservableCollection<string> modeNames = new ObservableCollection<string>();
                    foreach (var mode in (App.SelectedDevices.First() as IBaseWhite).BaseWhiteModes.Distinct()) {
                        modeNames.Add(mode.ToString());
                    }
                    _availableBaseWhiteModes = new ObservableCollection<string>(modeNames);
                } else {
                    _availableBaseWhiteModes = new ObservableCollection<string>();
                }
            }
            NotifyPropertyChanged("EnableMenu");
            NotifyPropertyChanged("AvailableBaseWhiteModes");
            NotifyPropertyChanged("CurrentBaseWhiteMode");
        }

        private ObservableCollection<string> _availablePowerLimitModes = new ObservableCollection<string>();
        public ObservableCollection<string> AvailablePowerLimitModes { get { return _availablePowerLimitModes; } }

        /// <summary>
        /// PowerLimit is a byte index into the device's PowerLimitModes. The first device's index
        /// is turned into its mode, and every other device must hold the same Index for that mode's
        /// text to be returned.
        /// </summary>
        public string CurrentPowerLimitMode {
            get {
                if (App.SelectedDevices == null)
                    return null;
                
                byte CurrentPowerLimitIndex = (App.SelectedDevices.First() as IPowerLimit).PowerLimit;
                PowerLimitMode CurrentPowerLimitMode = (App.SelectedDevices.First() as L_3_Base).PowerLimitModes.Find(x => x.Index == CurrentPowerLimitIndex);

                if (App.SelectedDevices.All(d => (d as IPowerLimit).PowerLimit == CurrentPowerLimitMode.Index))
                    return CurrentPowerLimitMode.ToString();
                else
                    return null;
            }
            set {
                if (value == "" || value == null)
                    return;

                bool DevHasChanged = false;

                // Each device looks up its own current mode by index and compares that mode's
                // Name. On a mismatch, the device is given the Index of its first mode whose Name
                // contains the value.
                foreach (Device dev in App.SelectedDevices) {
                    if (!(dev as L_3_Base).PowerLimitModes.Find(x => x.Index == (dev as IPowerLimit).PowerLimit).Name.Equals(value)) {
                        (dev as IPowerLimit).PowerLimit = (dev as L_3_Base).PowerLimitModes
                            .Find(d => d.Name.Contains(value)).Index;
                        DevHasChanged = true;
                    }
                }
                NotifyPropertyChanged("CurrentPowerLimitMode");
                if (DevHasChanged)
                    ReloadDevices(App.SelectedDevices);
            }
        }

        /// <summary>
        /// Only the number of power-limit modes is compared, not their contents. In this branch all
        /// counts are equal and OrderBy is stable, so the list is built from the first selected
        /// device's modes.
        /// </summary>
        private void UpdatePowerLimitMode() {
            if (App.SelectedDevices == null) {
                _availablePowerLimitModes = new ObservableCollection<string>();
            } else {
                int PowerLimitModesCount = (App.SelectedDevices.First() as L_3_Base).PowerLimitModes.Count;
                if (App.SelectedDevices.All(d => (d as L_3_Base).PowerLimitModes.Count() == PowerLimitModesCount)) {
                    ObservableCollection<string> modeNames = new ObservableCollection<string>();
                    foreach (var mode in (App.SelectedDevices.OrderBy(d => (d as L_3_Base).PowerLimitModes.Count()).First() as L_3_Base).PowerLimitModes.Distinct()) {
                        modeNames.Add(mode.ToString());
                    }
                    _availablePowerLimitModes = new ObservableCollection<string>(modeNames);
                } else {
                    _availablePowerLimitModes = new ObservableCollection<string>();
                }
            }
            NotifyPropertyChanged("EnableMenu");
            NotifyPropertyChanged("AvailablePowerLimitModes");
            NotifyPropertyChanged("CurrentPowerLimitMode");
        }

        /// <summary>
        /// True whenever a selection exists. The Update… methods re-notify it so menu items enable
        /// and disable with the selection.
        /// </summary>
        public bool EnableMenu { get { if (App.SelectedDevices != null) return true; else return false; } }

        /// <summary>
        /// With several devices selected, the value shown is the last device's DarkBoot. With one
        /// device selected, the first and last are the same device, so in both cases the last
        /// selected device decides.
        /// </summary>
        public bool BlackoutBootloader {
            get {
                if (App.SelectedDevices == null)
                    return false;
                else
                    if (App.SelectedDevices.Count() > 1)
                        return (App.SelectedDevices.Last() as IDarkBoot).DarkBoot.Value;
                    else
                        return (App.SelectedDevices.First() as IDarkBoot).DarkBoot.Value;

            }
            // Unlike the other setters, this one writes to every selected device and reloads them
            // all, even if the value is unchanged.
            set {
                foreach (Device d in App.SelectedDevices)
                    (d as IDarkBoot).DarkBoot = value;
                NotifyPropertyChanged("BlackoutBootloader");
                ReloadDevices(App.SelectedDevices);
            }
        }

        private ObservableCollection<string> _availableFrequencyModes = new ObservableCollection<string>();
        public ObservableCollection<string> AvailableFrequencyModes { get { return _availableFrequencyModes; } }

        public string CurrentFrequencyMode {
            get {
                if (App.SelectedDevices == null)
                    return null;
                string CurrentFrequencyModeName = (App.SelectedDevices.First() as IFrequencyMode).CurrentFrequencyMode.ToString();
                if (App.SelectedDevices.All(d => (d as IFrequencyMode).CurrentFrequencyMode.Name.Equals(CurrentFrequencyModeName)))
                    return CurrentFrequencyModeName;
                else
                    return null;
            }
            // After a device is switched to a new frequency mode, the shared Frequency is clamped
            // into that mode's range through ChangeFrequency, which writes all selected devices
            // and reloads them itself. When the selection's frequencies differ, Frequency is -1,
            // which is below any non-negative MinFrequency, so that minimum is applied.
            set {
                if (value == "" || value == null)
                    return;

                bool DevHasChanged = false;

                foreach (Device d in App.SelectedDevices) {
                    if (!(d as IFrequencyMode).CurrentFrequencyMode.Name.Equals(value)) {
                        FrequencyModeDescription mode = (d as IFrequencyMode).FrequencyModes.Find(m => m.Name.Contains(value));
                        (d as IFrequencyMode).CurrentFrequencyMode = mode;
                        if (Frequency > mode.MaxFrequency) {
                            ChangeFrequency.Execute(mode.MaxFrequency.ToString());
                        } else if (Frequency < mode.MinFrequency) {
                            ChangeFrequency.Execute(mode.MinFrequency.ToString());
                        }
                        DevHasChanged = true;
                    }
                }
                NotifyPropertyChanged("CurrentFrequencyMode");
                // FrequencyMask depends on the mode index, so it must be refreshed along with the
                // mode.
                NotifyPropertyChanged("FrequencyMask");
                if (DevHasChanged)
                    ReloadDevices(App.SelectedDevices);
            }
        }
        /// <summary>
        /// Options appear only when every selected device has the same ordered sequence of
        /// frequency modes. Otherwise the list is empty.
        /// </summary>
        private void UpdateFrequencyMode() {
            if (App.SelectedDevices == null) {
                _availableFrequencyModes = new ObservableCollection<string>();
            } else {
                List<FrequencyModeDescription> FrequencyModes = (App.SelectedDevices.First() as IFrequencyMode).FrequencyModes;
                if (App.SelectedDevices.All(d => (d as IFrequencyMode).FrequencyModes.SequenceEqual(FrequencyModes))) {
                    ObservableCollection<string> modeNames = new ObservableCollection<string>();
                    foreach (var mode in (App.SelectedDevices.First() as IFrequencyMode).FrequencyModes.Distinct()) {
                        modeNames.Add(mode.ToString());
                    }
                    _availableFrequencyModes = new ObservableCollection<string>(modeNames);
                } else {
                    _availableFrequencyModes = new ObservableCollection<string>();
                }
            }
            NotifyPropertyChanged("EnableMenu");
            NotifyPropertyChanged("AvailableFrequencyModes");
            NotifyPropertyChanged("CurrentFrequencyMode");
        }

        /// <summary>
        /// The ushort frequency is widened to int, so -1 can stand for no selection or differing
        /// frequencies. The setter is empty, and changes go through ChangeFrequency.
        /// </summary>
        public int Frequency {
            get {
                if (App.SelectedDevices == null)
                    return -1;
                ushort freq = (App.SelectedDevices.First() as iLedRefreshRate).Frequency;
                if (App.SelectedDevices.All(d => (d as iLedRefreshRate).Frequency == freq))
                    return freq;
                else
                    return -1;
            }
            set {
            }
        }
        public ICommand ChangeFrequency {
            get {
                return new RelayCommand(obj => {
                    // An empty string becomes 0, which is then clamped up to each device's
                    // minimum. ushort.Parse throws for non-numeric text and for values above
                    // 65535.
                    int frequency = (string)obj == "" ? 0 : ushort.Parse((string)obj);
                    if (frequency != Frequency) {
                        // Each device is clamped to its own current mode's limits. For example,
                        // with MinFrequency 100 and MaxFrequency 2000, the input "5000" writes
                        // 2000 and "50" writes 100.
                        foreach (Device d in App.SelectedDevices) {
                            FrequencyModeDescription f = (d as IFrequencyMode).CurrentFrequencyMode;
                            if (frequency > f.MaxFrequency)
                                (d as iLedRefreshRate).Frequency = f.MaxFrequency;
                            else if (frequency < f.MinFrequency)
                                (d as iLedRefreshRate).Frequency = f.MinFrequency;
                            else
                                (d as iLedRefreshRate).Frequency = (ushort)frequency;
                        }
                        NotifyPropertyChanged("Frequency");
                        ReloadDevices(App.SelectedDevices);
                    }
                }, param => App.SelectedDevices != null);
            }
        }

        /// <summary>
        /// Supplies the input mask for the frequency field. Mode index 0 and mode index 1 each
        /// select their own mask string, while any other index, a mixed selection or no selection
        /// falls back to the widest mask string.
        /// </summary>
        public string FrequencyMask {
            get {
                if (App.SelectedDevices == null)
                    return "{number:305-22220}";
                byte modeIndex = (App.SelectedDevices.First() as IFrequencyMode).CurrentFrequencyMode.Index;
                if (App.SelectedDevices.All(d => (d as IFrequencyMode).CurrentFrequencyMode.Index == modeIndex)) {
                    if (modeIndex == 0)
                        return "{number:305-2778}";
                    else if (modeIndex == 1)
                        return "{number:2441-22220}";
                    else
                        return "{number:305-22220}";
                } else
                    return "{number:305-22220}";
            }
        }

        /// <summary>
        /// Duration in milliseconds passed to ActivateFakeProgressBar for every reload.
        /// </summary>
        private int ProgressBarWaitTime = 1000;
        /// <summary>
        /// Blocks the calling thread, which for property setters and commands is the thread that
        /// invoked them. It waits 100 ms, then 200 ms before each DoPoke, so three devices take 100
        /// + 3 × 200 = 700 ms. The overlay is dimmed to 0.7 before the waits begin.
        /// </summary>
        private void ReloadDevices(List<Device> devs) {
            App.OverlayOpacity = 0.7;
            App.ActivateFakeProgressBar(ProgressBarWaitTime);

            Thread.Sleep(100);
            foreach (Device d in devs) {
                Thread.Sleep(200);
                d.DoPoke();
            }
        }


        /// <summary>
        /// One instance of each quick-colour view model is created with this view model and handed
        /// out unchanged through QuickColorType.
        /// </summary>
        private List<QuickColorBaseViewModel> qcTypes = new List<QuickColorBaseViewModel>() {
            new QuickColorRGBWViewModel(),
            new QuickColorTWViewModel()
        };
        public List<QuickColorBaseViewModel> QuickColorType { get { return qcTypes; } }

        /// <summary>
        /// Passes straight through to App.QuickColorTabSelected. No change notification is raised
        /// here, so other bindings on this property are not told when it changes.
        /// </summary>
        public bool QuickColorSelected { 
            get { return App.QuickColorTabSelected;
            } set {
                App.QuickColorTabSelected = value;
            }
        }
    }
}
