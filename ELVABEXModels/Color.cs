namespace ELVABEXModels
{
    /// <summary>
    /// One RGB colour as the three 8-bit channel levels a fixture pixel takes.
    /// </summary>
    public class Color
    {
        public byte Red { get; set; }
        public byte Green { get; set; }
        public byte Blue { get; set; }

        public Color(byte red, byte green, byte blue)
        {
            Red = red;
            Green = green;
            Blue = blue;
        }
    }
}
