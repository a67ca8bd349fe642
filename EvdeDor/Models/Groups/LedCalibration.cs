/*
 * Moves per-pixel LED calibration values between the fixture and the device's LedCalibrationTypes,
 * one calibration type at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RDMLib.Packages.Get;
using EvdeDor.Models.Interfaces;

namespace EvdeDor.Models.Groups
{
    class LedCalibration
    {
        ILedCalibration dev;
        


        public LedCalibration(ILedCalibration device)
        {
            this.dev = device;

        }

        public bool GetLedCalibration()
        {
            foreach (var calibrationType in dev.LedCalibrationTypes)
            {
                RDMLib.Packages.Get.GetLedCalibrationPackage package = new RDMLib.Packages.Get.GetLedCalibrationPackage(dev.Device.RDMDevice.UID, calibrationType.Type);
                // Uses the arguments 1000 and 5, rather than the 200 and 10 used by the other
                // reads in these files.
                RDMLib.Packages.Get.GetLedCalibrationPackage response = RDMLib.RDMLib.Writer.SendAndRecievePackage<RDMLib.Packages.Get.GetLedCalibrationPackage>(package, 1000, 5);


                // A missing reply (null), or more values than Pixels holds, throws here, and the
                // method returns false at that type; types handled before it keep their new
                // values.
                try
                {
                    // Only the first NumberOfValues pixels are written; any further pixels keep
                    // their old values.
                    for (int i = 0; i < response.NumberOfValues; i++)
                    {
                        calibrationType.Pixels[i].Value = response.Values[i];
                    }

                }
                catch (Exception)
                {
                    return false;
                }

            }
            return true;

        }

        /// <summary>
        /// Sends every pixel value of each type as a full list. It stops with false at the first
        /// type that gets no reply, after the earlier types have already been written.
        /// </summary>
        public bool SaveLedCalibration()
        {

            foreach (var calibrationType in dev.LedCalibrationTypes)
            {
                List<ushort> values = calibrationType.Pixels.Select(o => o.Value).ToList();
                RDMLib.Packages.Set.SetLedCalibrationPackage package = new RDMLib.Packages.Set.SetLedCalibrationPackage(dev.Device.RDMDevice.UID, calibrationType.Type, values);

                RDMLib.Packages.Set.SetLedCalibrationPackage response = RDMLib.RDMLib.Writer.SendAndRecievePackage<RDMLib.Packages.Set.SetLedCalibrationPackage>(package, 1000, 5);

                if (response == null)
                {
                    return false;
                }

            }
            return true;

        }
    }


}
