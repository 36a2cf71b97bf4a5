/*
 * Runs as a one-shot worker process that waits on an inbound named pipe for a single BSON-encoded
 * ScanCommand. Depending on the command, it either reports the TWAIN sources or runs a scan
 * through TwainImageCapturer. Every reply is a BSON ScanResponse written to a separate response
 * pipe, with a new client connection opened for each message. Completion and error replies
 * schedule the process to exit 100 ms later, which leaves the write time to finish.
 */
using EVVIVO.ScanHost.Contracts;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using Saraff.Twain;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Threading;

namespace EVVIVO.ScanWorker
{
    public class ScanWorker
    {
        public const string PROCESS_NAME = "EVVIVO.ScanWorker";

        /// <summary>
        /// All work happens on this thread inside the constructor, so the whole scan runs in a
        /// single-threaded COM apartment.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            new ScanWorker();
        }

        public ScanWorker()
        {
            // The constructor does the entire job through Init, and the created object is never
            // used afterwards.
            Init();
        }

        public virtual void Init()
        {
            
            Console.WriteLine("begin listening for commands");
            var command = BeginListeningForCommands();
            // A null command means reading the pipe failed; an error reply and process exit have
            // already been scheduled.
            if (command == null)
                return;

            // The capturer is built on both paths because its constructor creates the Twain32
            // instance that both listing and scanning need.
            var twainImageCapturer = new TwainImageCapturer(command);
            if(command.GetScanners)
            {
                var scanners = GetScanners(twainImageCapturer);
                SendScannerList(scanners);
            }
            else
            {
                BeginScan(command.Scanner, twainImageCapturer);
            }
        }

        public ScanCommand BeginListeningForCommands()
        {
            try
            {
                // Allows one server instance and blocks in WaitForConnection until the host
                // connects; exactly one command is read before the pipe is disposed.
                using (var pipeServer = new NamedPipeServerStream("KLScanCommandPipe", PipeDirection.In, 1, PipeTransmissionMode.Byte))
                {
                    pipeServer.WaitForConnection();
                    var command = Deserialize<ScanCommand>(pipeServer);

                    Console.WriteLine("Command recieved");
                    return command;
                }
            }
            catch (Exception e)
            {
                // Any failure, including malformed BSON, sends an error reply (which schedules
                // exit) and makes the method return null.
                SendErrorResponse(e.Message);
                Console.WriteLine(e.Message);
            }
            return null;
        }

        public List<ScannerInformation> GetScanners(TwainImageCapturer imageCapturer)
        {
            var scanners = imageCapturer.GetAvailableScanners();

            Console.WriteLine("Scanners found-");
            foreach (var scanner in scanners)
            {
                Console.WriteLine(scanner.ScannerName);
            }
            return scanners;
        }

        //need to kill the process after sending the complete response
        public void KillAfterTime(int millis)
        {
            // Being a background thread, it does not itself keep the process alive;
            // Environment.Exit(0) then ends every thread, foreground ones included.
            var terminationThread = new Thread(() =>
            {
                Thread.Sleep(millis);
                Environment.Exit(0);
            })
            { IsBackground = true };
            terminationThread.Start();
        }

        public virtual void BeginScan(ScannerInformation scanner, TwainImageCapturer imageCapturer)
        {
            Console.WriteLine("Open scanner dialog");
            // Begin blocks while acquisition runs, and pages are delivered one at a time through
            // SendPageResponse as the driver writes each file.
            imageCapturer.Begin(SendPageResponse, SendCompleteResponse, SendMessageResponse, SendErrorResponse, scanner.ScannerId, scanner.ScannerName);
            // Sends ScanFinished once Begin returns, which also schedules the exit.
            SendCompleteResponse();
        }

        public void SendPageResponse(string response, bool wasCompressed)
        {
            // Each page reply carries the written file path plus whether scanner compression was
            // in effect.
            SendResponse(ScanResponse.PageFinished(wasCompressed, response));
        }

        public void SendCompleteResponse()
        {
            SendResponse(ScanResponse.ScanFinished());
            KillAfterTime(100);
        }

        public void SendMessageResponse(List<string> messages)
        {
            SendResponse(ScanResponse.ScanMessages(messages));
        }

        public void SendErrorResponse(string error)
        {
            try
            {
                // Connects with a two-second timeout and, when connected, writes a ScanFinished
                // response; exit is scheduled whether or not it connected, and also when Connect
                // throws after the timeout.
                using (NamedPipeClientStream pipeResponseClient = new NamedPipeClientStream(".", "KLScanResponsePipe", PipeDirection.Out, PipeOptions.None, System.Security.Principal.TokenImpersonationLevel.Identification))
                {
                    pipeResponseClient.Connect(2 * 1000);
                    if (pipeResponseClient.IsConnected)
                    {
                        Console.WriteLine("COMPLETED SCAN");
                        Serialize(ScanResponse.ScanFinished(), pipeResponseClient);
                    }
                    KillAfterTime(100);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                KillAfterTime(100);
            }
        }

        public void SendScannerList(List<ScannerInformation> scanners)
        {
            SendResponse(ScanResponse.ScannerList(scanners));
        }

        private void SendResponse(object value, int waitInterval = 0, bool terminateOnTransmission = false)
        {
            try
            {
                // A new local client is opened per message; if no host is listening within 2000
                // ms, the exception is swallowed and the message is dropped.
                using (NamedPipeClientStream pipeResponseClient = new NamedPipeClientStream(".", "KLScanResponsePipe", PipeDirection.Out, PipeOptions.None, System.Security.Principal.TokenImpersonationLevel.Identification))
                {
                    pipeResponseClient.Connect(2000);
                    if (pipeResponseClient.IsConnected)
                        Serialize(value, pipeResponseClient);
                }
            }
            catch
            {
            }
            finally
            {
                // When terminateOnTransmission is set, the process exits with code 1 after the
                // attempt, whether or not it succeeded.
                if (terminateOnTransmission)
                    Environment.Exit(1);
            }
        }

        #region Serialization



        public static void Serialize(object value, Stream s)
        {
            JsonSerializer serializer = new JsonSerializer();
            // Disposing the BsonWriter ends the single document; with Json.NET defaults it also
            // closes the pipe stream, so each connection carries exactly one message.
            using (BsonWriter writer = new BsonWriter(s))
            {
                serializer.Serialize(writer, value);
            }
        }
        public static T Deserialize<T>(Stream s)
        {
            // Reads one BSON root document; T must match the shape the sender serialized.
            using (BsonReader reader = new BsonReader(s))
            {
                JsonSerializer serializer = new JsonSerializer();
                return serializer.Deserialize<T>(reader);
            }
        }
        #endregion
    }
}
