/*
 * Presents a device's single iris channel as either a percentage from 0 to 100 or a named
 * IrisFunction. The getter maps a byte inside IrisRange with Map. Otherwise it returns the first
 * IrisFunction whose inclusive range holds the byte, or null. The setter maps a number or numeric
 * string back into IrisRange, or writes the middle of an IrisFunction's range.
 */
using EvdeDor.Models.Interfaces;
using EvdeDor.Structures;
using ELVABEXModels.Extensions;
using System;

namespace EvdeDor.Models.Groups
{
    public class Iris
    {
        private IIris device;

        public Iris(IIris dev)
        {
            this.device = dev;
        }

        public object IrisValue
        {
            get
            {
                byte gobo = device.Device.GetChannel(device.IrisChannel);

                if (gobo >= device.IrisRange.Item1 && gobo <= device.IrisRange.Item2)
                {
                    return ((double)gobo).Map(device.IrisRange.Item1, device.IrisRange.Item2, 0, 100);
                }
                else
                {
                    foreach (var goboFunction in device.IrisFunctions)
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
                // IrisFunction is not IConvertible, so only one branch can run, and a null value
                // writes nothing.
                if (value is IConvertible)
                {
                    // Strings are parsed with en-US rules, so "42.5" is accepted; the (byte) cast
                    // drops the fraction.
                    var temp = ((IConvertible)value).ToDouble(new System.Globalization.CultureInfo("EN-US")).Map(0, 100, device.IrisRange.Item1, device.IrisRange.Item2);

                    device.Device.SetChannel(device.IrisChannel, (byte)temp);
                }
                if (value is IrisFunction)
                {
                    var val = value as IrisFunction;

                    // (0, 15) gives 0 + 7.5, written as 7.
                    device.Device.SetChannel(device.IrisChannel, (byte)(val.Range.Item1 + ((val.Range.Item2 - val.Range.Item1) / 2.0f)));
                }
            }
        }
    }
    public class IrisFunction
    {
        public string Name { get; set; }
        public (byte, byte) Range { get; set; }
    }
}
