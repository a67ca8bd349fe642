/*
 * A label paired with a byte value, with no behaviour.
 */
namespace EvdeDor.Models.Interfaces
{
    public class MiscControl
    {
        public string Label { get; set; }
        public byte Value { get; set; }
    }
}
