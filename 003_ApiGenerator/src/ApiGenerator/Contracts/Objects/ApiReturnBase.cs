using System;
using System.Collections.Generic;

namespace ApiGenerator.Contracts.Objects
{
    [Serializable]
    public class ApiReturn
    {
        private readonly List<ApiReturnOutputRecord> _outputRecords = new List<ApiReturnOutputRecord>();

        public IEnumerable<ApiReturnOutputRecord> OutputRecords { get { return _outputRecords; } }

        public void AddError(string message, Exception exception)
        {
            _outputRecords.Add(new ApiReturnOutputRecord(OutputRecordType.Error, message));
            _outputRecords.Add(new ApiReturnOutputRecord(OutputRecordType.Error, exception));
        }
    }

    [Serializable]
    public class ApiReturnOutputRecord
    {
        public ApiReturnOutputRecord(OutputRecordType type, object payload)
        {
            this.Type = type;
            this.Payload = payload;
        }

        public OutputRecordType Type { get; private set; }
        public object Payload { get; private set; }
    }
}
