/*
 * Exposes a readable and settable ushort value named MaxSMPSPrivate.
 */
namespace EvdeDor.Models.Interfaces
{
    public interface IMaxSMPSPrivate
    {
		public ushort MaxSMPSPrivate { get; set; }
	}
}
