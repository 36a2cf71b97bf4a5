/*
 * Passes window screenshot requests straight to the injected IScreenShot: one call lists windows
 * and the other captures a window by handle as a Bitmap, with no caching or checks here.
 */
using ScreenShot.Contracts;
using System;
using System.Collections.Generic;
using System.Drawing;
using WebCapture.Contracts.Services;

namespace WebCapture.Services
{
    public class ScreenShotService : IScreenShotService
    {
        private readonly IScreenShot screenShot;

        public ScreenShotService(IScreenShot screenShot)
        {
            this.screenShot = screenShot;
        }

        public Bitmap Capture(IntPtr hWnd)
        {
            return this.screenShot.Capture(hWnd);
        }

        public List<IWindow> GetWindows()
        {
            return this.screenShot.GetWindows();
        }
    }
}
