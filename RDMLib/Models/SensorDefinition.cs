/*
 * Decodes a sensor definition from a raw byte array, doing the work on every property access
 * rather than once up front. Byte 0 is the sensor id; bytes 1 to 3 are the type, unit and prefix
 * codes; bytes 4 to 11 hold four big-endian 16-bit ranges; byte 12 holds support flags; and the
 * ASCII description starts at byte 13. GetMappedValue uses the decoded Prefix to turn a raw
 * reading into a scaled number.
 */
using System;
using System.Linq;
using System.Text;

namespace RDMLib.Models
{
    public class SensorDefinition
    {
        /// <summary>
        /// Holds the array passed in, not a copy of it, so later changes by the caller show up in
        /// every property. Reading the fixed fields needs at least 13 bytes.
        /// </summary>
        private byte[] data;

        public byte SensorId => data[0];
        public SensorType Type => (SensorType) data[1];
        public SensorUnit Unit => (SensorUnit) data[2];
        public SensorPrefix Prefix => (SensorPrefix) data[3];
        /// <summary>
        /// Each range value reverses its two big-endian bytes before BitConverter reads them. For
        /// example, bytes FF 38 become 38 FF, which reads as 0xFF38, or -200.
        /// </summary>
        public short RangeMinimun => BitConverter.ToInt16(data.Skip(4).Take(2).Reverse().ToArray(), 0);
        public short RangeMaximum => BitConverter.ToInt16(data.Skip(6).Take(2).Reverse().ToArray(), 0);
        public short NormalMinimun => BitConverter.ToInt16(data.Skip(8).Take(2).Reverse().ToArray(), 0);
        public short NormalMaximum => BitConverter.ToInt16(data.Skip(10).Take(2).Reverse().ToArray(), 0);
        /// <summary>
        /// Bit 0 marks recorded-value support and bit 1 marks low/high support. A flags byte of
        /// 0x03 sets both.
        /// </summary>
        public bool IsRecordedValueSupported => ((data[12] & 0x01) > 0);
        public bool IsLowHighValuesSupported => ((data[12] & 0x02) > 0);
        /// <summary>
        /// Everything after the flags byte is the description, so an array of exactly 13 bytes
        /// gives an empty string.
        /// </summary>
        public string Description => Encoding.ASCII.GetString(data.Skip(13).ToArray());

        /// <summary>
        /// No length check is done here; a short array only fails when a property reads past its
        /// end.
        /// </summary>
        public SensorDefinition(byte[] incommingData)
        {
            data = incommingData;
        }
        /// <summary>
        /// Multiplies the raw reading in double by the power of ten that Prefix selects, then
        /// narrows the result to float. For example, PREFIX_DECI with a raw value of 253 gives
        /// 25.3, and PREFIX_KILO with 5 gives 5000.
        /// </summary>
        public float GetMappedValue(short value)
        {
            switch (Prefix)
            {

                case SensorPrefix.PREFIX_NONE:
                    return value;
                case SensorPrefix.PREFIX_DECI:
                    return (float) (value * 0.1);
                case SensorPrefix.PREFIX_CENTI:
                    return (float) (value * 0.01);
                case SensorPrefix.PREFIX_MILLI:
                    return (float) (value * 0.001);
                case SensorPrefix.PREFIX_MICRO:
                    return (float) (value * 0.000001);
                case SensorPrefix.PREFIX_NANO:
                    return (float) (value * 0.000000001);
                case SensorPrefix.PREFIX_PICO:
                    return (float) (value * 0.000000000001);
                case SensorPrefix.PREFIX_FEMPTO:
                    return (float) (value * 0.000000000000001);
                case SensorPrefix.PREFIX_ATTO:
                    return (float) (value * 0.000000000000000001);
                case SensorPrefix.PREFIX_ZEPTO:
                    return (float) (value * 0.000000000000000000001);
                case SensorPrefix.PREFIX_YOCTO:
                    return (float) (value * 0.000000000000000000000001);
                case SensorPrefix.PREFIX_DECA:
                    return (float) (value * 10d);
                case SensorPrefix.PREFIX_HECTO:
                    return (float) (value * 100d);
                case SensorPrefix.PREFIX_KILO:
                    return (float) (value * 1000d);
                case SensorPrefix.PREFIX_MEGA:
                    return (float) (value * 1000000d);
                case SensorPrefix.PREFIX_GIGA:
                    return (float) (value * 1000000000d);
                case SensorPrefix.PREFIX_TERRA:
                    return (float) (value * 1000000000000d);
                case SensorPrefix.PREFIX_PETA:
                    return (float) (value * 1000000000000000d);
                case SensorPrefix.PREFIX_EXA:
                    return (float) (value * 1000000000000000000d);
                case SensorPrefix.PREFIX_ZETTA:
                    return (float) (value * 1000000000000000000000d);
                case SensorPrefix.PREFIX_YOTTA:
                    return (float) (value * 1000000000000000000000000d);
                // Any prefix code without a case returns the raw value unscaled.
                default:
                    return value;
            }
        }
        /// <summary>
        /// Codes 0x01 to 0x0A are the sub-unit prefixes and the multipliers start at 0x11. Codes in
        /// the gap between them are not members, so they fall through to the default case in
        /// GetMappedValue.
        /// </summary>
        public enum SensorPrefix
        {
            PREFIX_NONE = 0x00,
            PREFIX_DECI = 0x01,
            PREFIX_CENTI = 0x02,
            PREFIX_MILLI = 0x03,
            PREFIX_MICRO = 0x04,
            PREFIX_NANO = 0x05,
            PREFIX_PICO = 0x06,
            PREFIX_FEMPTO = 0x07,
            PREFIX_ATTO = 0x08,
            PREFIX_ZEPTO = 0x09,
            PREFIX_YOCTO = 0x0A,
            PREFIX_DECA = 0x11,
            PREFIX_HECTO = 0x12,
            PREFIX_KILO = 0x13,
            PREFIX_MEGA = 0x14,
            PREFIX_GIGA = 0x15,
            PREFIX_TERRA = 0x16,
            PREFIX_PETA = 0x17,
            PREFIX_EXA = 0x18,
            PREFIX_ZETTA = 0x19,
            PREFIX_YOTTA = 0x1A,
        }

