/*
 * Wraps one RDMLib device as a fixture, exposing its RDM data, DMX addressing, sensors and
 * capability flags. DeviceFromRDM picks a product subclass from the model description, then calls
 * UpdateInfo, which reloads device info, manufacturer, version label, sensor definitions and,
 * where supported, the serial number; a failed load makes it return null. Each instance listens to
 * the shared reader and stamps LastPackageRecieved when a package from its UID arrives, which
 * DeviceListUpdater uses to poke or drop silent devices. Address changes, resets and factory
 * defaults are queued on the writer without waiting for replies.
 */
using RDMLib.Models;
using EvdeDor.Models.Interfaces;
using EvdeDor.Models.Products;
using ELVABEXModels;
using System;
using System.Collections.Generic;

namespace EvdeDor.Models
{
    public class Device
    {

        RDMLib.Models.Device _rdmDevice;

        internal RDMLib.Models.Device RDMDevice 
        { 
            get
            {
                return _rdmDevice;
            }
        }

        public bool IsVirtual { get; set; }
        public string ProductName
        {
            get 
            {
                return _rdmDevice.DeviceDescription;
            }
        }
        public string Manufacturer
        {
            get
            {
                return _rdmDevice.Manufacturer;
            }
        }

        public ulong RDM_UID
        {
            get
            {
                return _rdmDevice.UID;
            }
        }
        public ulong ManufacturerID { get => _rdmDevice.ManufacturerID; }
        public event Action DeviceUpdated;
        public string Firmware
        {
            get 
            {
                if (_rdmDevice.DeviceInfo != null)
                {
                    // Takes bytes 3 and 2 of the id's BitConverter bytes; for a 32-bit id on a
                    // little-endian machine these are the top two bytes, so 0x01020000 gives
                    // "1.2".
                    return String.Format("{0}.{1}", BitConverter.GetBytes(_rdmDevice.DeviceInfo.SoftwareVersionId)[3], BitConverter.GetBytes(_rdmDevice.DeviceInfo.SoftwareVersionId)[2]);
                }
                return "";
            }
        }
        public List<Sensor> Sensors { get; private set; } = new List<Sensor>();
        /// <summary>
        /// Starts at construction time, so a new device counts as freshly heard from until the
        /// reader stamps it again.
        /// </summary>
        public DateTime LastPackageRecieved { get; set; } = DateTime.Now;

        public Device (RDMLib.Models.Device dev)
        {
            _rdmDevice = dev;
            // Subscribes to the reader's static event; the handler sees every received package and
            // keeps only those from this UID.
            RDMLib.RDMLib.Reader.PackageRecieved += Reader_PackageRecieved;
        }

        public void DoPoke()
        {
            // DeviceUpdated fires only when the reload reports success.
            if (_rdmDevice.ReloadDeviceInfo())
            {
                DeviceUpdated?.Invoke();
            }
        }

        private void Reader_PackageRecieved(ulong obj)
        {
            if (obj == _rdmDevice.UID)
            {
                LastPackageRecieved = DateTime.Now;
            }
        }

        public void UpdateDmxInfo()
        {
            // Unlike DoPoke, ignores the reload result and raises no event.
            _rdmDevice.ReloadDeviceInfo();
        }

        public bool UpdateInfo(bool SetDefaultSettings)
        {
            // Each &= still runs its call after an earlier failure, so every reload is attempted
            // and success is true only if all succeed.
            bool success = _rdmDevice.ReloadDeviceInfo();
            success &= _rdmDevice.ReloadManufacture();
            success &= _rdmDevice.ReloadVersionLabel();
            success &= UpdateSensorDefinitions();
            // SupportSerialNumber is a type test, so the cast below cannot fail.
            if (SupportSerialNumber)
            {
                success &= ((ISerialNumber)this).SerialNumberUpdate();
            }
            // Default settings are applied whenever the flag is set, even after a failed load, and
            // their outcome does not affect the result.
            if (this is IDefaultSettings && SetDefaultSettings)
            {
                ((IDefaultSettings)this).SetDefaultSettings();
            }

            return success;
        }

