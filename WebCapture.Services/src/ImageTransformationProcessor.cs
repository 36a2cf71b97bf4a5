/*
 * Runs image transformations on a fixed pool of long-running worker tasks fed by a blocking queue.
 * AddImageForProcessing records each request in a static audit list, queues it and returns a task
 * that a worker completes with the transformed image, with null on failure, or with the thrown
 * exception. Workers remove the request from the audit list once the transform has run, so
 * ImageTransformationQueued reports requests that are waiting or in progress. Dispose stops new
 * work; workers drain what is already queued and then exit.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Image;

namespace WebCapture.Services
{
    public class ImageTransformationProcessor : IImageTransformationProcessor, IDisposable
    {
        /// <summary>
        /// Static, so every processor instance shares it, and it is always accessed under
        /// _listLock.
        /// </summary>
        static List<ProcessEvent> _transformationEventsAudit = new List<ProcessEvent>();
        static readonly object _listLock = new object();

        private readonly BlockingCollection<ProcessEvent> _eventsToProcess = new BlockingCollection<ProcessEvent>();
        private List<Task> _processingTasks;

        public bool ImageTransformationQueued(Guid imageId, ImageTransmittedQuality imageType)
        {
            lock (_listLock)
            {
                // Matches on both the image Guid and the transformation's ImageType, so the same
                // image queued at another quality returns false.
                return _transformationEventsAudit.Any(t => t.Image.ImageUUID == imageId && t.Transformation.ImageType == imageType);
            }
        }

        public ImageTransformationProcessor(int threadCount = 0)
        {
            _processingTasks = new List<Task>();
            // Example: with threadCount 0 on an 8-core machine, GetUsableCoreCount gives 7, and
            // the loop runs indexes 1 to 7, naming threads Processing Thread 1 through Processing
            // Thread 7.
            var threadsToCreate = (threadCount > 0) ? threadCount : GetUsableCoreCount();
            for (var threadIndex = 1; threadIndex < threadsToCreate + 1; threadIndex++)
            {
                var threadNumber = threadIndex;
                var task = Task.Factory.StartNew(() =>
                {
                    Thread.CurrentThread.Name = $"Processing Thread {threadNumber}";

                    foreach (var processEvent in _eventsToProcess.GetConsumingEnumerable())
                    {
                        try
                        {
                            // On success this stream passes to the returned StreamImage, which
                            // owns it from then on; on failure it is closed here.
                            MemoryStream outStream = new MemoryStream();
                            bool transformSuccess = processEvent.Transformation.Transform(processEvent.Image, outStream);
                            outStream.Position = 0; //set to beginning
                            lock (_listLock)
                            {
                                _transformationEventsAudit.Remove(processEvent);
                            }
                            if (transformSuccess)
                            {
                                processEvent.Completion.SetResult(new StreamImage(processEvent.Image.ImageUUID, outStream));
                            }
                            else
                            {
                                outStream.Close();
                                outStream.Dispose();
                                processEvent.Completion.SetResult(null);
                            }
                        }
                        catch (Exception e)
                        {

                            lock (_listLock)
                            {
                                _transformationEventsAudit.Remove(processEvent);
                            }
                            // Faults the caller's task, so the exception surfaces when that task
                            // is awaited, and the worker loop goes on with the next request.
                            processEvent.Completion.SetException(e);
                        }
                    }
                }, TaskCreationOptions.LongRunning);

                _processingTasks.Add(task);
            }
        }

        private static int GetUsableCoreCount()
        {
            // Leaves one core free: 4 cores give 3 workers, while 1 core gives Math.Max(1, 0),
            // which is 1.
            return Math.Max(1, Environment.ProcessorCount - 1);
        }

        public Task<IImage> AddImageForProcessing(IImage image, IImageTransformation transformation)
        {
            TaskCompletionSource<IImage> tcs = new TaskCompletionSource<IImage>();
            var processEvent = new ProcessEvent() { Completion = tcs, Image = image, Transformation = transformation };
            lock (_listLock)
            {
                _transformationEventsAudit.Add(processEvent);
            }
            _eventsToProcess.Add(processEvent);
            return tcs.Task;
        }

        public void Dispose()
        {
            _eventsToProcess.CompleteAdding();
        }

        private class ProcessEvent
        {
            public TaskCompletionSource<IImage> Completion;
            public IImageTransformation Transformation;
            public IImage Image;
        }
    }
}
