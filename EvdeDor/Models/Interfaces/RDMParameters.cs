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
            /// "Minimum Values", the type Q_8, L_3_RGBW and L_3_TW list first.
            /// </summary>
            public const byte LED_MIN_VALUES = 0;
        }
    }
}
