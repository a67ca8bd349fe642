using System;

namespace EvdeDor.Models.Interfaces
{
    /// <summary>
    /// Object representing a type of fixture that can be used for selecting the type of fixture the device is in.
    /// </summary>
    public class FixtureType
    {
        /// <summary>
        /// Index on the device that corresponds to the fixture
        /// </summary>
        public byte Index { get; set; }
        /// <summary>
        /// Name of the fixture
        /// </summary>
        public string Label { get; set; }
    }
}
