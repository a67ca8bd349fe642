using EvdeDor.Models.Groups;
using System.Collections.Generic;

namespace EvdeDor.Models.Interfaces
{
	/// <summary>
	/// Baseclass for rgb quick colors 
	/// </summary>
	public interface IQuickColor
	{
		/// <summary>
		/// Quick colors are stored on the device and hold a list of byte channel values.
		/// </summary>
		public Device Device { get; }

		/// <summary>
		/// Number of QuickColors supported by Device
		/// </summary>
		public int QuickColorSupportedColors { get; }

		/// <summary>
		/// Returns the currently set Values in the internal Channels
		/// </summary>
		/// <returns>bytes of the current channel Color</returns>
		public List<byte> GetQuickColor();


		/// <summary>
		/// With this Function the color of the Pixles can be changed, but they are not
		/// anymore used as quick color in the lighting device
		/// </summary>
		/// <param name="values">List<byte> which defines how the color will look like</byte></param>
		public void SetQuickColor(List<byte> values);


		/// <summary>
		/// With this Function the color of the Pixels will be changed and the device is adapting
		/// to the new color span range
		/// </summary>
		/// <remarks>AUSCHLIESSLICH WEISS IST MÖGLICH</remarks>
		/// <param name="values">List<byte> which defines how the color will look like</byte></param>
		public void SetAndUpdateQuickColorValues(List<byte> values);

		/// <summary>
		/// Most recently saved Quick Color Values (Cashed)
		/// The value of the QuickColor is saved during startup
		/// The value of the currently saved QuickColor is saved when No drive Tick has passed and the color is different from the cashed version
		/// </summary>
		public List<byte> SavedQuickColorValues { get; }

	}
}
