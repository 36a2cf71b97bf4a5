using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EVVIVO.IPC.Contracts
{
    /// <summary>
    /// One message between the host and a worker: a JSON object on a line of its own.
    /// </summary>
    public class IpcMessage
    {
        public IpcMessageType Type { get; set; }
        public JToken Body { get; set; }

        public static void Write(TextWriter writer, IpcMessageType type, object body)
        {
            var message = new IpcMessage { Type = type, Body = body == null ? null : JToken.FromObject(body) };
            writer.WriteLine(JsonConvert.SerializeObject(message));
            writer.Flush();
        }

        public static IpcMessage Read(TextReader reader)
        {
            var line = reader.ReadLine();
            return line == null ? null : JsonConvert.DeserializeObject<IpcMessage>(line);
        }
    }
}
