/*
 * Builds a file converter for a file path or an open stream by picking a converter class from the
 * file type. The path overload opens the file itself and infers the type from its extension, while
 * the stream overload takes both from the caller. A plugins.csv file beside the running assembly
 * can set the converter engine and the message converter before the type switch runs. If
 * construction fails, the stream is closed and the error is rethrown.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using Alphaleonis.Win32.Filesystem;
using Capture.Core.Utility;
using Contracts;
using EVVIVO.FileConvert.AsposeFileConvert.DOC;
using EVVIVO.FileConvert.AsposeFileConvert.LegacyMessage;
using EVVIVO.FileConvert.AsposeFileConvert.MSG;
using EVVIVO.FileConvert.AsposeFileConvert.PDF;
using EVVIVO.FileConvert.AsposeFileConvert.PPT;
using EVVIVO.FileConvert.AsposeFileConvert.XLS;
using EVVIVO.FileConvert.Contracts;
using EVVIVO.FileConvert.GDIFileConvert;
using EVVIVO.FileConvert.LibtiffFileConvert;
using File = System.IO.File;
using Path = System.IO.Path;

namespace EVVIVO.FileConvert.Factory
{
    public class FileConvertFactory : AbstractFileConverterFactory
    {
        public override IFileConverter CreateConverter(string filePath)
        {
            // Passing a null stream and type makes the private overload open the file and parse
            // the type from its extension.
            return CreateConverter(filePath, null, null);
        }

        public override IFileConverter CreateConverter(Stream stream, FileType fileType, FileConverterType? fileConverter = null, MessageConverterType? messageConverter = null)
        {
            // A null path skips the file-opening branch, so the caller's stream and type are used
            // as given.
            return CreateConverter(null, stream, fileType, fileConverter, messageConverter);
        }

        private IFileConverter CreateConverter(string filePath, Stream stream, FileType? fileType, FileConverterType? fileConverter = null, MessageConverterType? messageConverter = null)
        {
            IFileConverter converter = null;
            if (stream == null && filePath != null)
            {
                // The existence check comes before any stream is opened, so a missing file throws
                // without leaving a handle open.
                var fileInfo = FileSystem.FileInfoRetry(filePath);

                if (!fileInfo.Exists)
                {
                    throw new FileNotFoundException();
                }

                // The stream is opened read/write and passed to the converter, which then holds
                // it.
                stream = fileInfo.Open(FileMode.Open, FileAccess.ReadWrite);
                if (fileType == null)
                    fileType = FileTypeParser.Parse(fileInfo.Extension);
            }

            var path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "plugins.csv");
            if (fileConverter == null && File.Exists(path))
            {
                // Only the last line of plugins.csv picks the engine, after trimming whitespace
                // and then double quotes, so a last line of "aspose" selects Aspose; any other
                // value leaves fileConverter null.
                switch (File.ReadLines(path).Last().Trim().Trim('"'))
                {
                    case "datalogics":
                        fileConverter = FileConverterType.DataLogics;
                        break;
                    case "aspose":
                        fileConverter = FileConverterType.Aspose;
                        break;
                }

                // A line exactly equal to legacy forces the Legacy message converter, even over a
                // value the caller passed. Otherwise MAPI is the default only when none was given.
                // Without plugins.csv, a null messageConverter stays null.
                if (File.ReadLines(path).Any(x => x == "legacy"))
                {
                    messageConverter = MessageConverterType.Legacy;
                }
                else if(messageConverter == null)
                {
                    messageConverter = MessageConverterType.MAPI;
                }
            }

            try
            {
                switch (fileType)
                {
                    case FileType.Tiff:
                    case FileType.Tif:
                    case FileType.BigTiff:
                        // Every TIFF variant, including Tif, is passed to the TIFF converter as
                        // BigTiff.
                        converter = new LibtiffFileConverter(stream, FileType.BigTiff);
                        break;
                    case FileType.Bmp:
                    case FileType.Png:
                    case FileType.Gif:
                    case FileType.Jpeg:
                    case FileType.Jpg:
                    case FileType.AlphabetCount:
                        // The source type is passed through, and BigTiff is given as the second
                        // type argument.
                        converter = new GDIFileConverter(stream, fileType.Value, FileType.BigTiff);
                        break;
                    case FileType.Pdf:
                        converter = new PDFConverter(stream);
                        break;
                    case FileType.Doc:
                    case FileType.Rtf:
                    case FileType.Txt:
                    case FileType.Odt:
                    case FileType.Html:
                    case FileType.Mhtml:
                        // These text and markup formats all go to the Word converter as Doc; only
                        // Docx gets its own type.
                        converter = new DOCConverter(stream, FileType.Doc);
                        break;
                    case FileType.Docx:
                        converter = new DOCConverter(stream, FileType.Docx);
                        break;
                    case FileType.Ppt:
                        converter = new PPTConverter(stream, FileType.Ppt);
                        break;
                    case FileType.Pptx:
                        converter = new PPTConverter(stream, FileType.Pptx);
                        break;
                    case FileType.Xls:
                        converter = new XLSConverter(stream, FileType.Xls);
                        break;
                    case FileType.Xlsx:
                        converter = new XLSConverter(stream, FileType.Xlsx);
                        break;
                    case FileType.MsgNamed:
                    case FileType.MsgUnnamed:
                        // Only MAPI picks MSGConverter; Legacy, or null when no plugins.csv was
                        // read, falls through to LMConverter.
                        if (messageConverter == MessageConverterType.MAPI)
                        {
                            converter = new MSGConverter(stream, fileType.Value);
                        }
                        else
                        {
                            converter = new LMConverter(stream);
                        }
                        break;
                    default:
                        // Unknown types throw here, and the catch below closes their stream too.
                        throw new NotSupportedException(String.Format("File type of {0} is not supported.", fileType.ToString()));
                }
            }
            catch
            {
                // The stream is closed even when the caller supplied it, then the bare throw
                // rethrows the original exception with its stack trace.
                stream.Close();
                stream.Dispose();
                throw;
            }

            return converter;
        }



    }

    public enum StreamOptions
    {
        AsStream,
        AsMemoryStream
    }
}
