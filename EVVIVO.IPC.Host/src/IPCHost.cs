using System;
using System.Collections.Concurrent;
using System.Threading;
using EVVIVO.IPC.Contracts;
using EVVIVO.Logging.Contracts;
using Newtonsoft.Json.Linq;

namespace EVVIVO.IPC.Host
{
    /// <summary>
    /// Hands queued requests to worker processes (WorkerConfig.WorkerCount of them, each started on its first request)
    /// and calls back with their responses, progress and errors.
    /// </summary>
    public class IPCHost
    {
        private readonly ILogger _logger;
        private readonly WorkerConfig _config;
        private readonly BlockingCollection<WorkItem> _queue = new BlockingCollection<WorkItem>();

        public IPCHost(ILogger logger, WorkerConfig config)
        {
            _logger = logger;
            _config = config;
            for (var i = 0; i < config.WorkerCount; i++)
            {
                new Thread(ServeQueue) { IsBackground = true, Name = config.PipeName + " worker " + i }.Start();
            }
        }

        /// <summary>
        /// Queues a request. timeLimitMinutes: how long one worker may take over it; past that the worker is killed and
        /// onError gets a TimeoutException. On an error (the worker's exception, its crash or the time limit) the host does
        /// what onError returns; RequeueAndRespawn replaces the worker and queues the request once more, but a request
        /// that fails a second time is dropped, so that a request that always fails cannot keep the workers busy.
        /// </summary>
        public void AddWork<TRequest, TResponse, TProgress>(TRequest request, Action<TResponse> onDone,
            Func<Exception, WorkerErrorActions> onError, Action<TProgress> onProgress, double timeLimitMinutes)
            where TRequest : IWorkerRequest
            where TResponse : IWorkerResponse
            where TProgress : IWorkerProgressResponse
        {
            _queue.Add(new WorkItem
            {
                Request = request,
                OnDone = body => onDone(body.ToObject<TResponse>()),
                OnError = onError,
                OnProgress = body => onProgress(body.ToObject<TProgress>()),
                TimeLimit = TimeSpan.FromMinutes(timeLimitMinutes)
            });
        }

        private void ServeQueue()
        {
            WorkerProcess worker = null;
            foreach (var work in _queue.GetConsumingEnumerable())
            {
                IpcMessage answer = null;
                Exception error;
                try
                {
                    worker = worker ?? WorkerProcess.Start(_config);
                    answer = worker.Run(work, progress => Call("progress", () => work.OnProgress(progress.Body)));
                    error = answer.Type == IpcMessageType.Error ? ReadException(answer.Body) : null;
                }
                catch (Exception ex)
                {
                    error = ex;
                    worker?.Dispose();
                    worker = null;
                }

                if (error == null)
                {
                    Call("done", () => work.OnDone(answer.Body));
                    continue;
                }

                var action = WorkerErrorActions.RequeueAndRespawn;
                if (!Call("error", () => action = work.OnError(error)))
                    continue;
                if (action == WorkerErrorActions.RequeueAndRespawn)
                {
                    worker?.Dispose();
                    worker = null;
                    if (work.Requeued)
                    {
                        _logger.Error("The {0} request {1} failed again and is dropped", _config.PipeName, work.Request.GetType().Name);
                    }
                    else
                    {
                        work.Requeued = true;
                        _queue.Add(work);
                    }
                }
            }
        }

        // An exception type that is not serializable arrives as its properties: its message is kept.
        private static Exception ReadException(JToken body)
        {
            try
            {
                return body.ToObject<Exception>();
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                return new Exception((string)body["Message"]);
            }
        }

        private bool Call(string callback, Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("The {0} callback of a request to the {1} workers failed", ex, callback, _config.PipeName);
                return false;
            }
        }
    }
}
