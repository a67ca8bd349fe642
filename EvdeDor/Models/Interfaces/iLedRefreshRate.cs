/*
 * Exposes the LED refresh rate as a settable ushort frequency.
 */
namespace EvdeDor.Models.Interfaces
{
	public interface iLedRefreshRate
	{
		public ushort Frequency { get; set; }
	}
}
