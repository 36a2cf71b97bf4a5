/*
 * Describes one layout of a CAD or PDF document: its number, name, width, height and unit of
 * measure. Instances can be created only inside the assembly, through the internal constructor.
 * Every property is get-only, so a layout cannot change once built.
 */
namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents a class for CAD/PDF layouts.
    /// </summary>
    public class CadLayout
    {
        private string _LayoutName;
        private double _Width;
        private double _Height;
        private CadUnit _Unit;
        private int _LayoutNbr;

        /// <summary>
        /// Stores the arguments as given; nothing checks the name for null, the sizes for sign, or
        /// the number for range.
        /// </summary>
        internal CadLayout(int layoutNbr, string name, double width, double height, CadUnit unit)
        {
            _LayoutName = name;
            _Width = width;
            _Height = height;
            _Unit = unit;
            _LayoutNbr = layoutNbr;
        }

        /// <summary>
        /// Gets the name of the layout.
        /// </summary>
        public string Name
        {
            get { return _LayoutName; }
        }
        /// <summary>
        /// Gets the width of layout.
        /// </summary>
        public double Width
        {
            get { return _Width; }
        }
        /// <summary>
        /// Gets the height of layout.
        /// </summary>
        public double Height
        {
            get { return _Height; }
        }
        /// <summary>
        /// Gets the layout's unit of measurement.
        /// </summary>
        public CadUnit Unit
        {
            get { return _Unit; }
        }
        /// <summary>
        /// Gets the layout number.
        /// </summary>
        public int LayoutNumber
        {
            // Returns the layoutNbr passed first to the constructor; it is kept separately from
            // the name, so two layouts may share a name but differ in number.
            get { return _LayoutNbr; }
        }
    }
}
