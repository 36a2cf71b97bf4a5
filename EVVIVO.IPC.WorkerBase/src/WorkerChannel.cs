using System.IO;
using EVVIVO.IPC.Contracts;

namespace EVVIVO.IPC.WorkerBase
{
    /// <summary>
    /// What a worker's DoWork gets to report back to the host over its pipe.
    /// </summary>
    internal class WorkerChannel<TProgress> : IIpcLogger, IProgessNotifier<TProgress>
        where TProgress : IWorkerProgressResponse
    {
        private readonly TextWriter _writer;

        public WorkerChannel(TextWriter writer)
        {
            _writer = writer;
        }

        public void Notify(TProgress progress)
        {
            lock (_writer)
            {
                IpcMessage.Write(_writer, IpcMessageType.Progress, progress);
            }
        }
    }
}
