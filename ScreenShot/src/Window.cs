using ScreenShot.Contracts;

namespace ScreenShot
{
    public class Window : IWindow
    {
        public int HandleInt32 { get; set; }
        public string Title { get; set; }
    }
}
