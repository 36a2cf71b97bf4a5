/*
 * Commands passed to ProcessCommand are queued and drained by one background task. For each
 * command, the task picks the first handler whose CommandHandled matches and asks it for an
 * execution-queue name from the message. It then hands the event to the ProcessingQueue with that
 * name, creating the queue on first use. Events that yield the same name share one
 * ProcessingQueue. Dispose only marks the queue complete; the loop ends after the remaining events
 * are drained, and Dispose does not wait for it.
 */
using System;
using System.Linq;
using System.Threading;
using System.Collections.Concurrent;
using WebCapture.Contracts;
using WebCapture.Contracts.Commands;
using EVVIVO.Logging.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace WebCapture.Services
{
    /// <summary>
    /// Pairs a command with its message text so both travel together through the blocking queue.
    /// </summary>
    public class CommandEvent
    {
        public WebCaptureCommand WebCaptureCommand { get; set; }
        public string Message { get; set; }
    }

    public class CommandProcessor : ICommandProcessor, IDisposable
    {
        private readonly ICommandHandler[] _commandHandlers;
        private readonly EVVIVO.Logging.Contracts.ILogger _logger;
        private Task _longRunningTask = null;
        private readonly BlockingCollection<CommandEvent> _eventsToProcess = new BlockingCollection<CommandEvent>();

        /// <summary>
        /// Keyed by execution-queue name; entries are created lazily and kept for the life of the
        /// processor.
        /// </summary>
        private readonly ConcurrentDictionary<string, ProcessingQueue> _processingQueues = new ConcurrentDictionary<string, ProcessingQueue>();

        public CommandProcessor(ICommandHandler[] commandHandlers, EVVIVO.Logging.Contracts.ILogger logger)
        {
            _commandHandlers = commandHandlers;
            _logger = logger;
            _longRunningTask = Task.Factory.StartNew(() =>
            {
                Thread.CurrentThread.Name = "Command Thread";

                foreach (CommandEvent evt in _eventsToProcess.GetConsumingEnumerable())
                {
                    try
                    {
                        // First throws InvalidOperationException when no handler matches. The
                        // catch below logs it and drops that event, and the loop carries on with
                        // the next one.
                        var queueKey = _commandHandlers
                            .First(ch => ch.CommandHandled == evt.WebCaptureCommand)
                            .GetExecutionQueueNameFromString(evt.Message);

                        // The new ProcessingQueue receives the full handler array and the queue
                        // name, not only the handler that matched.
                        _processingQueues
                            .GetOrAdd(queueKey, s => new ProcessingQueue(commandHandlers, s, _logger))
                            .AddWork(evt);
                    }
                    catch (Exception ex)
                    {
                        logger.Fatal("Error in Command Processor ", ex);
                    }
                }
            });
        }

        public void ProcessCommand(WebCaptureCommand webCaptureCommand, string message)
        {
            // After Dispose has called CompleteAdding, BlockingCollection.Add throws
            // InvalidOperationException, so commands cannot be queued after disposal.
            _eventsToProcess.Add(new CommandEvent() { Message = message, WebCaptureCommand = webCaptureCommand });
        }

        public void Dispose()
        {
            _eventsToProcess.CompleteAdding();
        }
    }
}
