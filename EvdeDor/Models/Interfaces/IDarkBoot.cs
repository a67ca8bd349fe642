/*
 * Exposes a nullable dark boot flag, so it can hold true, false or null.
 */
using System.Runtime.CompilerServices;

namespace EvdeDor.Models.Interfaces
{
	public interface IDarkBoot
	{
		public bool? DarkBoot { get; set; }
	}

}
