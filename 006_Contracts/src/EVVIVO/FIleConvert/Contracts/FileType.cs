namespace EVVIVO.FileConvert.Contracts {
    public enum FileType {
        Bmp,
        Tiff,
        Tif,
        Jpeg,
        Jpg,
        Png,
        Gif,
        Xps,
        Xls,
        Xlsx,
        Doc,
        Docx,
        Ppt,
        Pptx,
        Pdf,
        Msg,
        Eml,
        Htm,
        Html,
        Xml,
        Rtf,
        Txt,
        NotSet,
        Unsupported
    }
}
