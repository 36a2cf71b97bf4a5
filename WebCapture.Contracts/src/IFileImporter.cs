/*
 * Importer that lists the file types and filters it supports. Begin receives one stream with its
 * extension and compression settings, and reports through two callbacks: one taking an IImage and
 * one taking no arguments.
 */
using EVVIVO.ScanHost.Contracts.Configuration.Profile;
using System;
using System.Collections.Generic;
using System.IO;
using WebCapture.Contracts.Image;

namespace WebCapture.Contracts
{
    public interface IFileImporter
    {
        string ImporterLibraryName { get; }
        List<string> SupportedFileTypes { get; }
        List<string> FileTypeFilters { get; }
        void Begin(Action<IImage> onImageFileAvailables, Action onComplete, Stream imageStream, string fileTypeExtension, CompressionSettings compressionSettings);
    }
}
