/*
 * Capturer identified by Type. Begin starts a capture for one scanner with its settings and a list
 * of page Guids to replace, and reports through file, completion and message callbacks.
 */
using EVVIVO.ScanHost.Contracts.Configuration.Profile;
using System;
using System.Collections.Generic;
using WebCapture.Contracts.Image;

namespace WebCapture.Contracts
{
    public interface IImageCapturer
    {
        string Type { get; }
        void Begin(Action<IFileImage, bool, bool> onImageFileAvailables, Action onComplete, Action<List<string>> onMessage, string scannerId, string scannerName, ScanSettings scanSettings, List<Guid> pagesToReplace);
    }
}
