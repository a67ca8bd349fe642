/*
 * Wraps one device model for display and editing in a device list row, turning optional device
 * capabilities into text. Most getters cast the device to a capability interface and read the
 * current setting, falling back to placeholder text where the code checks for a missing value. The
 * device's DeviceUpdated event re-raises change notifications for the configurable settings, while
 * model, firmware, UID and serial are read once per binding. The personality names for a combobox
 * are captured once in the constructor.
 */
using EvdeDor.Models.Groups;
using EvdeDor.Models.Interfaces;
using EvdeDor.Models.Products;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace L_3_Configuration_Tool.ViewModels
{
    internal class DeviceItemViewModel : BaseViewModel
    {
        /// <summary>
        /// Shared placeholder returned when the device or one of its values is absent.
        /// </summary>
        private string DataNotAvailable = "Undefined";
        private ObservableCollection<string> _DMXNamesList = null;

        public EvdeDor.Models.Device dev { get; private set; }

        public DeviceItemViewModel(EvdeDor.Models.Device dev)
        {
            this.dev = dev;
            this.dev.DeviceUpdated += App_DeviceUpdated;

            //Workaround to add the DMX personalities for the combobox binding
            List<string> data = new List<string>();
            // Distinct drops repeated personality entries before their names are copied; the list
            // is a snapshot and is not rebuilt when the device updates.
            foreach (DMXPersonality personality in (dev as IDMXPersonality).DMXPersonalities.Distinct())
            {
                data.Add(personality.Name);
            }
            _DMXNamesList = new ObservableCollection<string>(data);
        }


        /// <summary>
        /// The identity properties and IdentifyEnable are not in this list, so bindings to them
        /// refresh only on their own notifications or when the wrapper is recreated.
        /// </summary>
        private void App_DeviceUpdated()
        {
            NotifyPropertyChanged(nameof(DMXStart));
            NotifyPropertyChanged(nameof(DMXPersonality));
            NotifyPropertyChanged(nameof(PowerLimiter));
            NotifyPropertyChanged(nameof(DMXLoss));
            NotifyPropertyChanged(nameof(FrequencyMode));
            NotifyPropertyChanged(nameof(Frequency));
            NotifyPropertyChanged(nameof(ColorCalibration));
            NotifyPropertyChanged(nameof(DarkBoot));
            NotifyPropertyChanged(nameof(DMXStartUp));
        }

        public string DeviceModel
        {
            get
            {
                 if (dev != null)
                {
                    return dev.ProductName;
                }
                return DataNotAvailable;
            }
        }


        public string FirmwareVersion
        {
            get
            {
                 if (dev != null)
                {
                    return dev.Firmware;
                }
                return DataNotAvailable;
            }
        }

        /// <summary>
        /// A missing device yields 0 rather than null, so the nullable result is null only when the
        /// device itself reports no UID.
        /// </summary>
        public ulong? RDMUID
        {
            get
            {
                if (dev != null)
                {

                    return dev.RDM_UID;

                }
                return 0;
            }
        }

        public string Serial
        {
            get
            {
                // SupportSerialNumber gates the cast, so devices without serial support show the
                // placeholder.
                if (dev.SupportSerialNumber)
                {
                    return (dev as ISerialNumber).SerialNumber;
                }
                return DataNotAvailable;
            }
        }

        public int? DMXStart
        {
            get
            {
                 if (dev != null)
                {

                    return dev.DMXAddress;

                }
                return 0;
            }
        }

        /// <summary>
        /// Three results: the current personality name, "Personality undefined" when the device
        /// supports personalities but has none set, or the placeholder when it does not support
        /// them.
        /// </summary>
        public string DMXPersonality
        {
            get
            {
                 if (dev is IDMXPersonality)
                {
                    if ((dev as IDMXPersonality).currentDMXPersonality != null)
                    {
                        return (dev as IDMXPersonality).currentDMXPersonality;
                    }
                    else return "Personality undefined";
                }
                return DataNotAvailable;

               
            }
        }
        public ObservableCollection<string> DMXPersonalities
        {
            get
            {
                if (_DMXNamesList != null)
                {
                    return _DMXNamesList;
                }
                return null;
            }
        }

        public bool IdentifyEnable
        {
            get
            {
                return dev.Identify;
            }

            // Writes straight through to the device and notifies itself, since the device update
            // handler does not include this property.
            set
            {
                dev.Identify = value;
                NotifyPropertyChanged(nameof(IdentifyEnable));
            }
        }


        public string DarkBoot
        {
            get
            {

                // DarkBoot is a nullable flag: null gives "Unknown", false gives "Disabled" and
                // true gives "Enabled".
                if ((dev as IDarkBoot).DarkBoot != null)
                {
                    if (!(dev as IDarkBoot).DarkBoot.Value)
                        return "Disabled";
                    else return "Enabled";
                }
                else
                    return "Unknown";
            }
        }

        public string PowerLimiter
        {
            get
            {
                // Looks up the mode whose Index equals the current PowerLimit value; for example,
                // a PowerLimit of 2 shows the Name of the mode with Index 2.
                return (dev as L_3_Base).PowerLimitModes.Find(d => d.Index == (dev as IPowerLimit).PowerLimit).Name;
            }
        }

        public string DMXLoss
        {
            get
            {
                return (dev as IDmxLossFunction).DmxLossFunction.Name;
            }
        }

        public string DMXStartUp
        {
            get
            {
                // Shows the setting's own string form rather than a Name property like the other
                // settings.
                return (dev as IDmxStartupFunction).DmxStartupFunction.ToString();
            }
        }

        public string ColorCalibration
        {
            get
            {

                // Unlike most getters, this checks the interface first. Devices without base white
                // modes get "Not supported", and the placeholder is shown when no mode is current.
                if (dev is IBaseWhite)
                {
                    if ((dev as IBaseWhite).CurrentBaseWhiteMode == null)
                    {
                        return DataNotAvailable;
                    }
                    return (dev as IBaseWhite).CurrentBaseWhiteMode.Name;
                }
                else
                {
                    return "Not supported";
                }


               
            }
        }   

        public string FrequencyMode
        {
            get
            {
                return (dev as IFrequencyMode).CurrentFrequencyMode.Name;
            }
        }

        public UInt16 Frequency
        {
            get
            {
                return (dev as iLedRefreshRate).Frequency;
            }
        }

    }
}