        public int DMXAddress
        {
            get
            {
                if (_rdmDevice.DeviceInfo != null)
                {
                    return _rdmDevice.DeviceInfo.DMXStartAddress;
                }
                // -1 marks missing info; DeviceList's sort places such devices first.
                return -1;

            }
            private set
            {
                DeviceInfo info = _rdmDevice.DeviceInfo;
                // The ushort cast wraps out-of-range values, e.g. 65537 becomes 1, and DeviceInfo
                // must already be loaded.
                info.DMXStartAddress = (ushort)value;
                _rdmDevice.DeviceInfo = info;
            }
        }

        public int DMXFootPrint
        {
            get
            {
                if (_rdmDevice.DeviceInfo != null)
                {
                    return _rdmDevice.DeviceInfo.DMXFootprint;
                }
                return 0;
            }
        }

        public ushort DMXPersonality
        {
            get
            {
                if (_rdmDevice.DeviceInfo != null)
                {
                    return _rdmDevice.DeviceInfo.DMXPersonality;
                }
                return 0;
            }
        }

        public bool UpdateSensorDefinitions()
        {
            // Rebuilds from scratch, so a failed call leaves only the sensors read before the
            // failure.
            Sensors.Clear();
            // With no device info loaded there are no sensors to read.
            for (int i = 0; i < (this.RDMDevice.DeviceInfo?.SensorCount ?? 0); i++)
            {
                int iterations = 0;
                // Up to five request/reply attempts per sensor; a reply counts only if it is
                // non-null and carries the requested sensor id.
                while (iterations < 5)
                {
                    RDMLib.Packages.GetSensorDefinitionPackage pkg = new RDMLib.Packages.GetSensorDefinitionPackage(this.RDMDevice.UID, (byte)i);
                    pkg = RDMLib.RDMLib.Writer.SendAndRecievePackage<RDMLib.Packages.GetSensorDefinitionPackage>(pkg, 200, 10);

                    if (pkg != null && pkg.Definition.SensorId == i)
                    {
                        // The owning device's concrete type is recorded as the sensor's LampType.
                        Sensors.Add(new Sensor(pkg.Definition, this.GetType()));
                        break;
                    }

                    iterations++;
                }

                // Reaching 5 means no attempt succeeded; the remaining sensors are not queried.
                if (iterations == 5)
                {
                    return false;
                }
            }
            return true;
        }
        public void SetFakeDMXAddress(ushort address)
        {
            // Changes only the cached info and sends nothing to the fixture; throws if no
            // DeviceInfo is loaded.
            _rdmDevice.DeviceInfo.DMXStartAddress = address;
        }
        public void SetDmxAddress(int v)
        {
             
            RDMLib.Packages.SetDMXStartAddress pkg = new RDMLib.Packages.SetDMXStartAddress(this.RDMDevice.UID, (ushort)v);
            RDMLib.RDMLib.Writer.PushToQueue(pkg);

            // Updates the cached address right after queuing, without waiting for the device to
            // confirm.
            this.DMXAddress = v;
        }

        internal void SetChannel(ushort channel, byte val)
        {
            _rdmDevice.SetChannel(channel, val);
        }

        internal byte GetChannel(ushort channel)
        {
            return _rdmDevice.GetChannel(channel);
        }

        public void ResetDevice()
        {
            RDMLib.Packages.SetResetDevice pkg = new RDMLib.Packages.SetResetDevice(_rdmDevice.UID);
            RDMLib.RDMLib.Writer.PushToQueue(pkg);
        }

        

