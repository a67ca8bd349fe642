/*
 * Plain holder for a sensor's current, lowest and highest readings as doubles.
 */
namespace EvdeDor.Models
{
    public class SensorData
    {
        public double Current { get; set; }
        public double Lowest { get; set; }
        public double Highest { get; set; }
    }
}
