using EvdeDor.Models.Groups;
using System.Collections.Generic;

namespace EvdeDor.Models.Interfaces
{
    public interface IDMXPersonality
    {
        /// <summary>
        /// The personality is reported as a string, so it can be compared against the names in
        /// DMXPersonalities.
        /// </summary>
        public Device Device {get; }
        // gets the cointersting the different personalitys which are available with most products 
        public List<DMXPersonality> DMXPersonalities { get; }

        // gets the current DMX Personality 
        public string currentDMXPersonality { get; }

    }
}
