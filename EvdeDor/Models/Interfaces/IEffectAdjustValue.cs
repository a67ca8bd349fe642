/*
 * Holds effect adjust values both as last received and as backup lists of shorts, along with
 * per-channel descriptions and methods to save or revert them.
 */
using System.Collections.Generic;
using EvdeDor.Models.Groups;


namespace EvdeDor.Models.Interfaces
{
    public interface IEffectAdjustValue
    {
        public List<short> EffectAdjustLastRecieved { get; set; }
        public List<short> EffectAdjustBackupValues { get; set; }
        public List<EffectAdjustChannel> EffectAdjustChannels { get; }

        public void EffectAdjustSave();
        public void EffectAdjustRevert();
    }
}
