namespace EVVIVO.ScanHost.Contracts.Configuration.Profile
{
    public class CompressionSettings
    {
    }
}
