// Stands in for the TWAIN constants of Saraff.Twain (a customised build that is not served): only the members
// that the scan worker names, plus the two capabilities behind Capabilities.BitDepth and AutomaticColorEnabled.
using System;

namespace Saraff.Twain
{
    public enum TwCC
    {
        Success,
        NoDS,
        CapUnsupported,
        BadValue,
        SeqError
    }

    public enum TwCapabilityConstant
    {
        ICAP_XFERMECH,
        ICAP_IMAGEFILEFORMAT,
        ICAP_COMPRESSION,
        ICAP_PIXELTYPE,
        ICAP_BITDEPTH,
        ICAP_XRESOLUTION,
        ICAP_YRESOLUTION,
        CAP_DUPLEXENABLED,
        CAP_AUTOMATICCOLORENABLED,
        ICAP_AUTOSIZE,
        ICAP_SUPPORTEDSIZES,
        ICAP_ORIENTATION
    }

    [Flags]
    public enum TwCapabilityFlag
    {
        Set = 0x2
    }

    public enum TwSetupTransfer
    {
        File
    }

    public enum TwFF
    {
        Tiff
    }

    public enum TwCompression
    {
        None,
        Group4,
        Jpeg,
        Lzw
    }

    public enum TwPixelType
    {
        BW,
        Gray,
        RGB
    }

    public enum TwSS
    {
        None,
        USLetter,
        USLegal,
        USLedger,
        USExecutive,
        A3,
        A4,
        A5,
        A6,
        ISOB4,
        ISOB5,
        ISOB6,
        JISB4,
        JISB5,
        JISB6,
        C4,
        C5,
        C6,
        BusinessCard,
        MaxSize
    }

    public enum TwOR
    {
        Rot0,
        Rot270
    }

    public class TwainException : Exception
    {
        public TwainException(TwCC conditionCode, string message) : base(message)
        {
            ConditionCode = conditionCode;
        }

        public TwCC ConditionCode { get; }
    }
}
