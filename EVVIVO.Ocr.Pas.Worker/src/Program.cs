using Autofac;
using EVVIVO.Ocr.Pas.Host;
using EVVIVO.Ocr.TesseractV4.IOC;
using EVVIVO.Pas.Ocr.Contracts;
using System;
using System.IO.Pipes;
using System.Threading;

namespace EVVIVO.Ocr.Pas.Worker
{
    /// <summary>
    /// OCR worker process, started by the OcrManager with its name as the only argument. It asks the manager for work
    /// on "OcrWorkPipe"+name (one OcrWork a connection, none when the queue is empty), runs the IOcrProvider and hands
    /// the OcrResponse back on "OcrResponsePipe"+name, until the manager's pipes go away.
    /// </summary>
    class Program
    {
        const int CONNECT_TIMEOUT = 5000;
        const int IDLE_WAIT = 200;

        static void Main(string[] args)
        {
            var name = args.Length > 0 ? args[0] : "";
            var builder = new ContainerBuilder();
            builder.RegisterModule<AutofacModule>();
            using (var container = builder.Build())
            {
                var provider = container.Resolve<IOcrProvider>();
                while (true)
                {
                    OcrWork work;
                    using (var pipe = new NamedPipeClientStream(".", OcrWork.OCR_WORK_PIPE_NAME + name, PipeDirection.In))
                    {
                        try
                        {
                            pipe.Connect(CONNECT_TIMEOUT);
                        }
                        catch (TimeoutException)
                        {
                            return; // the manager has stopped
                        }
                        work = OcrManager.Deserialize<OcrWork>(pipe);
                    }
                    if (work == null)
                    {
                        Thread.Sleep(IDLE_WAIT);
                        continue;
                    }

                    OcrResponse response;
                    try
                    {
                        response = new OcrResponse(provider.Ocr(work.Image), work);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.ToString());
                        response = new OcrResponse(null, work, new ResponseStatus(ResponseStatus.Status.ERROR, ex.Message));
                    }
                    using (var pipe = new NamedPipeClientStream(".", OcrResponse.OCR_RESPONSE_NAME + name, PipeDirection.Out))
                    {
                        pipe.Connect(CONNECT_TIMEOUT);
                        OcrManager.Serialize(response, pipe);
                    }
                }
            }
        }
    }
}
