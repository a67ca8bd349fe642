/*
 * A named fan mode byte, matched against the value the fixture reports.
 */
namespace EvdeDor.Models.Groups
{
    public class FanModeElement
    {
        public string Name { get; set; }
        public byte Value { get; set; }
    }
}
