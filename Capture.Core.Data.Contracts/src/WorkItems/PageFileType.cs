/*
 * Enumerates page file kinds with explicit values zero to eight, so reordering members changes no
 * value.
 */
using System.Runtime.Serialization;

namespace Capture.Core.Data.Contracts.WorkItems
{
    /// <summary>
    /// EnumMember on each value lets data-contract serialization accept every member.
    /// </summary>
    [DataContract]
    public enum PageFileType
    {
        [EnumMember]
        Raw = 0,
        [EnumMember]
        CompressedRaw = 1,
        [EnumMember]
        CompressedScaled = 2,
        [EnumMember]
        Thumbnail = 3,
        [EnumMember]
        Image = 4,
        [EnumMember]
        Source = 5,
        [EnumMember]
        OCR = 6,
        [EnumMember]
        Word = 7,
        [EnumMember]
        AnnotatedImage = 8
    }
}
