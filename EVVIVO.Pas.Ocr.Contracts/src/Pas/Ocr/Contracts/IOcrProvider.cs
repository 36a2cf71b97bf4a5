using System;
using System.Drawing;

namespace EVVIVO.Pas.Ocr.Contracts
{
    /// <summary>
    /// The goal of this interface is to become a wrapper interface for 3rd party DLL's. Results from any DLL
    /// are consolidated into an OcrContainer.
    /// </summary>
    public interface IOcrProvider : IDisposable
    {
        OcrContainer Ocr(String imageUrl);
        OcrContainer Ocr(Image image);
    }
}
