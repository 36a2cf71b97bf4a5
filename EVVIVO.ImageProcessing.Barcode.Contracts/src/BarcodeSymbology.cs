namespace EVVIVO.ImageProcessing.Barcode.Contracts
{
    public enum BarcodeSymbology
    {
        All,
        NoValue,
        Code11,
        Code128,
        Gs1_128,
        Gs1_128_A,
        Gs1_128_B,
        Ean128,
        Ucc128,
        Code39,
        Code39Extended,
        Plessey,
        RSS,
        QR,
        UPC,
        EAN8,
        DM,
        GS1DataBar,
        IATA2of5
    }
}
