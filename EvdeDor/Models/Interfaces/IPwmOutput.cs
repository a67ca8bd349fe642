/*
 * Lists PWM channels as objects and sets one channel by index to a ushort value.
 */
using System.Collections.Generic;

namespace EvdeDor.Models.Interfaces
{
    public interface IPwmOutput
    {
        public List<object> PwmChannels { get; }
        public void SetPwmChannel(int channel, ushort value);


    }
}
