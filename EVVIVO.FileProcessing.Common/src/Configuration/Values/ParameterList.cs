using System.Collections.Generic;
using System.Linq;

namespace EVVIVO.FileProcessing.Common.Configuration.Values
{
    public class ParameterList
    {
        public List<IntegerParameterValue> IntegerParameters { get; set; } = new List<IntegerParameterValue>();

        public bool ContainsIntegerParameterValue(string name)
        {
            return IntegerParameters.Any(p => p.Name == name);
        }

        public int GetIntegerParameterValue(string name)
        {
            return IntegerParameters.Last(p => p.Name == name).Value;
        }
    }
}
