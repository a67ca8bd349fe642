/*
 * Presents a device's gobo index as either a percentage from 0 to 100 or a named
 * GoboIndexFunction. In 8-bit mode it uses one channel, and in 16-bit mode it uses two. The getter
 * builds the raw value and maps it with Map when it lies inside GoboIndexRange. Otherwise it
 * returns the first function whose inclusive range holds the value, or null. The setter reverses
 * this: a number or numeric string is mapped into GoboIndexRange, and a function is written as the
 * middle of its range.
 */
using EvdeDor.Models.Interfaces;
using ELVABEXModels.Extensions;
using System;
using System.Text;

namespace EvdeDor.Models.Groups
{
    public class GoboIndex
    {
        private IGoboIndex device;

        public GoboIndex(IGoboIndex dev)
        {
            this.device = dev;
        }

        public object GoboIndexValue
        {
            get
            {
                switch (device.GoboIndexResolution)
                {
                    case GoboIndexResolutionEnum.bit8:
                        {
                            byte gobo = device.Device.GetChannel(device.GoboIndexChannel[0]);

                            if (gobo >= device.GoboIndexRange.Item1 && gobo <= device.GoboIndexRange.Item2)
                            {
                                return ((double)gobo).Map(device.GoboIndexRange.Item1, device.GoboIndexRange.Item2, 0, 100);
                            }
                            else
                            {
                                foreach (var goboFunction in device.GoboIndexFunctions)
                                {
                                    if (gobo >= goboFunction.Range.Item1 && gobo <= goboFunction.Range.Item2)
                                    {
                                        return goboFunction;
                                    }
                                }
                            }
                            // A value outside the range with no matching function falls through to
                            // return null.
                            break;
                        }
                    // Handles bit16 and any enum value other than bit8.
                    default:
                        {
                            // BitConverter uses machine byte order. On a little-endian machine,
                            // bytes[0] is the low byte, so channel 1 is low and channel 0 is high:
                            // 0x12 on channel 0 and 0x34 on channel 1 give 0x1234.
                            var bytes = new byte[] { device.Device.GetChannel(device.GoboIndexChannel[1]), device.Device.GetChannel(device.GoboIndexChannel[0]) };

                            var gobo = BitConverter.ToUInt16(bytes, 0);

                            if (gobo >= device.GoboIndexRange.Item1 && gobo <= device.GoboIndexRange.Item2)
                            {
                                return ((double)gobo).Map(device.GoboIndexRange.Item1, device.GoboIndexRange.Item2, 0, 100);
                            }
                            else
                            {
                                foreach (var goboFunction in device.GoboIndexFunctions)
                                {
                                    if (gobo >= goboFunction.Range.Item1 && gobo <= goboFunction.Range.Item2)
                                    {
                                        return goboFunction;
                                    }
                                }
                            }
                            break;
                        }
                }

                return null;
            }
            set
            {
                if (value is IConvertible)
                {
                    var temp = (ushort)((IConvertible)value).ToDouble(new System.Globalization.CultureInfo("EN-US")).Map(0, 100, device.GoboIndexRange.Item1, device.GoboIndexRange.Item2);

                    if (device.GoboIndexResolution == Models.Interfaces.GoboIndexResolutionEnum.bit8)
                    {
                        // Keeps only the low 8 bits of temp, so in 8-bit mode the range bounds
                        // need to lie within 0 to 255.
                        device.Device.SetChannel(device.GoboIndexChannel[0], (byte)temp);
                    }
                    else
                    {
                        // Mirrors the getter's byte order, so a written value reads back
                        // unchanged: on a little-endian machine, 0x1234 puts 0x12 on channel 0 and
                        // 0x34 on channel 1.
                        device.Device.SetChannel(device.GoboIndexChannel[0], BitConverter.GetBytes(temp)[1]);
                        device.Device.SetChannel(device.GoboIndexChannel[1], BitConverter.GetBytes(temp)[0]);
                    }
                }
                if(value is GoboIndexFunction)
                {
                    var val = value as GoboIndexFunction;

                    if (device.GoboIndexResolution == Models.Interfaces.GoboIndexResolutionEnum.bit8)
                    {
                        device.Device.SetChannel(device.GoboIndexChannel[0], (byte)(val.Range.Item1 + ((val.Range.Item2 - val.Range.Item1) / 2.0f)));
                    }
                    else
                    {
                        // Midpoint in float, truncated: (1000, 2001) gives 1000 + 500.5, written
                        // as 1500.
                        var temp = (ushort)(val.Range.Item1 + ((val.Range.Item2 - val.Range.Item1) / 2.0f));

                        device.Device.SetChannel(device.GoboIndexChannel[0], BitConverter.GetBytes(temp)[1]);
                        device.Device.SetChannel(device.GoboIndexChannel[1], BitConverter.GetBytes(temp)[0]);
                    }
                }
            }
        }
    }

    public class GoboIndexFunction
    {
        public string Name { get; set; }
        public (ushort, ushort) Range { get; set; }
    }
}
