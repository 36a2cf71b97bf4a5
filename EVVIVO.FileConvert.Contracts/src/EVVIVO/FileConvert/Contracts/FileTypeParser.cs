/*
 * Turns a file extension into a FileType by name, falling back to Unsupported when no member
 * matches.
 */
using EVVIVO.FileConvert.Contracts;
using System;

namespace EVVIVO.FileConvert.Contracts {
    public static class FileTypeParser {
        public static FileType Parse(string fileTypeExtension) {
            // Every dot is removed, so ".pdf" and "pdf" give the same result; a null argument
            // throws here.
            fileTypeExtension = fileTypeExtension.Replace(".", "");

            FileType fileType;
            // Matching ignores case, so "PDF" also matches. A numeric string parses to that number
            // even if no member has it.
            if( !Enum.TryParse<FileType>(fileTypeExtension, true, out fileType) ) {
                fileType = FileType.Unsupported;
            }

            return fileType;
        }
    }
}
