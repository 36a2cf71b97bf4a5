namespace MCF.Communication.Contracts.Exchange
{
    public interface IRequesterSettings
    {
    }
}
