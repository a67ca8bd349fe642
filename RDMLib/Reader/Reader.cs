/*
 * Turns raw bytes from the controller into typed RDM response objects. ParseBytes splits one frame
 * at fixed E1.20 offsets into a ReceivedPackage and verifies its checksum. ParsePackage then swaps
 * that package for a subclass chosen by command class and parameter ID; ParsePIDPackage does this
 * instead when a generic PID reply is expected. Each subclass is constructed from the already
 * parsed package, so the header fields are filled before any subclass sees it. ReaderQueue builds
 * on these methods to buffer, frame and queue replies, and treats a null result as nothing to
 * keep.
 */
using RDMLib.Packages;
using RDMLib.Packages.Get;
using System;
using RDMLib.Packages.Set;

namespace RDMLib.Reader
{
    // Here RDMLib names the namespace, not the static class RDMLib.RDMLib.
    using RDMLib = global::RDMLib;

    /// <summary>
    /// Holds no fields; ReaderQueue derives from it and calls these methods from its read loop.
    /// </summary>
    public class Reader
    {
        /// <summary>
        /// Fetches bytes from the shared static controller; callers treat null as no data yet and
        /// buffer the rest, so one array need not hold exactly one frame.
        /// </summary>
        internal byte[] read() {
            return RDMLib.RDMLib.controller.ReciveData();
        }

