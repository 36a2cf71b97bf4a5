using System;
using System.Collections.Generic;
using System.Linq;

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

        public void AddError(Exception exception)
        {
            _outputRecords.Add(new ApiReturnOutputRecord(OutputRecordType.Error, exception));
        }

        public void AddDebug(string message)
        {
            _outputRecords.Add(new ApiReturnOutputRecord(OutputRecordType.Debug, message));
        }

        /// <summary>
        /// Takes on the records of a call made on the way, so that its errors count as this call's own.
        /// </summary>
        public void AppendOutputRecords(IEnumerable<ApiReturnOutputRecord> records)
        {
            _outputRecords.AddRange(records);
        }

        public bool HasErrors()
        {
            return _outputRecords.Any(r => r.Type == OutputRecordType.Error);
        }

        public bool HasError()
        {
            return HasErrors();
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
