using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using WebCapture.Contracts.Structure;

namespace WebCapture.Services
{
    public static class MetadataUtility
    {
        /// <summary>
        /// Value of bit depth key added to PageImages.
        /// </summary>
        public const string ScanBitDepthKey = "ScanBitDepth";
        /// <summary>
        /// Value of page width key added to PageImages
        /// </summary>
        public const string ScanPageWidthKey = "ScanPageWidth";
        /// <summary>
        /// Value of page height key added to PageImages
        /// </summary>
        public const string ScanPageHeightKey = "ScanPageHeight";

        /// <summary>
        /// With the default of preserveOnlyReservedWords = false, we will replace the structure's metadata
        /// with the override's metadata. 
        /// If preserveOnlyReservedWords = true, we will preserve only the structure's reserved-words;
        ///   we will add all metadata from overrideMetadata;
        ///   for any name collisions we will use the overrideMetadata's metadataField value.
        /// </summary>
        public static List<MetadataField> AppendOverrideMetadata(
            List<MetadataField> currentMetadata, 
            List<MetadataField> overrideMetadata, 
            bool preserveOnlyReservedWords = false)
        {
            // Use overrideMetadata.
            if (currentMetadata == null)
            {
                currentMetadata = new List<MetadataField>();
            }
            // Use MINIMUM (reserved-word) of currentMetadata.
            else if (preserveOnlyReservedWords)
            {
                currentMetadata = currentMetadata.Where(m => m.IsReservedWord).ToList();
            }

            if (overrideMetadata != null)
            {
                foreach (var m in overrideMetadata)
                {
                    AppendOverrideMetadataField(currentMetadata, m.InternalName, m.Value, m.IsReservedWord);
                }
            }

            return currentMetadata;
        }
        private static void AppendOverrideMetadataField(
            List<MetadataField> currentMetadata,
            string name, string value, bool isReservedWord)
        {
            var match = currentMetadata.FirstOrDefault(m => m.InternalName == name);
            if (match == null)
            {
                currentMetadata.Add(new MetadataField(name, value, isReservedWord));
            }
            else
            {
                match.Value = value;
            }
        }

        public static List<MetadataField> BuildPageImageMetadata(Image page)
        {
            List<MetadataField> metadata = new List<MetadataField>(){
                new MetadataField(ScanBitDepthKey, Image.GetPixelFormatSize(page.PixelFormat).ToString(), false),
                new MetadataField(ScanPageWidthKey, page.Width.ToString(), false),
                new MetadataField(ScanPageHeightKey, page.Height.ToString(), false)
            };
            return metadata;
        }
    }
}
