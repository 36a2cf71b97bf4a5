/*
 * Wraps the outcomes of seven endpoint start, stop and update commands as ICommandResult objects,
 * one class per command. Each class holds a DataOperationResult, which is bool for the five start
 * and stop commands and string for the two update commands, and receives it through its only
 * constructor. Each class also tags itself with a fixed CommandName, set by a private field
 * initializer. The Command property is implemented explicitly, so callers reach it only through an
 * ICommandResult reference, and its setter lets them overwrite that tag. The classes share no
 * state and need no call order beyond construction.
 */
using System;
using CoreServiceTypes;

namespace CoreService
{
    
    
    /// <summary>
    /// Carries the result of starting one specific endpoint. The KnownType attribute names this
    /// same class, so a serializer that meets it behind an ICommandResult reference can resolve the
    /// concrete type.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownType(typeof(StartServiceEndpointSpecificEndpointCommandResult))]
    public class StartServiceEndpointSpecificEndpointCommandResult : ICommandResult {
        
        /// <summary>
        /// Holds the outcome as handed to the constructor, which stores the argument as given, so
        /// passing null leaves this field null.
        /// </summary>
        public CoreServiceTypes.Common.DataOperationResult<bool> OperationResult;
        public StartServiceEndpointSpecificEndpointCommandResult(CoreServiceTypes.Common.DataOperationResult<bool> StartServiceEndpointSpecificEndpoint)
        {
            this.OperationResult = StartServiceEndpointSpecificEndpoint;
        }


        #region ICommandResult Members
        /// <summary>
        /// Explicit implementation: the member is reachable only through an ICommandResult
        /// reference. It reads and writes _command, so a caller can relabel the result after
        /// construction.
        /// </summary>
        CommandName ICommandResult.Command
        {
            get
            {
                return _command;
            }
            set
            {
                _command = value;
            }
        }
        /// <summary>
        /// Field initializers run before the constructor body, so every new instance reports this
        /// command until the setter replaces it.
        /// </summary>
        private CommandName _command = CommandName.StartServiceEndpointSpecificEndpoint;
        #endregion
    }
    
    /// <summary>
    /// Result of stopping a set of endpoints. It has the same shape as the other stop results and
    /// differs only in the CommandName it reports.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownType(typeof(StopServiceEndpointEndpointSetCommandResult))]
    public class StopServiceEndpointEndpointSetCommandResult : ICommandResult {
        
        public CoreServiceTypes.Common.DataOperationResult<bool> OperationResult;
        public StopServiceEndpointEndpointSetCommandResult(CoreServiceTypes.Common.DataOperationResult<bool> StopServiceEndpointEndpointSet)
        {
            this.OperationResult = StopServiceEndpointEndpointSet;
        }


        #region ICommandResult Members
        /// <summary>
        /// Returns StopServiceEndpointEndpointSet unless a caller has assigned another value
        /// through this setter.
        /// </summary>
        CommandName ICommandResult.Command
        {
            get
            {
                return _command;
            }
            set
            {
                _command = value;
            }
        }
        private CommandName _command = CommandName.StopServiceEndpointEndpointSet;
        #endregion
    }
    
    /// <summary>
    /// Result of stopping endpoints with explicitly supplied credentials. The payload stays bool,
    /// like the other start and stop results.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownType(typeof(StopServiceEndpointEndpointExplicitCredentialsCommandResult))]
    public class StopServiceEndpointEndpointExplicitCredentialsCommandResult : ICommandResult {
        
        public CoreServiceTypes.Common.DataOperationResult<bool> OperationResult;
        public StopServiceEndpointEndpointExplicitCredentialsCommandResult(CoreServiceTypes.Common.DataOperationResult<bool> StopServiceEndpointEndpointExplicitCredentials)
        {
            this.OperationResult = StopServiceEndpointEndpointExplicitCredentials;
        }


        #region ICommandResult Members
        /// <summary>
        /// Same explicit pattern as the other classes; the value starts as
        /// StopServiceEndpointEndpointExplicitCredentials.
        /// </summary>
        CommandName ICommandResult.Command
        {
            get
            {
                return _command;
            }
            set
            {
                _command = value;
            }
        }
        private CommandName _command = CommandName.StopServiceEndpointEndpointExplicitCredentials;
        #endregion
    }
    
