using CoreServiceTypes;
using CoreServiceTypes.Common;
using Capture.Core.Data.Api.Configuration;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CoreService
{

    /// <summary>
    /// command result returned to the API consumer by GetActivities function
    /// </summary>
    [System.Serializable]
    [KnownType(typeof(GetActivitiesCommandResult))]
    public class GetActivitiesCommandResult : ICommandResult
    {
        public DataOperationResult<
		      List<Activity>> OperationResult;
		        
        CommandName ICommandResult.Command
        { get { return this._command; } set { this._command = value; } }
        private CommandName _command = CommandName.GetActivities;
        /// <summary>
        /// constructor for result class
        /// </summary>
        /// <param name="GetActivities">operation result</param>
        public GetActivitiesCommandResult(DataOperationResult<
		      List<Activity>> GetActivities)
        {
            OperationResult = GetActivities;
        }
    }
}
