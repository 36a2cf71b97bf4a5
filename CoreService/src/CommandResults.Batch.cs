namespace CoreService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Capture.Core.Data.Api.WorkItems;
    using CoreServiceTypes;
    using CoreServiceTypes.Common;

    /// <summary>Result of AddDocument.</summary>
    [Serializable]
    [KnownType(typeof(AddDocumentCommandResult))]
    public class AddDocumentCommandResult : ICommandResult
    {
        public OperationResult OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddDocument;

        public AddDocumentCommandResult(OperationResult AddDocument)
        {
            OperationResult = AddDocument;
        }
    }

    /// <summary>Result of RemovePage.</summary>
    [Serializable]
    [KnownType(typeof(RemovePageCommandResult))]
    public class RemovePageCommandResult : ICommandResult
    {
        public OperationResult OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemovePage;

        public RemovePageCommandResult(OperationResult RemovePage)
        {
            OperationResult = RemovePage;
        }
    }

    /// <summary>Result of RemoveDocument.</summary>
    [Serializable]
    [KnownType(typeof(RemoveDocumentCommandResult))]
    public class RemoveDocumentCommandResult : ICommandResult
    {
        public OperationResult OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveDocument;

        public RemoveDocumentCommandResult(OperationResult RemoveDocument)
        {
            OperationResult = RemoveDocument;
        }
    }

    /// <summary>Result of CopyPage.</summary>
    [Serializable]
    [KnownType(typeof(CopyPageCommandResult))]
    public class CopyPageCommandResult : ICommandResult
    {
        public OperationResult OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.CopyPage;

        public CopyPageCommandResult(OperationResult CopyPage)
        {
            OperationResult = CopyPage;
        }
    }

    /// <summary>Result of CopyDocument.</summary>
    [Serializable]
    [KnownType(typeof(CopyDocumentCommandResult))]
    public class CopyDocumentCommandResult : ICommandResult
    {
        public OperationResult OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.CopyDocument;

        public CopyDocumentCommandResult(OperationResult CopyDocument)
        {
            OperationResult = CopyDocument;
        }
    }

    /// <summary>Result of CommitBatch.</summary>
    [Serializable]
    [KnownType(typeof(CommitBatchCommandResult))]
    public class CommitBatchCommandResult : ICommandResult
    {
        public OperationResult OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.CommitBatch;

        public CommitBatchCommandResult(OperationResult CommitBatch)
        {
            OperationResult = CommitBatch;
        }
    }

    /// <summary>Result of DeleteBatch.</summary>
    [Serializable]
    [KnownType(typeof(DeleteBatchCommandResult))]
    public class DeleteBatchCommandResult : ICommandResult
    {
        public OperationResult OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.DeleteBatch;

        public DeleteBatchCommandResult(OperationResult DeleteBatch)
        {
            OperationResult = DeleteBatch;
        }
    }

    /// <summary>Result of GetBatch.</summary>
    [Serializable]
    [KnownType(typeof(GetBatchCommandResult))]
    public class GetBatchCommandResult : ICommandResult
    {
        public DataOperationResult<Batch> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetBatch;

        public GetBatchCommandResult(DataOperationResult<Batch> GetBatch)
        {
            OperationResult = GetBatch;
        }
    }

    /// <summary>Result of GetBatches.</summary>
    [Serializable]
    [KnownType(typeof(GetBatchesCommandResult))]
    public class GetBatchesCommandResult : ICommandResult
    {
        public DataOperationResult<List<Batch>> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetBatches;

        public GetBatchesCommandResult(DataOperationResult<List<Batch>> GetBatches)
        {
            OperationResult = GetBatches;
        }
    }

    /// <summary>Result of GetPageBytes.</summary>
    [Serializable]
    [KnownType(typeof(GetPageBytesCommandResult))]
    public class GetPageBytesCommandResult : ICommandResult
    {
        public DataOperationResult<byte[]> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetPageBytes;

        public GetPageBytesCommandResult(DataOperationResult<byte[]> GetPageBytes)
        {
            OperationResult = GetPageBytes;
        }
    }

    /// <summary>Result of GetPagesBytes.</summary>
    [Serializable]
    [KnownType(typeof(GetPagesBytesCommandResult))]
    public class GetPagesBytesCommandResult : ICommandResult
    {
        public DataOperationResult<byte[]> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.GetPagesBytes;

        public GetPagesBytesCommandResult(DataOperationResult<byte[]> GetPagesBytes)
        {
            OperationResult = GetPagesBytes;
        }
    }

    /// <summary>Result of LockBatch.</summary>
    [Serializable]
    [KnownType(typeof(LockBatchCommandResult))]
    public class LockBatchCommandResult : ICommandResult
    {
        public OperationResult OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.LockBatch;

        public LockBatchCommandResult(OperationResult LockBatch)
        {
            OperationResult = LockBatch;
        }
    }

    /// <summary>Result of MoveDocument.</summary>
    [Serializable]
    [KnownType(typeof(MoveDocumentCommandResult))]
    public class MoveDocumentCommandResult : ICommandResult
    {
        public OperationResult OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.MoveDocument;

        public MoveDocumentCommandResult(OperationResult MoveDocument)
        {
            OperationResult = MoveDocument;
        }
    }

    /// <summary>Result of MovePage.</summary>
    [Serializable]
    [KnownType(typeof(MovePageCommandResult))]
    public class MovePageCommandResult : ICommandResult
    {
        public OperationResult OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.MovePage;

        public MovePageCommandResult(OperationResult MovePage)
        {
            OperationResult = MovePage;
        }
    }

    /// <summary>Result of SaveBatch.</summary>
    [Serializable]
    [KnownType(typeof(SaveBatchCommandResult))]
    public class SaveBatchCommandResult : ICommandResult
    {
        public OperationResult OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SaveBatch;

        public SaveBatchCommandResult(OperationResult SaveBatch)
        {
            OperationResult = SaveBatch;
        }
    }

    /// <summary>Result of SetBatch.</summary>
    [Serializable]
    [KnownType(typeof(SetBatchCommandResult))]
    public class SetBatchCommandResult : ICommandResult
    {
        public OperationResult OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetBatch;

        public SetBatchCommandResult(OperationResult SetBatch)
        {
            OperationResult = SetBatch;
        }
    }

    /// <summary>Result of SetBatchMetadata.</summary>
    [Serializable]
    [KnownType(typeof(SetBatchMetadataCommandResult))]
    public class SetBatchMetadataCommandResult : ICommandResult
    {
        public OperationResult OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetBatchMetadata;

        public SetBatchMetadataCommandResult(OperationResult SetBatchMetadata)
        {
            OperationResult = SetBatchMetadata;
        }
    }

    /// <summary>Result of SetDocumentMetadata.</summary>
    [Serializable]
    [KnownType(typeof(SetDocumentMetadataCommandResult))]
    public class SetDocumentMetadataCommandResult : ICommandResult
    {
        public OperationResult OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetDocumentMetadata;

        public SetDocumentMetadataCommandResult(OperationResult SetDocumentMetadata)
        {
            OperationResult = SetDocumentMetadata;
        }
    }

    /// <summary>Result of TryGetManualBatch.</summary>
    [Serializable]
    [KnownType(typeof(TryGetManualBatchCommandResult))]
    public class TryGetManualBatchCommandResult : ICommandResult
    {
        public DataOperationResult<Batch> OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.TryGetManualBatch;

        public TryGetManualBatchCommandResult(DataOperationResult<Batch> TryGetManualBatch)
        {
            OperationResult = TryGetManualBatch;
        }
    }

    /// <summary>Result of KeepBatchAlive.</summary>
    [Serializable]
    [KnownType(typeof(KeepBatchAliveCommandResult))]
    public class KeepBatchAliveCommandResult : ICommandResult
    {
        public OperationResult OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.KeepBatchAlive;

        public KeepBatchAliveCommandResult(OperationResult KeepBatchAlive)
        {
            OperationResult = KeepBatchAlive;
        }
    }

    /// <summary>Result of RemovePageMetadata.</summary>
    [Serializable]
    [KnownType(typeof(RemovePageMetadataCommandResult))]
    public class RemovePageMetadataCommandResult : ICommandResult
    {
        public OperationResult OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemovePageMetadata;

        public RemovePageMetadataCommandResult(OperationResult RemovePageMetadata)
        {
            OperationResult = RemovePageMetadata;
        }
    }

    /// <summary>Result of RemoveBatchMetadata.</summary>
    [Serializable]
    [KnownType(typeof(RemoveBatchMetadataCommandResult))]
    public class RemoveBatchMetadataCommandResult : ICommandResult
    {
        public OperationResult OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveBatchMetadata;

        public RemoveBatchMetadataCommandResult(OperationResult RemoveBatchMetadata)
        {
            OperationResult = RemoveBatchMetadata;
        }
    }

    /// <summary>Result of AddPage.</summary>
    [Serializable]
    [KnownType(typeof(AddPageCommandResult))]
    public class AddPageCommandResult : ICommandResult
    {
        public OperationResult OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.AddPage;

        public AddPageCommandResult(OperationResult AddPage)
        {
            OperationResult = AddPage;
        }
    }

    /// <summary>Result of SetPageMetadata.</summary>
    [Serializable]
    [KnownType(typeof(SetPageMetadataCommandResult))]
    public class SetPageMetadataCommandResult : ICommandResult
    {
        public OperationResult OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.SetPageMetadata;

        public SetPageMetadataCommandResult(OperationResult SetPageMetadata)
        {
            OperationResult = SetPageMetadata;
        }
    }

    /// <summary>Result of UnlockBatch.</summary>
    [Serializable]
    [KnownType(typeof(UnlockBatchCommandResult))]
    public class UnlockBatchCommandResult : ICommandResult
    {
        public OperationResult OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.UnlockBatch;

        public UnlockBatchCommandResult(OperationResult UnlockBatch)
        {
            OperationResult = UnlockBatch;
        }
    }

    /// <summary>Result of RemoveDocumentMetadata.</summary>
    [Serializable]
    [KnownType(typeof(RemoveDocumentMetadataCommandResult))]
    public class RemoveDocumentMetadataCommandResult : ICommandResult
    {
        public OperationResult OperationResult;
        CommandName ICommandResult.Command { get { return _command; } set { _command = value; } }
        private CommandName _command = CommandName.RemoveDocumentMetadata;

        public RemoveDocumentMetadataCommandResult(OperationResult RemoveDocumentMetadata)
        {
            OperationResult = RemoveDocumentMetadata;
        }
    }
}
