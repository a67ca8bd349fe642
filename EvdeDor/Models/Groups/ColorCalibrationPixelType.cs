namespace EvdeDor.Models.Groups
{
    /// <summary>
    /// Colour ids for ColorCalibrationPixel.Color, in the order the products number them: red 0,
    /// green 1, blue 2, white 3, then the fifth colour (strobe, or the second white) 4.
    /// </summary>
    public static class ColorCalibrationPixelType
    {
        public const int Red = 0;
        public const int Green = 1;
        public const int Blue = 2;
        public const int White = 3;
        public const int Strobe = 4;
    }
}
