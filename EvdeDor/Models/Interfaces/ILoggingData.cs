using EvdeDor.Models.Groups;
using static EvdeDor.Structures.Enums;
using ELVABEXModels;
using System.Collections.Generic;

namespace EvdeDor.Models.Interfaces
{
    public interface ILoggingData
    {
        public Device Device { get; }

        // gets the structure of the Logging data for this device
        public List<LoggingDataDefinition> LoggingDataElements { get; }

        // Pulls down the logging data. Only call every 5s!!
        public List<LoggingDataStructure> FetchLoggingData();

        // Clears the logging data on the device
        public void ClearLoggingData();
    }
}
