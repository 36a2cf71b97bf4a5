/*
 * Base for factories that build an IFileConverter, either from a file path or from a stream whose
 * type is given explicitly. The stream form may also choose the backend and the message converter.
 */
using Contracts;
using System.IO;

namespace EVVIVO.FileConvert.Contracts {
    public abstract class AbstractFileConverterFactory{
        public abstract IFileConverter CreateConverter(string filePath);
        public abstract IFileConverter CreateConverter(Stream stream, FileType fileType, FileConverterType? fileConverterType = null, MessageConverterType? messageConverter = null);
    }
}
