namespace ELVABEXModels.Extensions
{
    /// <summary>
    /// Linear map of a value from one range onto another, with no clamping: 128 mapped from
    /// 0..255 onto 0..100 gives about 50.2, and 50 from 0..100 onto 0..255 gives 127.5.
    /// </summary>
    public static class ExtensionMap
    {
        public static double Map(this double value, double fromMin, double fromMax, double toMin, double toMax)
        {
            return (value - fromMin) * (toMax - toMin) / (fromMax - fromMin) + toMin;
        }

        public static float Map(this float value, float fromMin, float fromMax, float toMin, float toMax)
        {
            return (value - fromMin) * (toMax - toMin) / (fromMax - fromMin) + toMin;
        }
    }
}