        public void UpdateSensor(Sensor sensor)
        {
            RDMLib.Packages.GetSensorValuePackage pkg = new RDMLib.Packages.GetSensorValuePackage(_rdmDevice.UID, sensor.SensorId);
            RDMLib.RDMLib.Writer.PushToQueue(pkg);
            // Waits up to 500 ms for a reply of this type from this UID; a missing reply or one
            // for another sensor leaves the values unchanged.
            pkg = RDMLib.RDMLib.Reader.WaitForPackageOfTypeFrom<RDMLib.Packages.GetSensorValuePackage>(_rdmDevice.UID, TimeSpan.FromMilliseconds(500));

            if(pkg == null)
                return;
            
            if(pkg.SensorId != sensor.SensorId)
                return;

            // LastValue always raises SensorUpdated while the extremes raise it only on change, so
            // one update raises it one to three times.
            sensor.LastValue = sensor.GetMappedValue(pkg.CurrentValue);
            sensor.LowestValue = sensor.GetMappedValue(pkg.LowestValue);
            sensor.HighestValue = sensor.GetMappedValue(pkg.HighestValue);
        }

        public float UpdateAndGetSensor(Sensor sensor)
        {
            UpdateSensor(sensor);

            return sensor.LastValue;
        }

        public void SetFactoryDefault()
        {
            RDMLib.Packages.Set.SetFactoryDefaultPackage pkg = new RDMLib.Packages.Set.SetFactoryDefaultPackage(_rdmDevice.UID);
            RDMLib.RDMLib.Writer.PushToQueue(pkg);
        }

        /// <summary>
        /// Each capability flag below is a runtime type test against an interface, so it reflects
        /// what the concrete product subclass implements; the virtual ones may be overridden.
        /// </summary>
        public bool IsMovingHead 
        {
            get
            {
                return this is IMovingHead;
            }
        }

        public virtual bool IsShutter
        {
            get
            {
                return this is IShutter;
            }
        }
        public bool IsDimable
        {
            get
            {
                return this is IDimmer;
            }
        }
        public bool IsRGBDevice
        {
            get
            {
                return this is IRGBDevice || this is IRGBDevice;
            }
        }
        public bool IsZoomFocusDevice
        {
            get
            {
                return this is IZoomFocus;
            }
        }
        public bool IsCMYDevice
        {
            get
            {
                return this is ICMY;
            }
        }

        public bool IsCTCDevice
        {
            get
            {
                return this is ICTC;
            }
        }

        public bool SupportLedCalibration
        {
            get
            {
                return this is ILedCalibration;
            }
        }

        public bool SupportResetStatus
        {
            get
            {
                return this is IResetStatus;
            }
        }
        public bool SupportDisplayTest
        {
            get
            {
                return this is IDisplayTest;
            }
        }
        public bool SupportEffectAdjust
        {
            get
            {
                return this is IEffectAdjustValue;
            }
        }
        public bool SupportPwmOutput
        {
            get
            {
                return this is IPwmOutput;
            }
        }
        public bool SupportSerialNumber
        {
            get
            {
                return this is ISerialNumber;
            }
        }
        public bool SupportUniqueId
        {
            get
            {
                return this is IUniqueId;
            }
        }
        public bool SupportQuickColor
        {
            get
            {
                return this is IQuickColor;
            }
        }
        public virtual bool SupportSMPS
        {
            get
            {
                return this is ISMPSCalibration;
            }
        }
        public virtual bool SupportFanCalibration
        {
            get
            {
                return this is IFanCalibration;
            }
        }
        public bool SupportOperationModes
        {
            get
            {
                return this is IOperationMode;
            }
        }
        public bool HasWheels
        {
            get
            {
                return this is IWheels;
            }
        }
        public bool HasIris
        {
            get
            {
                return this is IIris;
            }
        }
        public bool HasPrism
        {
            get
            {
                return this is IPrism;
            }
        }
        public bool HasGoboIndex
        {
            get
            {
                return this is IGoboIndex;
            }
        }
        public bool HasFrost
        {
            get
            {
                return this is IFrost;
            }
        }

        public bool HasFanMode
        {
            get
            {
                return this is IFanMode;
            }
        }

        public bool HasWhiteChannels
        {
            get
            {
                return this is IWhiteChannel;
            }
        }

