using EVVIVO.FileProcessing.Common.Configuration.Values;

namespace EVVIVO.FileProcessing.Common.Configuration.Builders
{
    /// <summary>
    /// Builds the definition of a processor's configuration; no processor defines parameters yet, so its defaults are empty.
    /// </summary>
    public class ConfigurationBuilder
    {
        public IConfigDefinition BuildConfigDefinition()
        {
            return new ConfigDefinition();
        }

        private class ConfigDefinition : IConfigDefinition
        {
            public ParameterList BuildDefaultValues()
            {
                return new ParameterList();
            }
        }
    }
}
