using System;
using System.Collections.Generic;
using System.Drawing;

namespace ScreenShot.Contracts
{
    public interface IScreenShot
    {
        List<IWindow> GetWindows();
        Bitmap Capture(IntPtr hWnd);
    }
}
