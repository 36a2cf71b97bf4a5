using EVVIVO.FileProcessing.Common.Configuration.Values;

namespace EVVIVO.FileProcessing.Common.Configuration
{
    public interface IConfigDefinition
    {
        ParameterList BuildDefaultValues();
    }
}
