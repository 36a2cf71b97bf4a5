/*
 * Declares queueing an image for OCR with a result callback, and starting, stopping or killing
 * workers.
 */
using EVVIVO.Ocr.Pas.Worker;
using System;
using System.Drawing;

namespace EVVIVO.Pas.Ocr.Contracts
{
    public interface IOcrManager
    {
        void AddToOcrQueue(Image image, Action<OcrResponse> callback);

        void StartWorkers();

        void Stop();
        void ForceKillWorkers();
    }
}
