/*
 * Flips the display and reads back its flip state as a nullable bool.
 */
namespace EvdeDor.Models.Interfaces
{
    public interface IFlipDisplay
    {
        public void DisplayFlip();
        public bool? getDisplayFlip();
    }
}