        /// <summary>
        /// Type casts the raw byte straight to this enum, so a code that is not listed still yields
        /// an unnamed value.
        /// </summary>
        public enum SensorType
        {
            SENS_TEMPERATURE = 0x00,
            SENS_VOLTAGE = 0x01,
            SENS_CURRENT = 0x02,
            SENS_FREQUENCY = 0x03,
            SENS_RESISTANCE = 0x04,
            SENS_POWER = 0x05,
            SENS_MASS = 0x06,
            SENS_LENGTH = 0x07,
            SENS_AREA = 0x08,
            SENS_VOLUME = 0x09,
            SENS_DENSITY = 0x0A,
            SENS_VELOCITY = 0x0B,
            SENS_ACCELERATION = 0x0C,
            SENS_FORCE = 0x0D,
            SENS_ENERGY = 0x0E,
            SENS_PRESSURE = 0x0F,
            SENS_TIME = 0x10,
            SENS_ANGLE = 0x11,
            SENS_POSITION_X = 0x12,
            SENS_POSITION_Y = 0x13,
            SENS_POSITION_Z = 0x14,
            SENS_ANGULAR_VELOCITY = 0x15,
            SENS_LUMINOUS_INTENSITY = 0x16,
            SENS_LUMINOUS_FLUX = 0x17,
            SENS_ILLUMINANCE = 0x18,
            SENS_CHROMINANCE_RED = 0x19,
            SENS_CHROMINANCE_GREEN = 0x1A,
            SENS_CHROMINANCE_BLUE = 0x1B,
            SENS_CONTACTS = 0x1C,
            SENS_MEMORY = 0x1D,
            SENS_ITEMS = 0x1E,
            SENS_HUMIDITY = 0x1F,
            SENS_COUNTER_16BIT = 0x20,
            SENS_OTHER = 0x7F,
        }

        /// <summary>
        /// Unit casts its byte the same way, with no check against the listed codes.
        /// </summary>
        public enum SensorUnit
        {
            UNITS_NONE = 0x00,
            UNITS_CENTIGRADE = 0x01,
            UNITS_VOLTS_DC = 0x02,
            UNITS_VOLTS_AC_PEAK = 0x03,
            UNITS_VOLTS_AC_RMS = 0x04,
            UNITS_AMPERE_DC = 0x05,
            UNITS_AMPERE_AC_PEAK = 0x06,
            UNITS_AMPERE_AC_RMS = 0x07,
            UNITS_HERTZ = 0x08,
            UNITS_OHM = 0x09,
            UNITS_WATT = 0x0A,
            UNITS_KILOGRAM = 0x0B, //mass kg
            UNITS_METERS = 0x0C, //length
            UNITS_METERS_SQUARED = 0x0D,  //area
            UNITS_METERS_CUBED = 0x0E,  //volume
            UNITS_KILOGRAM_MES_PER_METER_CUBED = 0x0F, //density
            UNITS_METERS_PER_SECOND = 0x10, //velocity
            UNITS_METERS_PER_SECOND_SQUARED = 0x11, //accel m/s²
            UNITS_NEWTON = 0x12, //force
            UNITS_JOULE = 0x13,
            UNITS_PASCAL = 0x14, //pressure
            UNITS_SECOND = 0x15,
            UNITS_DEGREE = 0x16,
            UNITS_STERADIAN = 0x17,
            UNITS_CANDELA = 0x18,
            UNITS_LUMEN = 0x19,
            UNITS_LUX = 0x1A,
            UNITS_IRE = 0x1B, //Institute of Radio Engineers
            UNITS_BYTE = 0x1C,
        }
    }
}
