namespace EVVIVO.IPC.Contracts
{
    public enum IPCMode
    {
        NamedPipe
    }

    public enum WorkerBitness
    {
        ProcessDefined
    }

    public enum WorkerErrorActions
    {
        RequeueAndRespawn
    }

    public enum IpcMessageType
    {
        Request,
        Response,
        Progress,
        Error
    }
}
