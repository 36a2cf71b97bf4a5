namespace MCF.Communication.Pipeline.NetCoreWebSocket
{
    public interface IWebSocketPipelineSettings
    {
    }
}
