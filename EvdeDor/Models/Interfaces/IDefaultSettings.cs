/*
 * Restores default settings, and starts or stops burn-in through separate calls.
 */
namespace EvdeDor.Models.Interfaces
{
    public interface IDefaultSettings
    {
        public void SetDefaultSettings();
        public void StartBurnIn();
        public void StopBurnIn();

    }
}
