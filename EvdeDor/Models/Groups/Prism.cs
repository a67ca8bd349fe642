/*
 * Presents a device's single prism channel as either a percentage from 0 to 100 or a named
 * PrismFunction. The getter maps a byte inside PrismRange with Map. Otherwise it returns the first
 * PrismFunction whose inclusive range holds the byte, or null if none does. The setter maps a
 * number back into PrismRange, or writes the middle of a PrismFunction's range.
 */
using EvdeDor.Models.Interfaces;
using EvdeDor.Structures;
using ELVABEXModels.Extensions;
using System;

namespace EvdeDor.Models.Groups
{
    class Prism
    {
        private IPrism device;

        public Prism(IPrism dev)
        {
            this.device = dev;
        }

        public object PrismValue
        {
            get
            {
                byte gobo = device.Device.GetChannel(device.PrismChannel);

                if (gobo >= device.PrismRange.Item1 && gobo <= device.PrismRange.Item2)
                {
                    return ((double)gobo).Map(device.PrismRange.Item1, device.PrismRange.Item2, 0, 100);
                }
                else
                {
                    foreach (var goboFunction in device.PrismFunctions)
                    {
                        if (gobo >= goboFunction.Range.Item1 && gobo <= goboFunction.Range.Item2)
                        {
                            return goboFunction;
                        }
                    }
                }

                return null;
            }
            set
            {
                if (value is IConvertible)
                {
                    // Strings are parsed with en-US rules, and non-numeric text throws
                    // FormatException; the (byte) cast drops the fraction.
                    var temp = ((IConvertible)value).ToDouble(new System.Globalization.CultureInfo("EN-US")).Map(0, 100, device.PrismRange.Item1, device.PrismRange.Item2);

                    device.Device.SetChannel(device.PrismChannel, (byte)temp);
                }
                if (value is PrismFunction)
                {
                    var val = value as PrismFunction;

                    // (32, 63) gives 32 + 15.5, written as 47.
                    device.Device.SetChannel(device.PrismChannel, (byte)(val.Range.Item1 + ((val.Range.Item2 - val.Range.Item1) / 2.0f)));
                }
            }
        }
    }
    public class PrismFunction
    {
        public string Name { get; set; }
        public (byte, byte) Range { get; set; }
    }
}
