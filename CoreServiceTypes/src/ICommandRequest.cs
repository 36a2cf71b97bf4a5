namespace CoreServiceTypes
{
    /// <summary>
    /// One command of a ProcessCommands call; <see cref="Command"/> names the operation it runs.
    /// </summary>
    public interface ICommandRequest
    {
        CommandName Command { get; set; }
    }

    /// <summary>
    /// The result of one command of a ProcessCommands call; <see cref="Command"/> names the operation that made it.
    /// </summary>
    public interface ICommandResult
    {
        CommandName Command { get; set; }
    }
}
