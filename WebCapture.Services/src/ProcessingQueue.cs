/*
 * Runs queued command events one at a time, in arrival order, on a single background task per
 * queue. AddWork enqueues the event and counts it, and starts a new task only when the count was
 * zero, so none is running. That task drains the queue, counting each event down, and ends when the
 * count reaches zero; the next AddWork call starts another.
 */
using EVVIVO.Logging.Contracts;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WebCapture.Contracts;

namespace WebCapture.Services
{
    public class ProcessingQueue
    {
        public string QueueName { get; set; }

        private readonly ConcurrentQueue<CommandEvent> _eventsToProcess = new ConcurrentQueue<CommandEvent>();
        private readonly ICommandHandler[] _commandHandlers;
        private readonly ILogger _logger;
        private Task _task;
        private int _pendingEvents;

        public ProcessingQueue(ICommandHandler[] commandHandlers, string queueName, ILogger logger)
        {
            QueueName = queueName;
            _commandHandlers = commandHandlers;
            _logger = logger;
        }

        public void AddWork(CommandEvent commandEvent)
        {
            _eventsToProcess.Enqueue(commandEvent);
            if (Interlocked.Increment(ref _pendingEvents) == 1)
            {
                _task = Task.Factory.StartNew(() =>
                {
                    Thread.CurrentThread.Name = QueueName;
                    while (_eventsToProcess.TryDequeue(out CommandEvent result))
                    {
                        try
                        {
                            // Each event goes to the first handler whose CommandHandled equals its
                            // command. The async handler is waited on, so commands never overlap.
                            // If no handler matches, First throws, and that is logged like a
                            // handler error.
                            _commandHandlers.First(ch => ch.CommandHandled == result.WebCaptureCommand).HandleStringCommandAsync(result.Message).Wait();
                        }
                        catch (Exception e)
                        {
                            _logger.Error("Error In Processing Queue ", e);
                        }
                        if (Interlocked.Decrement(ref _pendingEvents) == 0)
                            break;
                    }
                });
            }
        }
    }
}
