/*
 * Holds the settings for rasterizing metafiles on load: the convertToDib flag and the resolution
 * to render at. The stored resolution always ends up in inches, because the setter rescales any
 * other unit through Convert and also marks the resolution as used. Before any set, the data holds
 * 100 by 100 per inch, convertToDib is true and resolutionUsed is false.
 */
using System;
using System.Text;
using Drarivan.ImagXpressSdk;

namespace Drarivan.ImagXpressSdk
{
    public class LoadOptionsMetafile
    {
        public const float DefaultHoriztonalResolution = 100.0f;
        public const float DefaultVerticalResolution = 100.0f;
        public const System.Drawing.GraphicsUnit DefaultUnits = System.Drawing.GraphicsUnit.Inch;

        internal LoadOptionsMetafileData _data = new LoadOptionsMetafileData();

        public LoadOptionsMetafile()
        {
            InitializeData();
        }

        private void InitializeData()
        {
            _data.convertToDib = true;
            _data.resolution.dimensions = new System.Drawing.SizeF(DefaultHoriztonalResolution, DefaultVerticalResolution);
            _data.resolutionUsed = false;
            _data.resolution.units = LoadOptionsMetafile.DefaultUnits;
        }

        internal LoadOptionsMetafileData Data
        {
            get { return _data; }
        }

        /// <summary>
        /// Gets or sets the resolution to use when creating a raster image.  Useful when working with Metafile 
        /// or MetafileReader objects.
        /// </summary>
        public Resolution Resolution
        {
            // Each read builds a new Resolution from the stored data.
            get { Resolution r = new Resolution(_data.resolution); return r; }
            set
            {
                Resolution r = value;
                _data.resolution.dimensions = r.Dimensions;
                _data.resolution.units = r.Units;
                // Marks that an explicit resolution was given; the defaults never set this.
                _data.resolutionUsed = true;
                // Converts right after storing so that the data always ends in inches; e.g. 10 by
                // 10 in Millimeter becomes 254 by 254 in Inch.
                this.Convert(System.Drawing.GraphicsUnit.Inch);
            }
        }

        private void Convert(System.Drawing.GraphicsUnit newUnits)
        {
            // Already in the target units means no rescaling, only the relabel at the end.
            if (newUnits != _data.resolution.units)
            {
                double sourceFactor = 1.0;
                double targetFactor = 1.0;

                // Pixel and World targets skip scaling and only relabel the units.
                if ((newUnits != System.Drawing.GraphicsUnit.Pixel) && (newUnits != System.Drawing.GraphicsUnit.World))
                {
                    // The source factor multiplies per-unit values: 25.4 for Millimeter, 75 for
                    // Display, 300 for Document and 72 for Point. Inch, Pixel and World fall to
                    // 1.0 and are left unscaled.
                    switch (_data.resolution.units)
                    {
                        case System.Drawing.GraphicsUnit.Millimeter:
                            sourceFactor = 25.4;
                            break;

                        case System.Drawing.GraphicsUnit.Display:
                            sourceFactor = 75.0;
                            break;

                        case System.Drawing.GraphicsUnit.Document:
                            sourceFactor = 300.0;
                            break;

                        case System.Drawing.GraphicsUnit.Point:
                            sourceFactor = 72.0;
                            break;

                        default:
                            sourceFactor = 1.0;
                            break;
                    }

                    // Target factors are the reciprocals of the source factors (1/25.4, 1/75,
                    // 1/300, 1/72); the Inch target used by the setter takes the default of 1.0.
                    switch (newUnits)
                    {
                        case System.Drawing.GraphicsUnit.Millimeter:
                            targetFactor = 0.0393700787;
                            break;

                        case System.Drawing.GraphicsUnit.Display:
                            targetFactor = 0.013333333333333334;
                            break;

                        case System.Drawing.GraphicsUnit.Document:
                            targetFactor = 0.0033333333333333335;
                            break;

                        case System.Drawing.GraphicsUnit.Point:
                            targetFactor = 0.013888888888888888;
                            break;

                        default:
                            targetFactor = 1.0;
                            break;
                    }

                    if ((sourceFactor != 1.0) || (targetFactor != 1.0))
                    {
                        // Width and height are scaled by the product of both factors; e.g. 2 per
                        // Point to Inch gives 2 × 72 × 1.0 = 144.
                        _data.resolution.dimensions.Width = (float)(_data.resolution.dimensions.Width * sourceFactor * targetFactor);
                        _data.resolution.dimensions.Height = (float)(_data.resolution.dimensions.Height * sourceFactor * targetFactor);
                    }

                }
            }
            // The units are relabeled even when no scaling happened, e.g. a Pixel source keeps its
            // numbers but is stored as Inch.
            _data.resolution.units = newUnits;
        }

    }
}
