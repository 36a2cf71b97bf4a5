using System;

namespace ApiGenerator.Contracts.GenerationAttributes.Class
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class GenerateApi : Attribute
    {
        private ApiTarget[] _api = null;

        private GenerateApi()
        {

        }


        /// <summary>
        /// Specifies that the API layers identified by the apiTargets parameter should be generated for this Request type
        /// </summary>
        /// <param name="apiTargets">ApiTargets that specify which Framework layers APIs will be generated for</param>
        public GenerateApi(params ApiTarget[] apiTargets)
        {
            _api = apiTargets;
        }
    }
}

namespace ApiGenerator.Contracts.GenerationAttributes
{
    public enum ApiTarget
    {
        CmdletDirect,
        CmdletRemote,
        REST,
        SOAP,

        // The same targets under the names that the data layer's classes use
        PowerShell = CmdletDirect,
        Powershell = CmdletDirect,
        Pwsh = CmdletDirect,
        WebApi = REST,
        HttpRest = REST,
        Web = REST,
        WCF = SOAP,

        // Targets that none of the above names
        CSharp,
        DotNetAssembly = CSharp,
        UI,
        WebClient,
        Node,
        Local,
        MultiCast,
        PipeLine,
        EndpointAdapter,
        ApiSetup,
        ApiProduction,
        KL_Portability_Batch
    }
}
