/*
 * Holds a device's list of simple errors and a parameterless ErrorsUpdated event.
 */
using EvdeDor.Models.Groups;
using System;
using System.Collections.Generic;

namespace EvdeDor.Models.Interfaces
{
	public interface ISimpleErrors
	{
		public event Action ErrorsUpdated;
		public List<SimpleError> Errors { get; }
		

	}
}
