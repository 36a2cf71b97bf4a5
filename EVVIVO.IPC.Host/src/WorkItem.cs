using System;
using EVVIVO.IPC.Contracts;
using Newtonsoft.Json.Linq;

namespace EVVIVO.IPC.Host
{
    internal class WorkItem
    {
        public object Request;
        public Action<JToken> OnDone;
        public Func<Exception, WorkerErrorActions> OnError;
        public Action<JToken> OnProgress;
        public TimeSpan TimeLimit;
        public bool Requeued;
    }
}
