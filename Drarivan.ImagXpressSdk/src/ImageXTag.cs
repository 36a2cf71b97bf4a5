/*
 * One metadata tag of an image: its number, level (IFD), type and data as the worker gave them.
 * The data is an array of the tag's elements (or the text of an Ascii tag); the typed getters give
 * it as the element type the worker takes back when the tags are written before a save.
 */
using System;
using System.Text;

namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents one metadata tag of an image.
    /// </summary>
    public class ImageXTag
    {
        private readonly object _data;

        public ImageXTag(int tagNumber, byte tagLevel, object tagData, TagTypes tagType)
        {
            TagNumber = tagNumber;
            TagLevel = tagLevel;
            TagType = tagType;
            _data = tagData is string ? Encoding.ASCII.GetBytes((string)tagData) : tagData;
        }

        public int TagNumber { get; private set; }

        public byte TagLevel { get; private set; }

        public TagTypes TagType { get; private set; }

        /// <summary>
        /// Gets the number of elements of the tag's data.
        /// </summary>
        public int TagElementsCount
        {
            get
            {
                Array elements = _data as Array;
                return elements == null ? 0 : elements.Length;
            }
        }

        /// <summary>
        /// Gets or sets whether the tag replaced another one of the same number and level.
        /// </summary>
        public bool IsTagModified { get; set; }

        public byte[] GetTagBytes() { return Elements<byte>(); }
        public sbyte[] GetSBytesTag() { return Elements<sbyte>(); }
        public short[] GetTagInt16() { return Elements<short>(); }
        public ushort[] GetUInt16Tag() { return Elements<ushort>(); }
        public int[] GetTagInt32() { return Elements<int>(); }
        public uint[] GetUint32Tag() { return Elements<uint>(); }
        public float[] GetTagFloat() { return Elements<float>(); }
        public double[] GetTagDouble() { return Elements<double>(); }

        private T[] Elements<T>()
        {
            Array elements = _data as Array;
            T[] values = new T[elements == null ? 0 : elements.Length];
            for (int i = 0; i < values.Length; i++)
                values[i] = (T)Convert.ChangeType(elements.GetValue(i), typeof(T));
            return values;
        }
    }
}
