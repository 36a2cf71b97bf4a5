using System;
using System.Collections.Generic;
using System.Drawing;

namespace EVVIVO.Pas.Ocr.Contracts
{
    public class OcrContainer
    {
        public enum IteratorLevel
        {
            Unkown = 0,
            Document = 1,
            Page = 2,
            Region = 3,
            Word = 4,
            Character = 5
        }
        public String Text;
        public float Confidence;
        public Rect Bounds;
        public IteratorLevel Level;
        public Image Image;
        public String Filename;

        // Child containers allow a hierarchy to be represented, e.g. a document holding pages, which hold
        // regions, then words, then characters. May be null.
        public List<OcrContainer> Children;

        public OcrContainer(String text, float confidence, IteratorLevel level = IteratorLevel.Unkown)
        {
            this.Text = text;
            this.Confidence = confidence;
            this.Level = level;
        }
    }

    /// <summary>
    /// Straightforward class that acts as a container for a rectangle defined by four coordinates.
    /// </summary>
    public class RectF
    {
        public double x1;
        public double y1;
        public double x2;

        public double y2;

        public RectF()
        {
        }
    }

    public class Rect
    {

        int X;
        int Y;
        int Width;
        int Height;

    }
}