        public bool HasCollimation
        {
            get
            {
                return this is ICollimation;
            }
        }

        public bool HasStrobe
        {
            get
            {
                return this is IStrobe;
            }
        }
        public bool HasBandoor
        {
            get
            {
                return this is IBarndoor;
            }
        }

        

        public event Action IdentifyUpdated;
        public bool Identify
        {
            get 
            {
                return RDMDevice.Identify;
            }
            set 
            {
                RDMDevice.Identify = value;
                // Raised on every set, even when the value is unchanged.
                IdentifyUpdated?.Invoke();
            } 
        }

        public static Device DeviceFromRDM(RDMLib.Models.Device rdmDev, bool SetDefault) 
        {
            // Only a successful model-description load lets a product type be chosen; otherwise
            // the result is null.
            if (rdmDev.ReloadModelDescription())
            {
                Device dev = null;
                // Each test is a separate if, so a description matching several substrings gets
                // the type of the last matching test; one matching none leaves dev null and yields
                // null.
                if (rdmDev.DeviceDescription.Contains("G-SPOT TURBO"))
                {
                    dev = new G_Spot_Turbo(rdmDev);
                }
                if (rdmDev.DeviceDescription.Contains("P-10 RGBW"))
                {
                    dev = new P10_RGBW(rdmDev);
                }
                if (rdmDev.DeviceDescription.Contains("G-7 Spot"))
                {
                    dev = new G_7_Spot(rdmDev);
                }
                if (rdmDev.DeviceDescription.Contains("G-7 BeaSt"))
                {
                    dev = new G_7_BeaSt(rdmDev);
                }
                if (rdmDev.DeviceDescription.Contains("P-5"))
                {
                    dev = new P_5(rdmDev);
                }
                if (rdmDev.DeviceDescription.Contains("Q-2"))
                {
                    dev = new Q_2(rdmDev);
                }
                if (rdmDev.DeviceDescription.Contains("P-2"))
                {
                    dev = new P_2(rdmDev);
                }
                if (rdmDev.DeviceDescription.Contains("I-2 RGBW"))
                {
                    dev = new I_2_RGBW(rdmDev);
                }
                if (rdmDev.DeviceDescription.Contains("Q-10 RGBW"))
                {
                    dev = new Q_10_RGBW(rdmDev);
                }
                if (rdmDev.DeviceDescription.Contains("P-6 RGBW"))
                {
                    dev = new P_6_RGBW(rdmDev);
                }
                if (rdmDev.DeviceDescription.Contains("G-1 Beam"))
                {
                    dev = new G_1_Beam(rdmDev);
                }
                if (rdmDev.DeviceDescription.Contains("G-1 Wash"))
                {
                    dev = new G_1_Wash(rdmDev);
                }
                if (rdmDev.DeviceDescription.Contains("Q-8"))
                {
                    dev = new Q_8(rdmDev);
                }
                if (rdmDev.DeviceDescription.Contains("I-6"))
                {
                    dev = new I_6(rdmDev);
                }
				if (rdmDev.DeviceDescription.Contains("G-4")){
					if (rdmDev.DeviceDescription.Contains("Barndoors")){
						dev = new G_4_Barndoors(rdmDev);
					}else{
						dev = new G_4(rdmDev);
					}
					
				}
                if (rdmDev.DeviceDescription.Contains("i-1"))
                {
                    // Within this branch, a description with neither sub-match leaves dev as set
                    // by earlier tests.
                    if(rdmDev.DeviceDescription.Contains("RGBW")){
                        dev = new L_3_RGBW(rdmDev);
                    }else if(rdmDev.DeviceDescription.Contains("TW")){
                        dev = new L_3_TW(rdmDev);
                    }   
                }

                // UpdateInfo sends the RDM queries, and any failed load discards the new device.
                if(dev != null && dev.UpdateInfo(SetDefault)) {
                    return dev;
                } else {
                    return null;
                }
            }
            return null;
        }
    }
}
