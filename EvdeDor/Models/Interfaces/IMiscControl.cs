using EvdeDor.Models.Groups;
using System.Collections.Generic;

namespace EvdeDor.Models.Interfaces
{
	public interface IMiscControl
	{
		// List of supported misc control operations
		public List<MiscControl> SupportedMiscControls { get; } 

		/// <summary>
		/// The current control is expected to be one of SupportedMiscControls.
		/// </summary>
		public MiscControl CurrentMiscControl { get; set; }

	}
}
