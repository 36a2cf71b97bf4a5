/*
 * Lists windows and captures one window, by handle, as a Bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ScreenShot.Contracts;

namespace WebCapture.Contracts.Services
{
    public interface IScreenShotService
    {
        List<IWindow> GetWindows();
        Bitmap Capture(IntPtr hWnd);
    }
}
