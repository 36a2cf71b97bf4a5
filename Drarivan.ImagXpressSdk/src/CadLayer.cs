/*
 * Describes one layer of a CAD document as the worker reported it. Instances are created only inside
 * the assembly, and every property is get-only.
 */
namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents a class for CAD layers.
    /// </summary>
    public class CadLayer
    {
        private int _LayerNbr;

        internal CadLayer(int layerNbr, string name, string description, bool frozen, bool inUse, bool locked, bool plottable, bool layerOn)
        {
            _LayerNbr = layerNbr;
            LayerName = name;
            LayerDescription = description;
            Frozen = frozen;
            InUse = inUse;
            Locked = locked;
            Plottable = plottable;
            LayerOn = layerOn;
        }

        public string LayerName { get; private set; }

        public string LayerDescription { get; private set; }

        public bool Frozen { get; private set; }

        public bool InUse { get; private set; }

        public bool Locked { get; private set; }

        public bool Plottable { get; private set; }

        public bool LayerOn { get; private set; }
    }
}
