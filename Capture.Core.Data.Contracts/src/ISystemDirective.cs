/*
 * Describes a directive with an int id, a target, an action, parameters, status text, a received
 * flag and a message; ICoreDB.GetSystemDirectives takes target and received arguments.
 */
namespace Capture.Core.Data.Contracts
{
	public interface ISystemDirective
	{
        int ID { get; set; }
        string Target { get; set; }
        string Action { get; set; }
        string Parameters { get; set; }
        string Status { get; set; }
        bool Received { get; set; }
        string Message { get; set; }
	}
}
