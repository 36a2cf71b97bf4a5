/*
 * Exporter that takes a list of image streams and reports an IImage through the onComplete
 * callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WebCapture.Contracts.Image;

namespace WebCapture.Contracts
{
    public interface IFileExporter
    {
        string ExporterLibraryName { get; }
        void Begin(Action<IImage> onComplete, List<Stream> imageStreams);
    }
}
