/*
 * Levels are numbered 0 (Always) through 7 (Parameters) in declaration order.
 */
namespace EVVIVO.Logging.Multicast.Contracts
{
    public enum LoggingLevel
    {
        Always, Critical, Error, Warning, Informational, Verbose, Debug, Parameters
    }
}
