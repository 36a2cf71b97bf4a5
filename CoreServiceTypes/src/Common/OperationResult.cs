using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace CoreServiceTypes.Common
{
    /// <summary>
    /// Outcome of a service operation: the messages it collected and its state. The operations add their error
    /// messages without setting the state, and callers test <c>State != 0</c>; so unless a failing state was set,
    /// the state is that of the first message that is not a success.
    /// </summary>
    [DataContract]
    public class OperationResult
    {
        private OperationResultState _state;

        private List<OperationResultMessage> _resultMessages;

        [DataMember]
        public OperationResultState State
        {
            get
            {
                return _state != OperationResultState.Success
                    ? _state
                    : ResultMessages.Select(m => m.State).FirstOrDefault(s => s != OperationResultState.Success);
            }
            set { _state = value; }
        }

        [DataMember]
        public List<OperationResultMessage> ResultMessages
        {
            get { return _resultMessages ?? (_resultMessages = new List<OperationResultMessage>()); }
            set { _resultMessages = value; }
        }
    }

    /// <summary>
    /// Outcome of a service operation that returns data.
    /// </summary>
    [DataContract]
    public class DataOperationResult<T> : OperationResult
    {
        public DataOperationResult()
        {
        }

        public DataOperationResult(T data)
        {
            Data = data;
        }

        [DataMember]
        public T Data { get; set; }
    }

    /// <summary>
    /// One message of an operation result.
    /// </summary>
    [DataContract]
    public class OperationResultMessage
    {
        [DataMember]
        public string MessageRaw { get; set; }

        [DataMember]
        public OperationResultState State { get; set; }
    }

    public enum OperationResultState
    {
        Success,
        Failure,
        Error,
        Fatal,
        Systemfailure
    }
}
