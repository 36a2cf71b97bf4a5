namespace ScreenShot.Contracts
{
    public interface IWindow
    {
        int HandleInt32 { get; }
        string Title { get; }
    }
}
