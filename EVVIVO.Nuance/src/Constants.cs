/*
 * Holds one shared string constant naming the engine timeout setting.
 */
namespace EVVIVO.Nuance
{
    public class Constants
    {
        public const string EngineTimeoutName = "KLEngineTimeout";
    }
}
