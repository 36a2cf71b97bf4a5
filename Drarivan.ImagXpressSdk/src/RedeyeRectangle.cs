namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents one red-eye area of an image and how sure the worker is of it.
    /// </summary>
    public class RedeyeRectangle
    {
        public int Xposition { get; set; }

        public int Yposition { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public int Confidence { get; set; }
    }
}
