/*
 * Presents a device's single frost channel as either a percentage from 0 to 100 or a named
 * FrostFunction. The getter reads the channel byte. If the byte lies inside FrostRange, the getter
 * maps it with Map. Otherwise it returns the first FrostFunction whose inclusive range holds the
 * byte, or null. The setter maps a number back into FrostRange, or writes the middle of a
 * FrostFunction's range.
 */
using EvdeDor.Models.Interfaces;
using EvdeDor.Structures;
using ELVABEXModels.Extensions;
using System;

namespace EvdeDor.Models.Groups
{
    class Frost
    {
        private IFrost device;

        public Frost(IFrost dev)
        {
            this.device = dev;
        }

        public object FrostValue
        {
            get
            {
                byte gobo = device.Device.GetChannel(device.FrostChannel);

                if (gobo >= device.FrostRange.Item1 && gobo <= device.FrostRange.Item2)
                {
                    return ((double)gobo).Map(device.FrostRange.Item1, device.FrostRange.Item2, 0, 100);
                }
                else
                {
                    foreach (var goboFunction in device.FrostFunctions)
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
                // FrostFunction is not IConvertible, so at most one branch runs, and a null value
                // writes nothing.
                if (value is IConvertible)
                {
                    var temp = ((IConvertible)value).ToDouble(new System.Globalization.CultureInfo("EN-US")).Map(0, 100, device.FrostRange.Item1, device.FrostRange.Item2);

                    device.Device.SetChannel(device.FrostChannel, (byte)temp);
                }
                if (value is FrostFunction)
                {
                    var val = value as FrostFunction;

                    // Writes the range midpoint, truncated: (10, 21) gives 10 + 5.5 = 15.5,
                    // written as 15.
                    device.Device.SetChannel(device.FrostChannel, (byte)(val.Range.Item1 + ((val.Range.Item2 - val.Range.Item1)/2.0f)));
                }
            }
        }
    }

    public class FrostFunction
    { 
        public string Name { get; set; }
        public (byte, byte) Range { get; set; }
    }
}
