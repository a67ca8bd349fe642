using static RDMLib.RDMLib;
using System;
using RDMLib;
using RDMLib.Packages.Get;
using RDMLib.Packages.Set;
using EvdeDor.Models.Interfaces;

namespace EvdeDor.Models.Groups
{
    internal class ColorCalibration
    {
        IColorCalibration iDev;

        public ColorCalibration(IColorCalibration dev) 
        {
            this.iDev = dev;
        }

        /// <summary>
        /// Retrieves a color calibration dataset for a pixel of a device. The device needs to be connected.
        /// </summary>
        /// <param name="pix">Color Calibration Pixel of the device</param>
        /// <returns>A dataset for the Color Calibration pixel.</returns>
        public ColorCalibrationDataSet GetColorCalibrationForPixel(ColorCalibrationPixel pix) 
        {
            // Pixel, colour and dataset are cast to byte, so ids above 255 wrap.
            GetColorCalibrationDataPackage request = new GetColorCalibrationDataPackage(iDev.Device.RDMDevice.UID, (byte)pix.Pixel, (byte)pix.Color, (byte)pix.Dataset);
            Writer.PushToQueue(request);
            // Waits up to one second for any reply of this type from the device; a reply to an
            // earlier request could be taken instead.
            GetColorCalibrationDataPackage reply = Reader.WaitForPackageOfTypeFrom<GetColorCalibrationDataPackage>(iDev.Device.RDMDevice.UID, TimeSpan.FromMilliseconds(1000));
            if (reply == null) 
            {
                // Null means no reply within the timeout; the caller decides whether to retry.
                return null;
            }
            // Identifying fields come from the request, not the reply; only X, Y, Z and Temp come
            // from the device.
            return new ColorCalibrationDataSet()
            {
                Name = pix.Name,
                Pixel = pix.Pixel,
                Dataset = pix.Dataset,
                Color = pix.Color,
                X = reply.X,
                Y = reply.Y,
                Z = reply.Z,
                Temp = reply.Temp
            };
        }
        /// <summary>
        /// Sends the given color calibration dataset to the device.
        /// Is verified to the best of its capabilities.
        /// </summary>
        /// <param name="dataset">The dataset to send to the device.</param>
        public void SetColorCalibration(ColorCalibrationDataSet dataset) 
        {
            SetColorCalibrationDataPackage package = new SetColorCalibrationDataPackage(iDev.Device.RDMDevice.UID, (byte)dataset.Pixel, (byte)dataset.Color, (byte)dataset.Dataset , dataset.X, dataset.Y, dataset.Z, dataset.Temp);
            // The result of the send is discarded, so a missing acknowledgement is not reported to
            // the caller.
            Writer.SendAndRecievePackage<SetColorCalibrationDataPackage>(package, 500);
        }

        /// <summary>
        /// Stores the current loaded color calibration data to the device.
        /// </summary>
        public void StoreColorCalibration() 
        {
            // The date is sent as year minus 2000, month and day in local time, with each part
            // stored as a byte.
            SetModuleCalibrationDataPackage package = new SetModuleCalibrationDataPackage(iDev.Device.RDMDevice.UID, 0, (byte)(DateTime.Now.Year - 2000), (byte)DateTime.Now.Month, (byte)DateTime.Now.Day, 8, "");
            Writer.SendAndRecievePackage<SetModuleCalibrationDataPackage>(package, 1000);
        }
    }
    /// <summary>
    /// Class for creating a color calibration pixel object.
    /// Holds the name, pixel id, color id, and dataset index.
    /// </summary>
    public class ColorCalibrationPixel 
    {
        /// <summary>
        /// Name of the color calibration pixel.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// The pixel id for the given color calibration pixel.
        /// </summary>
        public int Pixel { get; set; }
        /// <summary>
        /// The color id for the given color calibration pixel.
        /// </summary>
        public int Color { get; set; }
        /// <summary>
        /// The id of the dataset for the given color calibration pixel.
        /// </summary>
        public int Dataset { get; set; }
    }
    /// <summary>
    /// Class that holds the name, id indexes of dataset, color and dataset index. 
    /// As well as x, y, z and temp values of the dataset.
    /// </summary>
    public class ColorCalibrationDataSet 
    {
        /// <summary>
        /// Name of the color calibration set/pixel.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// The pixel id for the given color calibration set/pixel.
        /// </summary>
        public int Pixel { get; set; }
        /// <summary>
        /// The id of the color for the given color calibration set/pixel.
        /// </summary>
        public int Color { get; set; }
        /// <summary>
        /// The id of the dataset for the given color calibration set/pixel.
        /// </summary>
        public int Dataset { get; set; }
        /// <summary>
        /// X-value of the color calibration set.
        /// </summary>
        public float X { get; set; }
        /// <summary>
        /// Y-value of the color calibration set.
        /// </summary>
        public float Y { get; set; }
        /// <summary>
        /// Z-value of the color calibration set.
        /// </summary>
        public float Z { get; set; }
        /// <summary>
        /// Temperature value of the color calibration set.
        /// </summary>
        public byte Temp { get; set; }
    }

    /// <summary>
    /// Adds measured colour data, such as chromaticity and CCT, to a calibration dataset.
    /// </summary>
    public class ColorCalibrationDataSetExtended : ColorCalibrationDataSet 
    {
        public float x { get; set; }
        public float y { get; set; }
        public float Ev { get; set; }
        public float Dw { get; set; }
        public float RaAvg { get; set; }
        public float Pw { get; set; }
        public int W1 { get; set; }
        public int W2 { get; set; }
        public int CCT { get; set; }
        public float[] Temps { get; set; }
    }
}
