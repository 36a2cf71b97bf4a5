using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace Capture.Core.Data.Api.Configuration
{
    /// <summary>
    /// A scheduled job's parameters by name; its text form is PowerShell assignments: $name='value'; $other='value'.
    /// </summary>
    [CollectionDataContract(Name = "ParameterList")]
    public class ParameterList : Dictionary<string, string>
    {
        private static readonly Regex Assignment = new Regex(@"\$(\w+)\s*=\s*(?:'((?:[^']|'')*)'|([^\s;]*))");

        public ParameterList() : base(StringComparer.OrdinalIgnoreCase) { }

        public override string ToString()
        {
            return string.Join("; ", this.Select(p => string.Format("${0}='{1}'", p.Key, (p.Value ?? "").Replace("'", "''"))));
        }

        public static implicit operator ParameterList(string parameters)
        {
            var parameterList = new ParameterList();
            if (parameters != null)
                foreach (Match match in Assignment.Matches(parameters))
                {
                    parameterList[match.Groups[1].Value] = match.Groups[2].Success ? match.Groups[2].Value.Replace("''", "'") : match.Groups[3].Value;
                }
            return parameterList;
        }
    }
}
