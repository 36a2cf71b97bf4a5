/*
 * Holds two corner points as doubles, (x1, y1) and (x2, y2).
 */
namespace WebCapture.Contracts
{
   public class Rect
   {
      public double x1 { get; set; }
      public double y1 { get; set; }
      public double x2 { get; set; }
      public double y2 { get; set; }
   }
}
