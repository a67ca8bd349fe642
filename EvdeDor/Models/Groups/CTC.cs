using System;
using System.Globalization;
using EvdeDor.Models.Interfaces;
using ELVABEXModels.Extensions;

namespace EvdeDor.Models.Groups
{
    internal class CTC
    {
        ICTC device;

        public CTC(ICTC dev)
        {
            device = dev;
        }

        /// <summary>
        /// Returns a double percentage when the channel is in CTCRange, the matching CTCFunction
        /// when it is in a function range, otherwise null.
        /// </summary>
        public object CTCValue
        {
            get
            {
                byte cval = device.Device.GetChannel(device.CTCChannel);
                // CTCRange is checked before the function ranges, so any overlap goes to the
                // percentage.
                if (cval >= device.CTCRange.Item1 && cval <= device.CTCRange.Item2)
                {
                    return ExtensionMap.Map(cval, device.CTCRange.Item1, device.CTCRange.Item2, 0.0, 100.0);
                }
                else
                {
                    foreach (CTCFunction ctcFunction in device.CTCFunctions)
                    {
                        if (cval >= ctcFunction.Range.Item1 && cval <= ctcFunction.Range.Item2)
                        {
                            return ctcFunction;
                        }
                    }
                }
                return null;
            }
            set
            {
                // Any new value ends a fade still running from an earlier one.
                fadeTimer?.Dispose();
                // Numeric values are mapped from 0-100 into CTCRange, and the conversion uses a
                // fixed culture so that it does not depend on locale.
                if (value is IConvertible)
                {
                    byte newCVal = (byte)ExtensionMap.Map(((IConvertible)value).ToDouble(new CultureInfo("EN-US")), 0, 100, device.CTCRange.Item1, device.CTCRange.Item2);
                    device.Device.SetChannel(device.CTCChannel, newCVal);
                }
                if (value is CTCFunction)
                {
                    CTCFunction function = value as CTCFunction;
                    // Writes the midpoint of the function's range, so range 10-20 writes 15, and
                    // the getter maps it back to that function.
                    device.Device.SetChannel(device.CTCChannel, (byte)(function.Range.Item1 + (function.Range.Item2 - function.Range.Item1) / 2f));
                }
                if (value is CTCFadingFunction)
                {
                    CTCFadingFunction fadingFunction = value as CTCFadingFunction;
                    fading = fadingFunction;
                    fadingFunction.fadingValues = new CTCFadingFunction.FadingValues()
                    {
                        StartValue = fadingFunction.Range.Item1,
                        EndValue = fadingFunction.Range.Item2,
                        StepSize = (float)((fadingFunction.Range.Item2 - fadingFunction.Range.Item1) / (fadingFunction.DurationSeconds / (FadingUpdateRatems / 1000.0))),
                        CurrentStep = 0
                    };
                    fadeTimer = new System.Timers.Timer(FadingUpdateRatems);
                    fadeTimer.Elapsed += OnTimedEvent;
                    fadeTimer.AutoReset = true;
                    fadeTimer.Enabled = true;
            }
        }
        }
        private System.Timers.Timer fadeTimer;
        private CTCFadingFunction fading;
        int FadingUpdateRatems = 100;
        private void OnTimedEvent(Object source, System.Timers.ElapsedEventArgs e)
        {

            // The fade assigned last; each tick steps on from its start and ends on its end value.
            CTCFadingFunction fade = fading;
            byte level = (byte)Math.Min(fade.fadingValues.StartValue + fade.fadingValues.CurrentStep, fade.fadingValues.EndValue);
            fade.fadingValues.CurrentStep += fade.fadingValues.StepSize;
            device.Device.SetChannel(device.CTCChannel, level);
            System.Console.Write(level);
            if (level >= fade.fadingValues.EndValue)
            {
                fadeTimer.Stop();
            }
        }
    }
    /// <summary>
    /// Class that holds the value of a color temperate channel function. Name aswell as min & max range of the function.
    /// </summary>
    public class CTCFunction
    {
        /// <summary>
        /// Name of the color temperature function.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Min and Max value for the function
        /// </summary>
        public (byte, byte) Range { get; set; }

    }
    /// <summary>
    /// Class that holds min and max value for the CTC range including duration time.
    /// </summary>
    public class CTCFadingFunction : CTCFunction
    {
        /// <summary>
        /// Duration of the CTC fading in Seconds.
        /// </summary>
        public int DurationSeconds { get; set; }
        public FadingValues fadingValues { get; set; }
        public class FadingValues
        {
            public int StartValue { get; set; }
            public int EndValue { get; set; }
            public float CurrentStep { get; set; }

            public float StepSize { get; set; }
        }
    }
}