        /// <summary>
        /// Takes a package already checked by ParseBytes and returns the typed wrapper for its
        /// command class and PID. Unknown combinations come back unchanged after a console note.
        /// Discovery responses give null, which checkBufferForPackage treats as nothing to queue.
        /// </summary>
        internal ReceivedPackage ParsePackage(ReceivedPackage p)
        {
            switch (p.MessageDataBlock.CommandClass)
            {
                case RDMEnums.RDM_CommandClass.GET_COMMAND_RESPONSE:
                    // Each case constructs a response class from p; C# rejects duplicate case
                    // labels, so every PID maps to exactly one class within this switch.
                    switch (p.MessageDataBlock.ParameterID)
                    {
                        case RDMEnums.RDM_PID.E120_MANUFACTURER_LABEL:
                            return new GetManufacturerLabelPackage(p);
                        case RDMEnums.RDM_PID.E120_DEVICE_LABEL:
                            return new GetDeviceLabelPackage(p);
                        case RDMEnums.RDM_PID.E120_DEVICE_MODEL_DESCRIPTION:
                            return new GetDeviceModelDescriptionPackage(p);
                        case RDMEnums.RDM_PID.E120_SOFTWARE_VERSION_LABEL:
                            return new GetSoftwareVersionLabel(p);
                        case RDMEnums.RDM_PID.E120_DEVICE_INFO:
                            return new GetDeviceInfoPackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_INTERNAL_DEVICE_RESET_STATUS:
                            return new GetDeviceResetStatus(p);
                        case RDMEnums.RDM_PID.ELVABEX_LED_DISPLAY_TEST:
                            return new GetLedDisplayTest(p);
                        case RDMEnums.RDM_PID.ELVABEX_EFFECT_ADJUST_VALUE:
                            return new GetEffectAdjustPackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_INTERNAL_SET_SERIAL:
                            return new GetSerialNumberPackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_INTERNAL_UNIQ_CPUID:
                            return new GetUniqueIdPackage(p);
                        case RDMEnums.RDM_PID.E120_SENSOR_DEFINITION:
                            return new GetSensorDefinitionPackage(p);
                        case RDMEnums.RDM_PID.E120_SENSOR_VALUE:
                            return new GetSensorValuePackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_QUICK_COLOR:
                            return new RDMLib.Packages.Get.GetQuickColorPackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_FAN_MODE:
                            return new RDMLib.Packages.Get.GetFanModePackage(p);
                        case RDMEnums.RDM_PID.E120_DMX_PERSONALITY:
                            return new RDMLib.Packages.Get.GetDMXPersonality(p);
                        case RDMEnums.RDM_PID.E120_IDENTIFY_DEVICE:
                            return new RDMLib.Packages.Get.GetIdentifyPackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_ENABLE_WIRELESS_DMX:
                            return new RDMLib.Packages.Get.GetELVABEXEnabledWirelessDMXPackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_SIMPLE_ERROR_MESSAGES:
                            return new RDMLib.Packages.Get.GetSimpleErrorMessages(p);
                        case RDMEnums.RDM_PID.ELVABEX_INTERNAL_DEVICE_COUNTERS:
                            return new RDMLib.Packages.Get.GetInternalDeviceCountersPackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_INTERNAL_OVERRIDE_FIXTURETYPE:
                            return new RDMLib.Packages.Get.GetFixtureTypePackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_INTERNAL_COLOR_CALIBRATION_DATA_NO_SAVE:
                            return new RDMLib.Packages.Get.GetColorCalibrationDataPackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_DEBUG_PERSONALITY:
                            return new RDMLib.Packages.Get.GetDebugMode(p);
                        case RDMEnums.RDM_PID.ELVABEX_INTERNAL_CALIBRATION_LEVELS:
                            return new RDMLib.Packages.Get.GetLedCalibrationPackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_DMX_LOSS_FUNCTION:
                            return new RDMLib.Packages.Get.GetDmxLossFunctionPackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_DMX_STARTUP_FUNCTION:
                            return new RDMLib.Packages.Get.GetDmxStartupFunction(p);
                        case RDMEnums.RDM_PID.ELVABEX_LOGGING_DATA:
                            return new RDMLib.Packages.Get.GetELVABEXLoggingData(p);
                        case RDMEnums.RDM_PID.MAX_SMPS:
                            return new GetSMPSCalibrationPackage(p);
                        case RDMEnums.RDM_PID.E120_FACTORY_DEFAULTS:
                            return new RDMLib.Packages.Get.GetFactoryDefaultPackage(p);
                        case RDMEnums.RDM_PID.E120_DISPLAY_INVERT:
                            return new RDMLib.Packages.Get.GetDisplayInvert(p);
                        case RDMEnums.RDM_PID.E120_DMX_PERSONALITY_DESCRIPTION:
                            return new RDMLib.Packages.Get.GetDMXPersonalityDescription(p);
                        case RDMEnums.RDM_PID.ELVABEX_DMX_KEY_LOCK:
                            return new RDMLib.Packages.Get.GetDMXKeyLock(p);
                        case RDMEnums.RDM_PID.ELVABEX_FAN_CALIBRATION:
                            return new RDMLib.Packages.Get.GetFanCalibrationPackage(p);
                        case RDMEnums.RDM_PID.E120_PARAMETER_DESCRIPTION:
                            return new RDMLib.Packages.Get.GetParameterDescriptionPackage(p);
                        case RDMEnums.RDM_PID.E120_SUPPORTED_PARAMETERS:
                            return new GetSupportedParametersPackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_DMX_PRIOTIZATION:
                            return new RDMLib.Packages.Get.GetDmxPrioritization(p);
                        case RDMEnums.RDM_PID.ELVABEX_DMX_BRIDGE_SETTING:
                            return new RDMLib.Packages.Get.GetDMXBridgePackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_POWER_LIMIT:
                            return new RDMLib.Packages.Get.GetDmxPowerLimitPackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_POI_LED:
                            return new RDMLib.Packages.Get.GetPOILEDPackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_OPERATION_MODE:
                            return new RDMLib.Packages.Get.GetOperationModePackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_FIXTURETYPE_INFO:
                            return new RDMLib.Packages.Get.GetELVABEXFixtureTypeInfoPackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_INTERNAL_MODULE_CALIBRATIONDATA_STORE:
                            return new GetModuleCalibrationDataPackage(p);
                        case RDMEnums.RDM_PID.E120_DEVICE_HOURS:
                            return new RDMLib.Packages.Get.GetDeviceHoursPackage(p);
                        case RDMEnums.RDM_PID.E120_LAMP_HOURS:
                            return new RDMLib.Packages.Get.GetLampHoursPackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_DARK_BOOT:
                            return new RDMLib.Packages.Get.GetDarkBootPackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_BASE_WHITE:
                            return new RDMLib.Packages.Get.GetBaseWhitePackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_FREQ_MODE:
                            return new RDMLib.Packages.Get.GetFrequencyModePackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_POWER_LIMIT_INFO:
                            return new RDMLib.Packages.Get.GetPowerLimitInfoPackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_INTERNAL_LEDENGINE_REFRESH_RATE:
                            return new RDMLib.Packages.Get.GetInternalLedEngineRefreshRatePackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_POWER_LIMIT_FIXED:
                            return new RDMLib.Packages.Get.GetPowerLimitFixedPackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_MAX_SMPS_PRIVATE:
                            return new RDMLib.Packages.Get.GetMaxSMPSPrivatePackage(p);
                        // The untyped package is still returned and queued, so a caller waiting
                        // for a specific subtype never matches it and the cleaning thread drops it
                        // after TimeToLive.
                        default:
                            Console.WriteLine("Received unimplemented get command response of type: {0}", p.MessageDataBlock.ParameterID.ToString());
                            return p;
                    }
                case RDMEnums.RDM_CommandClass.SET_COMMAND_RESPONSE:
                    // A PID can map to different classes here and in the GET switch, e.g.
                    // E120_DMX_PERSONALITY gives GetDMXPersonality for a GET reply but
                    // SetPersonalityPackage for a SET reply.
                    switch (p.MessageDataBlock.ParameterID)
                    {
                        case RDMEnums.RDM_PID.ELVABEX_INTERNAL_COLOR_CALIBRATION_DATA_NO_SAVE:
                            return new RDMLib.Packages.Set.SetColorCalibrationDataPackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_INTERNAL_MODULE_CALIBRATIONDATA_STORE:
                            return new RDMLib.Packages.Set.SetModuleCalibrationDataPackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_INTERNAL_CALIBRATION_LEVELS:
                            return new RDMLib.Packages.Set.SetLedCalibrationPackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_INTERNAL_SET_SERIAL:
                            return new SetSerialNumberPackage(p);
                        case RDMEnums.RDM_PID.E120_DISPLAY_INVERT:
                            return new RDMLib.Packages.Set.SetDisplayInvert(p);
                        case RDMEnums.RDM_PID.ELVABEX_DMX_KEY_LOCK:
                            return new RDMLib.Packages.Set.SetDMXKeyLock(p);
                        case RDMEnums.RDM_PID.E120_DMX_PERSONALITY:
                            return new RDMLib.Packages.Set.SetPersonalityPackage(p);
                        case RDMEnums.RDM_PID.E120_DMX_START_ADDRESS:
                            return new SetDMXStartAddress(p);
                        case RDMEnums.RDM_PID.ELVABEX_FAN_CALIBRATION:
                            return new RDMLib.Packages.Set.SetFanCalibrationPackage(p);
                        case RDMEnums.RDM_PID.MAX_SMPS:
                            return new RDMLib.Packages.Set.SetSMPSCalibrationPackage(p);
                        case RDMEnums.RDM_PID.E120_IDENTIFY_DEVICE:
                            return new RDMLib.Packages.Set.SetIdentifyPackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_FAN_MODE:
                            return new RDMLib.Packages.Set.SetFanModePackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_CRMX_LOG_OUT:
                            return new RDMLib.Packages.Set.SetCrmxLogOutPackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_QUICK_COLOR:
                            return new RDMLib.Packages.Set.SetQuickColorPackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_INTERNAL_TEST_PIXEL:
                            return new RDMLib.Packages.Set.SetInternalTestPixel(p);
                        case RDMEnums.RDM_PID.ELVABEX_INTERNAL_OVERRIDE_FIXTURETYPE:
                            return new RDMLib.Packages.Set.SetFixtureTypePackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_OPERATION_MODE:
                            return new RDMLib.Packages.Set.SetOperationModePackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_POWER_LIMIT:
                            return new RDMLib.Packages.Set.SetDmxPowerLimitPackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_DARK_BOOT:
                            return new RDMLib.Packages.Set.SetDarkBootPackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_BASE_WHITE:
                            return new RDMLib.Packages.Set.SetBaseWhitePackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_FREQ_MODE:
                            return new RDMLib.Packages.Set.SetFrequencyModePackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_INTERNAL_LEDENGINE_REFRESH_RATE:
                            return new RDMLib.Packages.Set.SetInternalLedEngineRefreshRatePackage(p);
                        case RDMEnums.RDM_PID.E120_FACTORY_DEFAULTS:
                            return new RDMLib.Packages.Set.SetFactoryDefaultPackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_POWER_LIMIT_FIXED:
                            return new RDMLib.Packages.Set.SetPowerLimitFixedPackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_MAX_SMPS_PRIVATE:
                            return new RDMLib.Packages.Set.SetMaxSMPSPrivatePackage(p);
                        case RDMEnums.RDM_PID.ELVABEX_DEBUG_PERSONALITY:
                            return new RDMLib.Packages.Set.SetELVABEXDebugMode(p);
                        case RDMEnums.RDM_PID.ELVABEX_DMX_LOSS_FUNCTION:
                            return new RDMLib.Packages.Set.SetDmxLossFunction(p);
                        case RDMEnums.RDM_PID.ELVABEX_DMX_STARTUP_FUNCTION:
                            return new RDMLib.Packages.Set.SetDmxStartupFunction(p);
                        default:
                            Console.WriteLine("Received unimplemented set command response of type: {0}", p.MessageDataBlock.ParameterID.ToString());
                            return p;
                    }
                // Returning null makes checkBufferForPackage stop without queuing, so framed
                // discovery replies never reach the main queue.
                case RDMEnums.RDM_CommandClass.DISCOVERY_COMMAND_RESPONSE:
                    return null;
                default:
                    Console.WriteLine("Command class: {0} not implemented", p.MessageDataBlock.CommandClass);
                    return p;
            }
        }

