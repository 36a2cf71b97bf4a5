using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using EVVIVO.IPC.Contracts;
using EVVIVO.Logging.Contracts;
using Xunit;

namespace EVVIVO.IPC.Host.Tests
{
    public class IPCHostTests
    {
        private const int Wait = 20000;

        private readonly ErrorLog _log = new ErrorLog();
        private readonly IPCHost _host;
        private readonly List<Exception> _errors = new List<Exception>();
        private readonly TaskCompletionSource<string> _done = new TaskCompletionSource<string>();

        public IPCHostTests()
        {
            var config = WorkerConfig.CreateWorkerConfig<TestWork, TestWorkResponse, TestWorkProgress>("ipctest",
                typeof(TestWorker).Assembly.Location, IPCMode.NamedPipe, 1, WorkerBitness.ProcessDefined);
            _host = new IPCHost(_log, config);
        }

        private void AddWork(TestWork work, double timeLimitMinutes = 0.5, Action<TestWorkProgress> onProgress = null)
        {
            _host.AddWork<TestWork, TestWorkResponse, TestWorkProgress>(work, response => _done.SetResult(response.Text),
                exception =>
                {
                    lock (_errors) _errors.Add(exception);
                    return WorkerErrorActions.RequeueAndRespawn;
                }, onProgress ?? (progress => { }), timeLimitMinutes);
        }

        [Fact]
        public void A_worker_process_answers_a_request_and_reports_progress()
        {
            var percent = 0;
            AddWork(new TestWork { Text = "page" }, onProgress: progress => percent = progress.Percent);

            Assert.True(_done.Task.Wait(Wait));
            Assert.Equal("PAGE", _done.Task.Result);
            Assert.Equal(50, percent);
        }

        [Fact]
        public void A_worker_exception_reaches_onError_and_the_request_is_dropped_after_one_retry()
        {
            AddWork(new TestWork { Text = "page", Action = TestAction.Throw });

            Assert.True(_log.Dropped.Wait(Wait));
            Assert.Equal(2, _errors.Count);
            Assert.Equal("cannot read page", _errors[0].Message);
            Assert.False(_done.Task.IsCompleted);
        }

        [Fact]
        public void A_killed_worker_is_replaced_and_the_request_answered_by_the_new_one()
        {
            var marker = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            try
            {
                AddWork(new TestWork { Text = "page", Action = TestAction.DieOnce, MarkerFile = marker });

                Assert.True(_done.Task.Wait(Wait));
                Assert.Equal("PAGE", _done.Task.Result);
                Assert.IsType<IOException>(Assert.Single(_errors));
            }
            finally
            {
                File.Delete(marker);
            }
        }

        [Fact]
        public void A_worker_over_the_time_limit_is_stopped()
        {
            AddWork(new TestWork { Text = "page", Action = TestAction.Hang }, 0.005);

            Assert.True(_log.Dropped.Wait(Wait));
            Assert.IsType<TimeoutException>(_errors[0]);
        }

        [Fact]
        public void A_throwing_callback_leaves_the_worker_serving()
        {
            _host.AddWork<TestWork, TestWorkResponse, TestWorkProgress>(new TestWork { Text = "first" },
                response => throw new InvalidOperationException("caller fault"), exception => WorkerErrorActions.RequeueAndRespawn,
                progress => { }, 0.5);
            AddWork(new TestWork { Text = "second" });

            Assert.True(_done.Task.Wait(Wait));
            Assert.Equal("SECOND", _done.Task.Result);
            Assert.Contains("done callback", Assert.Single(_log.Messages));
        }

        private class ErrorLog : ILogger
        {
            public readonly List<string> Messages = new List<string>();
            public readonly ManualResetEventSlim Dropped = new ManualResetEventSlim();

            public void Error(string message, params object[] args)
            {
                lock (Messages) Messages.Add(string.Format(message, args));
                if (message.Contains("dropped")) Dropped.Set();
            }

            public void Error(string message, Exception exception, params object[] args) => Error(message, args);
            public void Always(string message, params object[] args) { }
            public void Critical(string message, params object[] args) { }
            public void Critical(string message, Exception exception, params object[] args) { }
            public void Debug(string message, params object[] args) { }
            public void Fatal(string message, params object[] args) { }
            public void Fatal(string message, Exception exception, params object[] args) { }
            public void Info(string message, params object[] args) { }
            public void Verbose(string message, params object[] args) { }
            public void Warning(string message, params object[] args) { }
        }
    }
}
