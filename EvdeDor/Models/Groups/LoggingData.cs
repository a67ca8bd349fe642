/*
 * Reads a device's logging samples over RDM and decodes each one into named numbers.
 * FetchLoggingData requests samples by index, starting at 0, and learns how many exist from each
 * reply's TotalSamples. For every sample, it runs each LoggingDataDefinition in
 * LoggingDataElements over the reply's device-specific bytes to make one LoggingEntry. GetValue
 * reads one typed value at ArrayOffset with BitConverter and widens it to decimal.
 */
using RDMLib.Packages.Get;
using RDMLib.Packages.Set;
using static RDMLib.RDMLib;
using EvdeDor.Models.Interfaces;
using System;
using System.Collections.Generic;

namespace EvdeDor.Models.Groups
{
    class LoggingData
    {
        private ILoggingData iface;

        public LoggingData(ILoggingData dev)
        {
            this.iface = dev;
        }

        public List<LoggingDataStructure> FetchLoggingData()
        {
            // Starting at 1 makes the first request happen. Each reply replaces the bound: a first
            // reply with TotalSamples 3 leads to requests for indexes 1 and 2 as well.
            ushort TotalSamples = 1;

            List<LoggingDataStructure> entries = new List<LoggingDataStructure>();

            for(ushort dataIdx = 0; dataIdx<TotalSamples; dataIdx++)
            {
                var result = Writer.SendAndRecievePackage<GetELVABEXLoggingData>(new GetELVABEXLoggingData(this.iface.Device.RDMDevice.UID, dataIdx), 200, 10);

                if(result == null)
                {
                    // One missing reply discards every sample already collected.
                    return null;
                }

                var entry = new LoggingDataStructure()
                {
                    Idx = result.LoggingIndex,
                    SampleHours = result.SampleHours
                };

                var loggingDataPoints = new List<LoggingEntry>();

                foreach(var loggingData in this.iface.LoggingDataElements)
                {
                    loggingDataPoints.Add(new LoggingEntry()
                    {
                        Name = loggingData.Name,
                        Value = loggingData.GetValue(result.DeviceSpecificData)
                    });
                }

                entry.Entries = loggingDataPoints;

                entries.Add(entry);

                //Update TotalSamples
                TotalSamples = result.TotalSamples;
            }

            return entries;
        }

        public void ClearLoggingData()
        {
            var setLogging = new SetELVABEXLoggingDataPackage(this.iface.Device.RDMDevice.UID, 238);

            // The package is queued without waiting, so the call reports no outcome.
            Writer.PushToQueue(setLogging);
        }
    }

    public class LoggingDataStructure
    {
        public ushort Idx { get; set; }
        public byte SampleHours { get; set; }
        public List<LoggingEntry> Entries { get; set; }
    }

    public class LoggingEntry 
    {
        public string Name { get; set; }
        public decimal Value { get; set; }
    }

    public class LoggingDataDefinition
    {
        public string Name { get; set; }
        public ushort ArrayOffset { get; set; }
        public DataType Type { get; set; }

        /// <summary>
        /// Multi-byte types use machine byte order and need ArrayOffset plus the type's size to fit
        /// in data, or BitConverter throws. TypeInt8 reinterprets the byte, so 0xFF gives -1.
        /// </summary>
        public decimal GetValue(byte[] data)
        {
            switch (this.Type)
            {
                case DataType.TypeInt8: return (sbyte)data[this.ArrayOffset];
                case DataType.TypeUInt8: return data[this.ArrayOffset];
                case DataType.TypeInt16: return BitConverter.ToInt16(data, this.ArrayOffset);
                case DataType.TypeUInt16: return BitConverter.ToUInt16(data, this.ArrayOffset);
                case DataType.TypeInt32: return BitConverter.ToInt32(data, this.ArrayOffset);
                case DataType.TypeUInt32: return BitConverter.ToUInt32(data, this.ArrayOffset);
                // Converting NaN, infinity or a value beyond decimal's range throws
                // OverflowException.
                case DataType.TypeSingle: return (decimal)BitConverter.ToSingle(data, this.ArrayOffset);
                case DataType.TypeDouble: return (decimal)BitConverter.ToDouble(data, this.ArrayOffset);
            }
            // Reached only for a DataType value outside the named members.
            return 0;
        }

        public enum DataType
        {
            TypeInt8,
            TypeUInt8,
            TypeInt16,
            TypeUInt16,
            TypeInt32,
            TypeUInt32,
            TypeSingle,
            TypeDouble
        }
    }
}