        /// <summary>
        /// Used instead of ParsePackage when SetExpectedPIDPackage has armed a PID; the class
        /// chosen depends only on whether the reply answers a GET or a SET, not on the PID.
        /// </summary>
        internal ReceivedPackage ParsePIDPackage(ReceivedPackage p)
        {
            if(p.MessageDataBlock.CommandClass == RDMEnums.RDM_CommandClass.GET_COMMAND_RESPONSE)
            {
                return new RDMLib.Packages.Get.GetPIDPackage(p);
            }
            else if(p.MessageDataBlock.CommandClass == RDMEnums.RDM_CommandClass.SET_COMMAND_RESPONSE)
            {
                return new RDMLib.Packages.Set.SetPIDPackage(p);
            }
            else
            {
                // Any other command class gives null, which the caller treats as nothing to queue.
                return null; 
            }
        }

        /// <summary>
        /// Parses one complete frame starting at index 0, or returns null if the frame is too
        /// short, its length byte disagrees with the array size, its checksum fails, or any index
        /// runs past the end.
        /// </summary>
        internal ReceivedPackage ParseBytes(byte[] data)
        {
            ReceivedPackage p = new ReceivedPackage();

            // Any exception, including one from a null array or from a ParameterDataLength
            // pointing beyond the frame, is swallowed and ends at the null return below.
            try
            {
                if (data.Length > 3)
                {

                    // Byte 2 is the message length, which counts every byte up to but not
                    // including the two checksum bytes.
                    p.MessageLength = data[2];

                    // Example: a reply with no parameter data has length 24 (0x18) and arrives as
                    // 26 bytes, with its checksum at indexes 24 and 25.
                    if (p.MessageLength + 2 == data.Length)
                    {
                        // Bytes 0 and 1 are only stored here; checkBufferForPackage has already
                        // matched them to 0xCC and 0x01 before calling.
                        p.startCode = data[0];
                        p.SubStartCode = data[1];
                        // UIDs are six bytes on the wire; copying them into the low six bytes of
                        // an eight-byte array leaves the top two bytes zero.
                        byte[] destinationBytes = new byte[8];
                        Array.Copy(data, 3, destinationBytes, 0, 6);
                        // BitConverter uses the machine's byte order, so on a little-endian
                        // machine the first wire byte becomes the least significant byte.
                        // WaitForPackageOfTypeFrom compares SourceUID against caller values, so
                        // those values must use the same order.
                        p.DestinationUID = BitConverter.ToUInt64(destinationBytes, 0);
                        byte[] sourceBytes = new byte[8];
                        Array.Copy(data, 9, sourceBytes, 0, 6);

                        p.SourceUID = BitConverter.ToUInt64(sourceBytes, 0);
                        // Bytes 15 to 19 hold the transaction number, the port id or response
                        // type, the message count and a big-endian sub-device number.
                        p.TransactionNumber = data[15];
                        p.PortID = data[16];
                        p.MessageCount = data[17];
                        // Example: bytes 0x00 0x01 give sub-device 1, while 0x00 0x00 is the root
                        // device.
                        p.SubDevice = (ushort)((data[18] << 8) + data[19]);

                        // Byte 20 is the command class, which picks the switch that ParsePackage
                        // uses.
                        p.MessageDataBlock.CommandClass = ((RDMEnums.RDM_CommandClass)(data[20]));

                        // The parameter ID is also big-endian. A value with no RDM_PID member
                        // still casts and then falls to the default cases in ParsePackage.
                        p.MessageDataBlock.ParameterID = ((RDMEnums.RDM_PID)((ushort)((data[21] << 8) + data[22])));
                        p.MessageDataBlock.ParameterDataLength = data[23];
                        // Bytes are appended to the existing ParameterData list; a length byte
                        // larger than the frame allows makes this throw and lands in the catch.
                        for (int i = 0; i < p.MessageDataBlock.ParameterDataLength; i++)
                        {
                            p.MessageDataBlock.ParameterData.Add(data[24 + i]);
                        }

                        // The checksum is the two bytes right after the parameter data, high byte
                        // first; given the length check above, these are the last two bytes of the
                        // array.
                        ushort receivedSum = (ushort)(data[24 + p.MessageDataBlock.ParameterDataLength] << 8 | data[24 + p.MessageDataBlock.ParameterDataLength + 1]);

                        ushort calculatedSum = 0;

                        // Sums every byte before the checksum, start code included, and the ushort
                        // wraps modulo 65536 to give the 16-bit additive checksum; a 26-byte frame
                        // sums indexes 0 to 23.
                        for (int i = 0; i < data.Length - 2; i++)
                        {
                            calculatedSum += data[i];
                        }

                        // A mismatch falls through to the null return without any message.
                        if (calculatedSum == receivedSum)
                        {
                            return p;
                        }
                    }
                    else
                    {
                        // Reached whenever byte 2 disagrees with the array size, whether the frame
                        // is short or has extra bytes.
                        Console.WriteLine("missing data in parse package!");
                    }
                }
            }
            catch (Exception)
            {

            }

            // Shared exit for short input, a length or checksum mismatch, and any exception.
            return null;
        }
    }
}