    /// <summary>
    /// Result of stopping a specific endpoint with explicit credentials. This is the credentialed
    /// counterpart of the specific-endpoint stop result below.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownType(typeof(StopServiceEndpointSpecificExplicitCredentialsCommandResult))]
    public class StopServiceEndpointSpecificExplicitCredentialsCommandResult : ICommandResult {
        
        public CoreServiceTypes.Common.DataOperationResult<bool> OperationResult;
        public StopServiceEndpointSpecificExplicitCredentialsCommandResult(CoreServiceTypes.Common.DataOperationResult<bool> StopServiceEndpointSpecificExplicitCredentials)
        {
            this.OperationResult = StopServiceEndpointSpecificExplicitCredentials;
        }


        #region ICommandResult Members
        CommandName ICommandResult.Command
        {
            get
            {
                return _command;
            }
            set
            {
                _command = value;
            }
        }
        private CommandName _command = CommandName.StopServiceEndpointSpecificExplicitCredentials;
        #endregion
    }
    
    /// <summary>
    /// Result of stopping one specific endpoint. It mirrors the start result above, except for the
    /// CommandName it reports.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownType(typeof(StopServiceEndpointSpecificEndpointCommandResult))]
    public class StopServiceEndpointSpecificEndpointCommandResult : ICommandResult {
        
        public CoreServiceTypes.Common.DataOperationResult<bool> OperationResult;
        public StopServiceEndpointSpecificEndpointCommandResult(CoreServiceTypes.Common.DataOperationResult<bool> StopServiceEndpointSpecificEndpoint)
        {
            this.OperationResult = StopServiceEndpointSpecificEndpoint;
        }

        #region ICommandResult Members
        /// <summary>
        /// Backed by _command, which initially holds StopServiceEndpointSpecificEndpoint.
        /// </summary>
        CommandName ICommandResult.Command
        {
            get
            {
                return _command;
            }
            set
            {
                _command = value;
            }
        }
        private CommandName _command = CommandName.StopServiceEndpointSpecificEndpoint;
        #endregion
    }
    
    /// <summary>
    /// Update results carry a string payload instead of bool. What the string holds is decided by
    /// whoever builds the DataOperationResult.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownType(typeof(UpdateServiceEndpointExplicitCredentialsCommandResult))]
    public class UpdateServiceEndpointExplicitCredentialsCommandResult : ICommandResult {
        
        public CoreServiceTypes.Common.DataOperationResult<string> OperationResult;
        public UpdateServiceEndpointExplicitCredentialsCommandResult(CoreServiceTypes.Common.DataOperationResult<string> UpdateServiceEndpointExplicitCredentials)
        {
            this.OperationResult = UpdateServiceEndpointExplicitCredentials;
        }

        #region ICommandResult Members
        /// <summary>
        /// Reports UpdateServiceEndpointExplicitCredentials until reassigned through the interface.
        /// </summary>
        CommandName ICommandResult.Command
        {
            get
            {
                return _command;
            }
            set
            {
                _command = value;
            }
        }
        private CommandName _command = CommandName.UpdateServiceEndpointExplicitCredentials;
        #endregion
    }
    
    /// <summary>
    /// Result of updating an endpoint from a credential object. It has the same string payload as
    /// the explicit-credentials update, and only its command tag differs.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownType(typeof(UpdateServiceEndpointCredentialObjectCommandResult))]
    public class UpdateServiceEndpointCredentialObjectCommandResult : ICommandResult {
        
        public CoreServiceTypes.Common.DataOperationResult<string> OperationResult;
        public UpdateServiceEndpointCredentialObjectCommandResult(CoreServiceTypes.Common.DataOperationResult<string> UpdateServiceEndpointCredentialObject)
        {
            this.OperationResult = UpdateServiceEndpointCredentialObject;
        }
        #region ICommandResult Members
        CommandName ICommandResult.Command
        {
            get
            {
                return _command;
            }
            set
            {
                _command = value;
            }
        }
        /// <summary>
        /// Every instance starts tagged UpdateServiceEndpointCredentialObject, which distinguishes
        /// it from the other update result that shares the same payload type.
        /// </summary>
        private CommandName _command = CommandName.UpdateServiceEndpointCredentialObject;
        #endregion
    }
}
