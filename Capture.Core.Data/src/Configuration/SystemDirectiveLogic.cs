using System;
using ApiGenerator.Contracts.GenerationAttributes;
using ApiGenerator.Contracts.GenerationAttributes.Class;
using ApiGenerator.Contracts.GenerationAttributes.Method;
using ApiGenerator.Contracts.GenerationAttributes.Parameter;
using ApiGenerator.Contracts.Objects;
using Capture.Core.Data.Contracts.Configuration;

namespace Capture.Core.Data.Configuration
{
    [GenerateApi(ApiTarget.PowerShell, ApiTarget.WCF)]
    public class SystemDirectiveLogic
    {
        /// <summary>
        /// Posts a directive for its target (a service endpoint or worker as machine:service), which reads it from the core database.
        /// </summary>
        [ApiMethod(Verb = "Add", Noun = "SystemDirective")]
        public static ApiReturn<int> Add(
            [SessionInject] ApiParameter<ICluster> cluster,
            [Required] ApiParameter<string> target,
            [Required] ApiParameter<string> action,
            ApiParameter<string> parameters = null,
            ApiParameter<string> status = null,
            ApiParameter<bool> received = null,
            ApiParameter<string> message = null)
        {
            var ret = new ApiReturn<int>();
            try
            {
                var clusterPtr = cluster.GetApiParameterValue();
                var targetPtr = target.GetApiParameterValue();
                var actionPtr = action.GetApiParameterValue();

                if (clusterPtr == null)
                    ret.AddError(new ArgumentNullException("cluster"));
                if (string.IsNullOrWhiteSpace(targetPtr))
                    ret.AddError(new ArgumentNullException("target"));
                if (string.IsNullOrWhiteSpace(actionPtr))
                    ret.AddError(new ArgumentNullException("action"));
                if (ret.HasErrors())
                    return ret;

                var directive = new SystemDirective(clusterPtr, targetPtr, actionPtr, parameters.GetApiParameterValue())
                {
                    Status = status.GetApiParameterValue(),
                    Received = received.GetApiParameterValue(false),
                    Message = message.GetApiParameterValue()
                };
                ret.Payload = directive.AddToDB();
            }
            catch (Exception ex)
            {
                ret.AddError(ex);
            }
            return ret;
        }
    }
}
