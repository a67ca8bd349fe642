namespace EvdeDor.Models.Interfaces
{
    /// <summary>
    /// Calibration type numbers for LedCalibrationTypes.Type.
    /// </summary>
    public static class RDMParameters
    {
        public static class PID
        {
            /// <summary>
            /// "Minimum Values", the type that L_3_RGBW and L_3_TW give as 0.
            /// </summary>
            public const byte LED_MIN_VALUES = 0;
        }
    }
}
