/*
 * Holds a list of internal device counters and a method that refreshes them.
 */
using EvdeDor.Models.Groups;
using ELVABEXModels;
using System.Collections.Generic;

namespace EvdeDor.Models.Interfaces
{
	public interface IInternalDeviceCounters
	{
		public List<InternalDeviceCounter> InternalDeviceCounters { get; }
		public void UpdateInternalDeviceCounters();
	}
}
