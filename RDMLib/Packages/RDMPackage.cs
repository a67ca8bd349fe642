/*
 * Defines the common header of an RDM message and turns it, with a parameter block supplied by a
 * subclass, into a byte frame. Subclasses provide MessageDataBlock. GetBytes writes the header and
 * that block in wire order, patches in the length byte once the body is complete, and appends a
 * 16-bit additive checksum. The nested enums supply the command-class, parameter-ID and
 * response-type codes that the blocks carry. A package can be built empty, for a destination UID,
 * or from a ReceivedPackage whose header fields it copies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace RDMLib.Packages
{
    public abstract class RDMPackage : Package
    {

        /// <summary>
        /// Filled only from a received package; GetBytes writes the constant 0xCC and does not read
        /// this value.
        /// </summary>
        internal byte startCode
        {
            get; set;
        }

        /// <summary>
        /// Like startCode, this is filled only from a received package; the outgoing frame uses the
        /// constant 0x01.
        /// </summary>
        internal byte SubStartCode
        {
            get; set;
        }

        /// <summary>
        /// GetBytes recomputes the outgoing length from the frame size, so this value is not used
        /// when serializing.
        /// </summary>
        internal byte MessageLength
        {
            get; set;
        }

        internal ulong DestinationUID
        {
            get; set;
        }

        /// <summary>
        /// Set only from a received package; GetBytes writes six fixed bytes in the source position
        /// and does not read this value.
        /// </summary>
        internal ulong SourceUID
        {
            get; set;
        }

        /// <summary>
        /// Each GetBytes call overwrites this with the id passed in, so after serializing it holds
        /// the last transaction number sent.
        /// </summary>
        internal byte TransactionNumber
        {
            get; set;
        }

        internal byte PortID
        {
            get; set;
        }

        internal byte MessageCount
        {
            get; set;
        }

        internal ushort SubDevice
        {
            get; set;
        }

        /// <summary>
        /// Each concrete package supplies its command class, parameter ID, length byte and data
        /// through this block. GetBytes calls the getter once for each field it writes.
        /// </summary>
        abstract internal MessageDataBlock MessageDataBlock
        {
            get;
        }

        /// <summary>
        /// Copied from a received package; GetBytes computes its own checksum and neither reads nor
        /// updates this property.
        /// </summary>
        internal ushort CheckSum
        {
            get; set;
        }

        public RDMPackage() : base(PackageType.RDM)
        {
        }

        /// <summary>
        /// Only the destination is set; the other header values stay at zero until GetBytes fills
        /// TransactionNumber.
        /// </summary>
        public RDMPackage(ulong destination) : base(PackageType.RDM)
        {
            DestinationUID = destination;
        }

        /// <summary>
        /// Copies the header fields but not the parameter block; the Set packages take
        /// p.MessageDataBlock themselves.
        /// </summary>
        protected RDMPackage(ReceivedPackage p) : base(PackageType.RDM)
        {
            startCode = p.startCode;
            SubStartCode = p.SubStartCode;
            MessageLength = p.MessageLength;
            DestinationUID = p.DestinationUID;
            SourceUID = p.SourceUID;
            TransactionNumber = p.TransactionNumber;
            PortID = p.PortID;
            MessageCount = p.MessageCount;
            SubDevice = p.SubDevice;
            CheckSum = p.CheckSum;
        }

        /// <summary>
        /// Builds the frame in this order: start code, sub-start code, length placeholder,
        /// destination, source, transaction, port, message count, sub-device, command class, PID,
        /// PDL, data, checksum. The id is stored first so the frame and the property agree.
        /// </summary>
        internal override byte[] GetBytes(byte transactionId)
        {
            TransactionNumber = transactionId;

            List<byte> messageReturn = new List<byte>();
            byte[] destinationDevice = BitConverter.GetBytes(DestinationUID);

            // 0xCC and 0x01 are the E1.20 RDM start code and sub-start code; the 0x00 at index 2
            // is a placeholder that is patched once the frame length is known.
            messageReturn.Add(0xCC);
            messageReturn.Add(0x01);
            messageReturn.Add(0x00);

            // BitConverter uses host byte order, so on little-endian hosts these are the six
            // low-order bytes of the UID, least significant first; the top two bytes of the ulong
            // are dropped.
            messageReturn.AddRange(destinationDevice.Take(6).ToArray());

            // Six constant bytes fill the source UID position.
            messageReturn.Add(0x00);
            messageReturn.Add(0x00);
            messageReturn.Add(0x00);
            messageReturn.Add(0x00);
            messageReturn.Add(0x00);
            messageReturn.Add(0x01);

            messageReturn.Add(TransactionNumber);
            messageReturn.Add(PortID);
            messageReturn.Add(MessageCount);

            // Sub-device goes out high byte first, and the PID below is split the same way, so
            // E120_DEVICE_INFO (0x0060) is written as 0x00, 0x60.
            messageReturn.Add((byte)(SubDevice >> 8));
            messageReturn.Add((byte)SubDevice);

            messageReturn.Add((byte)MessageDataBlock.CommandClass);
            messageReturn.Add((byte)((ushort)MessageDataBlock.ParameterID >> 8));
            messageReturn.Add((byte)MessageDataBlock.ParameterID);
            // The PDL byte comes from ParameterDataLength, while the loop writes every byte in
            // ParameterData; these are separate values that each package sets.
            messageReturn.Add(MessageDataBlock.ParameterDataLength);
            foreach(byte b in MessageDataBlock.ParameterData)
            {
                messageReturn.Add(b);
            }

            // The length counts every byte so far and excludes the two checksum bytes. With no
            // parameter data that is 24 (3 + 6 + 6 + 3 + 2 + 4); the cast keeps only the low 8
            // bits.
            messageReturn[2] = (byte)messageReturn.Count();

            // Sums every byte, including the start code and the length just patched, which must
            // therefore be written first.
            int checksum = messageReturn.Sum(x => x);

            // Only the low 16 bits of the sum are kept, high byte first: a sum of 0x0A3C gives
            // 0x0A, then 0x3C.
            messageReturn.Add((byte)(checksum >> 8));
            messageReturn.Add((byte)checksum);

            return messageReturn.ToArray();
        }
    }
}

namespace RDMLib
{
    public static partial class RDMEnums
    {
        /// <summary>
        /// Each response code is its request code plus one, e.g. GET 0x20 and GET response 0x21.
        /// </summary>
        internal enum RDM_CommandClass
        {
            DISCOVERY_COMMAND = 0x10,
            DISCOVERY_COMMAND_RESPONSE = 0x11,
            GET_COMMAND = 0x20,
            GET_COMMAND_RESPONSE = 0x21,
            SET_COMMAND = 0x30,
            SET_COMMAND_RESPONSE = 0x31,
        }

        /// <summary>
        /// PID values are 16-bit, and GetBytes serializes them high byte first.
        /// </summary>
        internal enum RDM_PID
        {
            E120_DISC_UNIQUE_BRANCH = 0x0001,
            E120_DISC_MUTE = 0x0002,
            E120_DISC_UN_MUTE = 0x0003,

            E120_PROXIED_DEVICES = 0x0010,
            E120_PROXIED_DEVICE_COUNT = 0x0011,
            E120_COMMS_STATUS = 0x0015,

            E120_QUEUED_MESSAGE = 0x0020,
            E120_STATUS_MESSAGES = 0x0030,
            E120_STATUS_ID_DESCRIPTION = 0x0031,
            E120_CLEAR_STATUS_ID = 0x0032,
            E120_SUB_DEVICE_STATUS_REPORT_THRESHOLD = 0x0033,

            E120_SUPPORTED_PARAMETERS = 0x0050,
            E120_PARAMETER_DESCRIPTION = 0x0051,

            E120_DEVICE_INFO = 0x0060,
            E120_PRODUCT_DETAIL_ID_LIST = 0x0070,
            E120_DEVICE_MODEL_DESCRIPTION = 0x0080,
            E120_MANUFACTURER_LABEL = 0x0081,
            E120_DEVICE_LABEL = 0x0082,
            E120_FACTORY_DEFAULTS = 0x0090,
            E120_LANGUAGE_CAPABILITIES = 0x00A0,
            E120_LANGUAGE = 0x00B0,
            E120_SOFTWARE_VERSION_LABEL = 0x00C0,
            E120_BOOT_SOFTWARE_VERSION_ID = 0x00C1,
            E120_BOOT_SOFTWARE_VERSION_LABEL = 0x00C2,

            E120_DMX_PERSONALITY = 0x00E0,
            E120_DMX_PERSONALITY_DESCRIPTION = 0x00E1,
            E120_DMX_START_ADDRESS = 0x00F0,
            E137_1_DMX_BLOCK_ADDRESS = 0x0140,
            E137_1_DMX_FAIL_MODE = 0x0141,
            E137_1_DMX_STARTUP_MODE = 0x0142,

            E120_SLOT_INFO = 0x0120,
            E120_SLOT_DESCRIPTION = 0x0121,
            E120_DEFAULT_SLOT_VALUE = 0x0122,

            E120_SENSOR_DEFINITION = 0x0200,
            E120_SENSOR_VALUE = 0x0201,
            E120_RECORD_SENSORS = 0x0202,

            E137_1_DIMMER_INFO = 0x0340,
            E137_1_MINIMUM_LEVEL = 0x0341,
            E137_1_MAXIMUM_LEVEL = 0x0342,
            E137_1_CURVE = 0x0343,
            E137_1_CURVE_DESCRIPTION = 0x0344,
            E137_1_OUTPUT_RESPONSE_TIME = 0x0345,
            E137_1_OUTPUT_RESPONSE_TIME_DESCRIPTION = 0x0346,
            E137_1_MODULATION_FREQUENCY = 0x0347,
            E137_1_MODULATION_FREQUENCY_DESCRIPTION = 0x0348,

            E120_DEVICE_HOURS = 0x0400,
            E120_LAMP_HOURS = 0x0401,
            E120_LAMP_STRIKES = 0x0402,
            E120_LAMP_STATE = 0x0403,
            E120_LAMP_ON_MODE = 0x0404,
            E120_DEVICE_POWER_CYCLES = 0x0405,

            E137_1_BURN_IN = 0x0440,

            E120_DISPLAY_INVERT = 0x0500,
            E120_DISPLAY_LEVEL = 0x0501,

            E120_PAN_INVERT = 0x0600,
            E120_TILT_INVERT = 0x0601,
            E120_PAN_TILT_SWAP = 0x0602,
            E120_REAL_TIME_CLOCK = 0x0603,

            E137_1_LOCK_PIN = 0x0640,
            E137_1_LOCK_STATE = 0x0641,
            E137_1_LOCK_STATE_DESCRIPTION = 0x0642,

            E120_IDENTIFY_DEVICE = 0x1000,
            E120_RESET_DEVICE = 0x1001,

            E120_POWER_STATE = 0x1010,
            E120_PERFORM_SELFTEST = 0x1020,
            E120_SELF_TEST_DESCRIPTION = 0x1021,

            E120_CAPTURE_PRESET = 0x1030,
            E120_PRESET_PLAYBACK = 0x1031,

            E137_1_IDENTIFY_MODE = 0x1040,
            E137_1_PRESET_INFO = 0x1041,
            E137_1_PRESET_STATUS = 0x1042,
            E137_1_PRESET_MERGEMODE = 0x1043,
            E137_1_POWER_ON_SELF_TEST = 0x1044,

            ELVABEX_SERIAL_NUMBER = 0x8060,
            ELVABEX_INTERNAL_LEDENGINE_REFRESH_RATE = 0x8620,
            ELVABEX_DIMMINGCURVE = 0x8623,
            ELVABEX_ENABLE_WHITE_CALIBRATION = 0x8624,
            ELVABEX_FAN_MODE = 0x8625,
            ELVABEX_CRMX_LOG_OUT = 0x8626,
            ELVABEX_BATTERY_EXTENSION = 0x8631,
            MAX_SMPS = 0x8632,
            ELVABEX_ENABLE_WIRELESS_DMX = 0x8633,
            ELVABEX_DMX_LOSS_FUNCTION = 0x8634,
            ELVABEX_DMX_STARTUP_FUNCTION = 0x8635,
            ELVABEX_SINGLE_ERROR_Messages = 0x8636,
            ELVABEX_DMX_BRIDGE_SETTING = 0x8637,
            ELVABEX_DMX_KEY_LOCK = 0x8638,
            ELVABEX_POI_LED = 0x8639,
            ELVABEX_POWER_LIMIT = 0x863a,
            ELVABEX_DMX_PRIOTIZATION = 0x863b,
            ELVABEX_HIGH_SPEED = 0x863c,
            ELVABEX_OPERATION_MODE = 0x863d,
            ELVABEX_FAN_CALIBRATION = 0x863e,
            ELVABEX_DARK_BOOT = 0x863f,
            ELVABEX_BASE_WHITE = 0x8640,
            ELVABEX_FREQ_MODE = 0x8641,
            ELVABEX_POWER_LIMIT_INFO = 0x8642,

            //ELVABEX Internal Parameters
            ELVABEX_INTERNAL_ERROR = 0xa100,
            ELVABEX_INTERNAL_EEPROM_ACCESS = 0xa101,
            ELVABEX_INTERNAL_SET_SERIAL = 0xa102,
            ELVABEX_INTERNAL_COLOR_CALIBRATION_DATA = 0xa103,
            ELVABEX_INTERNAL_SET_FAN_SPEED = 0xa104,
            ELVABEX_INTERNAL_MISC_CONTROL = 0xa105,
            ELVABEX_INTERNAL_UNIQ_CPUID = 0xa106,
            ELVABEX_INTERNAL_SET_RDM_ID = 0xa107,
            ELVABEX_INTERNAL_TEST_PIXEL = 0xa108,
            ELVABEX_INTERNAL_COLOR_CALIBRATION_DATE_LOC = 0xa109,
            ELVABEX_INTERNAL_C_V_W_READING = 0xa10A,
            ELVABEX_INTERNAL_COLOR_CALIBRATION_DATA_NO_SAVE = 0xA10b,
            ELVABEX_INTERNAL_SAVE_EEPROM = 0xa10c,
            ELVABEX_INTERNAL_OVERRIDE_FIXTURETYPE = 0xA10D,
            ELVABEX_INTERNAL_CALIBRATION_LEVELS = 0xA10E,
            ELVABEX_INTERNAL_EEPROM_MIRROR = 0xA10F,
            ELVABEX_INTERNAL_SENSOR_DEFENITION = 0xA110,
            ELVABEX_INTERNAL_SENSOR_VALUE = 0xA111,
            ELVABEX_INTERNAL_MODULE_CALIBRATIONDATA_STORE = 0xA113,
            ELVABEX_INTERNAL_RAM_LABEL = 0xA114,

            ELVABEX_INTERNAL_DEVICE_RESET_STATUS = 0xA115,
            ELVABEX_INTERNAL_DEVICE_STATUS_STRINGS = 0xA116,
            ELVABEX_SUPPORTED_PRIVATE_PID_LIST = 0xA139,
            ELVABEX_DMXREF_ABSOLUTE_SENSOR_CAPTURE = 0xa13C,
            ELVABEX_SIMPLE_FAN_CONTROL = 0xa131,
            ELVABEX_COLOR_PWM_OUTPUT_ARRAY = 0xa133,
            ELVABEX_INTERNAL_FIRMWARE_BUILD_CODE = 0xa117,
            ELVABEX_SIMPLE_ERROR_MESSAGES = 0xa132,
            ELVABEX_EFFECT_ADJUST_VALUE = 0xa13a,
            ELVABEX_INTERNAL_DEVICE_COUNTERS = 0xa13D,
            ELVABEX_RDM_Disable_CRMX = 0xa138,
            ELVABEX_RDM_CRMX_ANTENNA_OVERRIDE = 0xa145,
            ELVABEX_LED_DISPLAY_TEST = 0xa13f,
            ELVABEX_FIXTURETYPE_INFO = 0xa143,
            ELVABEX_BATTERY_CONFIGURATION = 0xa144,
            ELVABEX_BATTERY_BACKUP_CONFIGURATION = 0xa146,
            ELVABEX_MODULE_TEST = 0xa140,
            ELVABEX_MISC_INTERNAL_SETTINGS = 0xa141,
            ELVABEX_SET_Hours = 0xa14a,
            ELVABEX_QUICK_COLOR = 0xa14E,
            ELVABEX_DEBUG_PERSONALITY = 0xa14F,
            ELVABEX_LOGGING_DATA = 0xa150,
            ELVABEX_POWER_LIMIT_FIXED = 0xa151,
            ELVABEX_MAX_SMPS_PRIVATE = 0xa152

        }

        internal enum RDM_ResponseType
        {
            E120_RESPONSE_TYPE_ACK = 0x00,
            E120_RESPONSE_TYPE_ACK_TIMER = 0x01,
            E120_RESPONSE_TYPE_NACK_REASON = 0x02,
            E120_RESPONSE_TYPE_ACK_OVERFLOW = 0x03,
        }

    }
}
