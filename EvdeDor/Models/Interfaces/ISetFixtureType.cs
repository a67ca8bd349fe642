/*
 * Lists the supported fixture types and holds the currently selected fixture type.
 */
using System.Collections.Generic;

namespace EvdeDor.Models.Interfaces
{
	public interface ISetFixtureType
	{
		public List<FixtureType> SupportedFixtureTypes { get; }
		public FixtureType FixtureType { get; set; }
	}
}
