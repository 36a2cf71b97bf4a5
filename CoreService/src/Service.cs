namespace CoreService
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Web;
    using Capture.Core.Data.Api.Configuration;
    using Capture.Core.Data.Api.Jobs;
    using Capture.Core.Data.Contracts.Jobs;
    using Capture.Core.Data.Contracts.WorkItems;
    using CoreServiceTypes;
    using EVVIVO.Logging.Contracts;
    using EVVIVO.Logging.Multicast;
    using EVVIVO.Logging.Multicast.Contracts;
    
    /// <summary>
    /// Request for GetJobScheduleWeeklyByObject
    /// </summary>
    [Serializable]
    [KnownType(typeof(GetJobScheduleWeeklyByObjectCommandRequest))]
    public class GetJobScheduleWeeklyByObjectCommandRequest : ICommandRequest
    {
        /// <summary>
        /// jobSchedule
        /// </summary>
        public Capture.Core.Data.Api.Jobs.JobSchedule JobSchedule;
        
        private CommandName _command = CommandName.GetJobScheduleWeeklyByObject;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// GetJobScheduleWeeklyByObject
        /// </summary>
        public GetJobScheduleWeeklyByObjectCommandRequest(Capture.Core.Data.Api.Jobs.JobSchedule jobSchedule)
        {
            this.JobSchedule = jobSchedule;
        }
    }
    
    /// <summary>
    /// Request for GetJobScheduleWeeklyById
    /// </summary>
    [Serializable]
    [KnownType(typeof(GetJobScheduleWeeklyByIdCommandRequest))]
    public class GetJobScheduleWeeklyByIdCommandRequest : ICommandRequest
    {
        /// <summary>
        /// jobScheduleId
        /// </summary>
        public System.Nullable<System.Guid> JobScheduleId;
        
        private CommandName _command = CommandName.GetJobScheduleWeeklyById;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// GetJobScheduleWeeklyById
        /// </summary>
        public GetJobScheduleWeeklyByIdCommandRequest(System.Nullable<System.Guid> jobScheduleId)
        {
            this.JobScheduleId = jobScheduleId;
        }
    }
    
    /// <summary>
    /// Request for SetJobScheduleWeeklyByObject
    /// </summary>
    [Serializable]
    [KnownType(typeof(SetJobScheduleWeeklyByObjectCommandRequest))]
    public class SetJobScheduleWeeklyByObjectCommandRequest : ICommandRequest
    {
        /// <summary>
        /// jobScheduleWeekly
        /// </summary>
        public Capture.Core.Data.Api.Jobs.JobScheduleWeekly JobScheduleWeekly;
        
        private CommandName _command = CommandName.SetJobScheduleWeeklyByObject;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// SetJobScheduleWeeklyByObject
        /// </summary>
        public SetJobScheduleWeeklyByObjectCommandRequest(Capture.Core.Data.Api.Jobs.JobScheduleWeekly jobScheduleWeekly)
        {
            this.JobScheduleWeekly = jobScheduleWeekly;
        }
    }

    /// <summary>
    /// Request for SetJobScheduleWeeklyById
    /// </summary>
    [Serializable]
    [KnownType(typeof(SetJobScheduleWeeklyByIdCommandRequest))]
    public class SetJobScheduleWeeklyByIdCommandRequest : ICommandRequest
    {
        /// <summary>
        /// id
        /// </summary>
        public System.Nullable<System.Guid> Id;
        /// <summary>
        /// dayOfWeek
        /// </summary>
        public System.Nullable<Capture.Core.Data.Contracts.Jobs.Day> DayOfWeek;
        
        private CommandName _command = CommandName.SetJobScheduleWeeklyById;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// SetJobScheduleWeeklyById
        /// </summary>
        public SetJobScheduleWeeklyByIdCommandRequest(System.Nullable<System.Guid> id, System.Nullable<Capture.Core.Data.Contracts.Jobs.Day> dayOfWeek)
        {
            this.Id = id;
            this.DayOfWeek = dayOfWeek;
        }
    }
    
    /// <summary>
    /// Request for RemoveJobScheduleWeeklyByObject
    /// </summary>
    [Serializable]
    [KnownType(typeof(RemoveJobScheduleWeeklyByObjectCommandRequest))]
    public class RemoveJobScheduleWeeklyByObjectCommandRequest : ICommandRequest
    {
        /// <summary>
        /// jobScheduleWeekly
        /// </summary>
        public Capture.Core.Data.Api.Jobs.JobScheduleWeekly JobScheduleWeekly;
        /// <summary>
        /// permanent
        /// </summary>
        public bool Permanent;
        
        private CommandName _command = CommandName.RemoveJobScheduleWeeklyByObject;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// RemoveJobScheduleWeeklyByObject
        /// </summary>
        public RemoveJobScheduleWeeklyByObjectCommandRequest(Capture.Core.Data.Api.Jobs.JobScheduleWeekly jobScheduleWeekly, bool permanent)
        {
            this.JobScheduleWeekly = jobScheduleWeekly;
            this.Permanent = permanent;
        }
    }

    /// <summary>
    /// Request for RemoveJobScheduleWeeklyById
    /// </summary>
    [Serializable]
    [KnownType(typeof(RemoveJobScheduleWeeklyByIdCommandRequest))]
    public class RemoveJobScheduleWeeklyByIdCommandRequest : ICommandRequest
    {
        /// <summary>
        /// id
        /// </summary>
        public System.Nullable<System.Guid> Id;
        /// <summary>
        /// permanent
        /// </summary>
        public bool Permanent;
        
        private CommandName _command = CommandName.RemoveJobScheduleWeeklyById;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// RemoveJobScheduleWeeklyById
        /// </summary>
        public RemoveJobScheduleWeeklyByIdCommandRequest(System.Nullable<System.Guid> id, bool permanent)
        {
            this.Id = id;
            this.Permanent = permanent;
        }
    }
    
    /// <summary>
    /// Request for InsertLogEntry
    /// </summary>
    [Serializable]
    [KnownType(typeof(InsertLogEntryCommandRequest))]
    public class InsertLogEntryCommandRequest : ICommandRequest
    {
        /// <summary>
        /// Entry Date
        /// </summary>
		public DateTime EntryDate;
        /// <summary>
        /// Level
        /// </summary>
		public String Level;
        /// <summary>
        /// Message
        /// </summary>
		public String Message;
        /// <summary>
        /// MachineName
        /// </summary>
		public String MachineName;
        /// <summary>
        /// ServiceName
        /// </summary>
		public String ServiceName;
        /// <summary>
        /// ServiceType
        /// </summary>
		public String ServiceType;
        /// <summary>
        /// Code
        /// </summary>
		public Int32 Code;
        /// <summary>
        /// Cluster
        /// </summary>
		public String Cluster;
        
        private CommandName _command = CommandName.InsertLogEntry;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// InsertLogEntry
        /// </summary>
        public InsertLogEntryCommandRequest(DateTime entryDate, String level, String message, String machineName, String serviceName, String serviceType, Int32 code, String cluster)
		{
			this.EntryDate = entryDate;
			this.Level = level;
			this.Message = message;
			this.MachineName = machineName;
			this.ServiceName = serviceName;
			this.ServiceType = serviceType;
			this.Code = code;
			this.Cluster = cluster;
		}
    }

    /// <summary>
    /// Request for Logs
    /// </summary>
    [Serializable]
    [KnownType(typeof(GetLogsCommandRequest))]
    public class GetLogsCommandRequest : ICommandRequest
    {
        /// <summary>
        /// Start Date
        /// </summary>
		public DateTime StartRange;
        /// <summary>
        /// End Date
        /// </summary>
		public DateTime EndRange;
        
        private CommandName _command = CommandName.GetLogs;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// Logs
        /// </summary>
        public GetLogsCommandRequest(DateTime startRange, DateTime endRange)
		{
			this.StartRange = startRange;
			this.EndRange = endRange;
		}
    }
    
    /// <summary>
    /// Request for AddDocument
    /// </summary>
    [Serializable]
    [KnownType(typeof(AddDocumentCommandRequest))]
    public class AddDocumentCommandRequest : ICommandRequest
    {
        /// <summary>
        /// batch id
        /// </summary>
        public Guid BatchId;
        /// <summary>
        /// newDocumentId
        /// </summary>
        public Guid? NewDocumentId;
        /// <summary>
        /// documentIndex
        /// </summary>
        public int? DocumentIndex;
        /// <summary>
        /// user access key
        /// </summary>
        public string UserToken;
        
        private CommandName _command = CommandName.AddDocument;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// add document
        /// </summary>
        public AddDocumentCommandRequest(Guid batchId, Guid? newDocumentId, int? documentIndex, string userToken)
        {
            this.BatchId = batchId;
            this.NewDocumentId = newDocumentId;
            this.DocumentIndex = documentIndex;
            this.UserToken = userToken;
        }
    }
    
    /// <summary>
    /// Request for AddPage
    /// </summary>
    [Serializable]
    [KnownType(typeof(AddPageCommandRequest))]
    public class AddPageCommandRequest : ICommandRequest
    {
        /// <summary>
        /// batch id
        /// </summary>
        public Guid BatchId;
        /// <summary>
        /// this is the ID of the document within the batch
        /// </summary>
        public Guid DocumentId;
        /// <summary>
        /// specifiedPageId
        /// </summary>
        public Guid? SpecifiedPageId;
        /// <summary>
        /// extension
        /// </summary>
        public string Extension;
        /// <summary>
        /// this is the zero based index where this page should be added
        /// </summary>
        public int PageIndex;
        /// <summary>
        /// theoretically this should accept zero bytes...
        /// </summary>
        public byte[] FileStream;
        /// <summary>
        /// user access key
        /// </summary>
        public string UserToken;
        
        private CommandName _command = CommandName.AddPage;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// add page
        /// </summary>
        public AddPageCommandRequest(Guid batchId, Guid documentId, Guid? specifiedPageId, string extension, int pageIndex, byte[] fileStream, string userToken)
        {
            this.BatchId = batchId;
            this.DocumentId = documentId;
            this.SpecifiedPageId = specifiedPageId;
            this.Extension = extension;
            this.PageIndex = pageIndex;
            this.FileStream = fileStream;
            this.UserToken = userToken;
        }
    }
    
    /// <summary>
    /// Request for RemovePage
    /// </summary>
    [Serializable]
    [KnownType(typeof(RemovePageCommandRequest))]
    public class RemovePageCommandRequest : ICommandRequest
    {
        /// <summary>
        /// batch id
        /// </summary>
        public Guid BatchId;
        /// <summary>
        /// this is the ID of the document within the batch
        /// </summary>
        public Guid DocumentId;
        /// <summary>
        /// this is the ID of the page within the batch
        /// </summary>
        public Guid PageId;
        /// <summary>
        /// user access key
        /// </summary>
        public string UserToken;
        
        private CommandName _command = CommandName.RemovePage;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// remove page
        /// </summary>
        public RemovePageCommandRequest(Guid batchId, Guid documentId, Guid pageId, string userToken)
        {
            this.BatchId = batchId;
            this.DocumentId = documentId;
            this.PageId = pageId;
            this.UserToken = userToken;
        }
    }
    
    /// <summary>
    /// Request for RemoveDocument
    /// </summary>
    [Serializable]
    [KnownType(typeof(RemoveDocumentCommandRequest))]
    public class RemoveDocumentCommandRequest : ICommandRequest
    {
        /// <summary>
        /// batch id
        /// </summary>
        public Guid BatchId;
        /// <summary>
        /// this is the ID of the document within the batch
        /// </summary>
        public Guid DocumentId;
        /// <summary>
        /// user access key
        /// </summary>
        public string UserToken;
        
        private CommandName _command = CommandName.RemoveDocument;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// remove document
        /// </summary>
        public RemoveDocumentCommandRequest(Guid batchId, Guid documentId, string userToken)
        {
            this.BatchId = batchId;
            this.DocumentId = documentId;
            this.UserToken = userToken;
        }
    }
    
    /// <summary>
    /// Request for CopyPage
    /// </summary>
    [Serializable]
    [KnownType(typeof(CopyPageCommandRequest))]
    public class CopyPageCommandRequest : ICommandRequest
    {
        /// <summary>
        /// batch id
        /// </summary>
        public Guid BatchId;
        /// <summary>
        /// this is the ID of the document that the page is being copied from
        /// </summary>
        public Guid DocumentIdFrom;
        /// <summary>
        /// this is the ID of the document that the page is being added to
        /// </summary>
        public Guid DocumentIdTo;
        /// <summary>
        /// this is the ID of the page within the batch
        /// </summary>
        public Guid FromPageId;
        /// <summary>
        /// specifiedNewPageId
        /// </summary>
        public Guid? SpecifiedNewPageId;
        /// <summary>
        /// newPageIndex
        /// </summary>
        public int? NewPageIndex;
        /// <summary>
        /// user access key
        /// </summary>
        public string UserToken;
        
        private CommandName _command = CommandName.CopyPage;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// copy page
        /// </summary>
        public CopyPageCommandRequest(Guid batchId, Guid documentIdFrom, Guid documentIdTo, Guid fromPageId, Guid? specifiedNewPageId, int? newPageIndex, string userToken)
        {
            this.BatchId = batchId;
            this.DocumentIdFrom = documentIdFrom;
            this.DocumentIdTo = documentIdTo;
            this.FromPageId = fromPageId;
            this.SpecifiedNewPageId = specifiedNewPageId;
            this.NewPageIndex = newPageIndex;
            this.UserToken = userToken;
        }
    }

    /// <summary>
    /// Request for CopyDocument
    /// </summary>
    [Serializable]
    [KnownType(typeof(CopyDocumentCommandRequest))]
    public class CopyDocumentCommandRequest : ICommandRequest
    {
        /// <summary>
        /// batch id
        /// </summary>
        public Guid BatchId;
        /// <summary>
        /// documentIdFrom
        /// </summary>
        public Guid DocumentIdFrom;
        /// <summary>
        /// newDocumentId
        /// </summary>
        public Guid NewDocumentId;
        /// <summary>
        /// newDocumentIndex
        /// </summary>
        public int? NewDocumentIndex;
        /// <summary>
        /// newPageIds
        /// </summary>
        public List<Guid> NewPageIds;
        /// <summary>
        /// user access key
        /// </summary>
        public string UserToken;
        
        private CommandName _command = CommandName.CopyDocument;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// copy document
        /// </summary>
        public CopyDocumentCommandRequest(Guid batchId, Guid documentIdFrom, Guid newDocumentId, int? newDocumentIndex, List<Guid> newPageIds, string userToken)
        {
            this.BatchId = batchId;
            this.DocumentIdFrom = documentIdFrom;
            this.NewDocumentId = newDocumentId;
            this.NewDocumentIndex = newDocumentIndex;
            this.NewPageIds = newPageIds;
            this.UserToken = userToken;
        }
    }
    
    /// <summary>
    /// Request for CommitBatch
    /// </summary>
    [Serializable]
    [KnownType(typeof(CommitBatchCommandRequest))]
    public class CommitBatchCommandRequest : ICommandRequest
    {
        /// <summary>
        /// batch id
        /// </summary>
        public Guid BatchId;
        /// <summary>
        /// user access key
        /// </summary>
        public string UserToken;
        
        private CommandName _command = CommandName.CommitBatch;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// commit batch
        /// </summary>
        public CommitBatchCommandRequest(Guid batchId, string userToken)
        {
            this.BatchId = batchId;
            this.UserToken = userToken;
        }
    }

    /// <summary>
    /// Request for DeleteBatch
    /// </summary>
    [Serializable]
    [KnownType(typeof(DeleteBatchCommandRequest))]
    public class DeleteBatchCommandRequest : ICommandRequest
    {
        /// <summary>
        /// batch id
        /// </summary>
        public Guid BatchId;
        /// <summary>
        /// user access key
        /// </summary>
        public string UserToken;
        
        private CommandName _command = CommandName.DeleteBatch;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// delete batch
        /// </summary>
        public DeleteBatchCommandRequest(Guid batchId, string userToken)
        {
            this.BatchId = batchId;
            this.UserToken = userToken;
        }
    }

    /// <summary>
    /// Request for GetBatch
    /// </summary>
    [Serializable]
    [KnownType(typeof(GetBatchCommandRequest))]
    public class GetBatchCommandRequest : ICommandRequest
    {
        /// <summary>
        /// batch id
        /// </summary>
        public Guid BatchId;
        /// <summary>
        /// user access key
        /// </summary>
        public string UserToken;
        
        private CommandName _command = CommandName.GetBatch;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// get batch
        /// </summary>
        public GetBatchCommandRequest(Guid batchId, string userToken)
        {
            this.BatchId = batchId;
            this.UserToken = userToken;
        }
    }

    /// <summary>
    /// Request for GetBatches
    /// </summary>
    [Serializable]
    [KnownType(typeof(GetBatchesCommandRequest))]
    public class GetBatchesCommandRequest : ICommandRequest
    {
        /// <summary>
        /// batch id
        /// </summary>
        public Guid BatchId;
        /// <summary>
        /// user access key
        /// </summary>
        public string UserToken;
        
        private CommandName _command = CommandName.GetBatches;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// get batches
        /// </summary>
        public GetBatchesCommandRequest(Guid batchId, string userToken)
        {
            this.BatchId = batchId;
            this.UserToken = userToken;
        }
    }

    /// <summary>
    /// Request for GetManualQueueDefinitions
    /// </summary>
    [Serializable]
    [KnownType(typeof(GetManualQueueDefinitionsCommandRequest))]
    public class GetManualQueueDefinitionsCommandRequest : ICommandRequest
    {
        private CommandName _command = CommandName.GetManualQueueDefinitions;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// GetManualQueueDefinitions
        /// </summary>
        public GetManualQueueDefinitionsCommandRequest()
        {
        }
    }
    
    /// <summary>
    /// Request for GetManualQueueDelta
    /// </summary>
    [Serializable]
    [KnownType(typeof(GetManualQueueDeltaCommandRequest))]
    public class GetManualQueueDeltaCommandRequest : ICommandRequest
    {
        /// <summary>
        /// highestId
        /// </summary>
        public int HighestId;
        
        private CommandName _command = CommandName.GetManualQueueDelta;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// GetManualQueueDelta
        /// </summary>
        public GetManualQueueDeltaCommandRequest(int highestId)
        {
            this.HighestId = highestId;
        }
    }
    
    /// <summary>
    /// Request for GetPagesBytes
    /// </summary>
    [Serializable]
    [KnownType(typeof(GetPageBytesCommandRequest))]
    public class GetPagesBytesCommandRequest : ICommandRequest
    {
        /// <summary>
        /// this is the ID of the batch
        /// </summary>
        public Guid BatchID;
        /// <summary>
        /// page ids
        /// </summary>
        public List<Guid> PageIds;
        /// <summary>
        /// type of page file to return
        /// </summary>
        public PageFileType PageType;
        /// <summary>
        /// user access key
        /// </summary>
        public string UserToken;
        /// <summary>
        /// includeDeleted
        /// </summary>
        public bool IncludeDeleted;
        
        private CommandName _command = CommandName.GetPagesBytes;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// get pages bytes
        /// </summary>
        public GetPagesBytesCommandRequest(Guid batchID, List<Guid> pageIds, PageFileType pageType, string userToken, bool includeDeleted)
        {
            this.BatchID = batchID;
            this.PageIds = pageIds;
            this.PageType = pageType;
            this.UserToken = userToken;
            this.IncludeDeleted = includeDeleted;
        }
    }
    
    /// <summary>
    /// Request for GetPageBytes
    /// </summary>
    [Serializable]
    [KnownType(typeof(GetPageBytesCommandRequest))]
    public class GetPageBytesCommandRequest : ICommandRequest
    {
        /// <summary>
        /// this is the ID of the batch
        /// </summary>
        public Guid BatchID;
        /// <summary>
        /// pageId
        /// </summary>
        public Guid PageId;
        /// <summary>
        /// type of page file to return
        /// </summary>
        public PageFileType PageType;
        /// <summary>
        /// user access key
        /// </summary>
        public string UserToken;
        /// <summary>
        /// includeDeleted
        /// </summary>
        public bool IncludeDeleted;
        /// <summary>
        /// useBatchCache
        /// </summary>
        public bool UseBatchCache;
        
        private CommandName _command = CommandName.GetPageBytes;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// get page bytes
        /// </summary>
        public GetPageBytesCommandRequest(Guid batchID, Guid pageId, PageFileType pageType, string userToken, bool includeDeleted, bool useBatchCache)
        {
            this.BatchID = batchID;
            this.PageId = pageId;
            this.PageType = pageType;
            this.UserToken = userToken;
            this.IncludeDeleted = includeDeleted;
            this.UseBatchCache = useBatchCache;
        }
    }

    /// <summary>
    /// Request for LockBatch
    /// </summary>
    [Serializable]
    [KnownType(typeof(LockBatchCommandRequest))]
    public class LockBatchCommandRequest : ICommandRequest
    {
        /// <summary>
        /// batch id
        /// </summary>
        public Guid BatchId;
        /// <summary>
        /// lockWorker
        /// </summary>
        public bool LockWorker;
        /// <summary>
        /// user access key
        /// </summary>
        public string UserToken;
        
        private CommandName _command = CommandName.LockBatch;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// lock batch
        /// </summary>
        public LockBatchCommandRequest(Guid batchId, bool lockWorker, string userToken)
        {
            this.BatchId = batchId;
            this.LockWorker = lockWorker;
            this.UserToken = userToken;
        }
    }

    /// <summary>
    /// Request for MoveDocument
    /// </summary>
    [Serializable]
    [KnownType(typeof(MoveDocumentCommandRequest))]
    public class MoveDocumentCommandRequest : ICommandRequest
    {
        /// <summary>
        /// batch id
        /// </summary>
        public Guid BatchId;
        /// <summary>
        /// this is the ID of the document within the batch
        /// </summary>
        public Guid DocumentId;
        /// <summary>
        /// this is the zero based index where the document should be moved to
        /// </summary>
        public Int32 Index;
        /// <summary>
        /// user access key
        /// </summary>
        public string UserToken;
        
        private CommandName _command = CommandName.MoveDocument;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// move document
        /// </summary>
        public MoveDocumentCommandRequest(Guid batchId, Guid documentId, Int32 index, string userToken)
        {
            this.BatchId = batchId;
            this.DocumentId = documentId;
            this.Index = index;
            this.UserToken = userToken;
        }
    }
    
    /// <summary>
    /// Request for MovePage
    /// </summary>
    [Serializable]
    [KnownType(typeof(MovePageCommandRequest))]
    public class MovePageCommandRequest : ICommandRequest
    {
        /// <summary>
        /// batch id
        /// </summary>
        public Guid BatchId;
        /// <summary>
        /// this is the ID of the document within the batch
        /// </summary>
        public Guid DocumentId;
        /// <summary>
        /// this is the ID of the page within the batch
        /// </summary>
        public Guid PageId;
        /// <summary>
        /// this is the zero based index where the page should be moved to
        /// </summary>
        public Int32 Index;
        /// <summary>
        /// user access key
        /// </summary>
        public string UserToken;
        
        private CommandName _command = CommandName.MovePage;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// move page
        /// </summary>
        public MovePageCommandRequest(Guid batchId, Guid documentId, Guid pageId, Int32 index, string userToken)
        {
            this.BatchId = batchId;
            this.DocumentId = documentId;
            this.PageId = pageId;
            this.Index = index;
            this.UserToken = userToken;
        }
    }

    /// <summary>
    /// Request for SaveBatch
    /// </summary>
    [Serializable]
    [KnownType(typeof(SaveBatchCommandRequest))]
    public class SaveBatchCommandRequest : ICommandRequest
    {
        /// <summary>
        /// batch id
        /// </summary>
        public Guid BatchId;
        /// <summary>
        /// user access key
        /// </summary>
        public string UserToken;
        
        private CommandName _command = CommandName.SaveBatch;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// save batch
        /// </summary>
        public SaveBatchCommandRequest(Guid batchId, string userToken)
        {
            this.BatchId = batchId;
            this.UserToken = userToken;
        }
    }

    /// <summary>
    /// Request for SetBatch
    /// </summary>
    [Serializable]
    [KnownType(typeof(SetBatchCommandRequest))]
    public class SetBatchCommandRequest : ICommandRequest
    {
        /// <summary>
        /// batch id
        /// </summary>
        public Guid BatchId;
        /// <summary>
        /// status
        /// </summary>
        public ItemStatus? Status;
        /// <summary>
        /// stepId
        /// </summary>
        public Guid? StepId;
        /// <summary>
        /// dueDate
        /// </summary>
        public DateTime? DueDate;
        /// <summary>
        /// user access key
        /// </summary>
        public string UserToken;
        /// <summary>
        /// for setting hold details
        /// </summary>
        public Guid? HoldId;
        /// <summary>
        /// optional to update hold
        /// </summary>
        public HoldStatus? HoldStatus;
        /// <summary>
        /// optional to schedule
        /// </summary>
        public DateTime? ScheduledHoldVerification;
        
        private CommandName _command = CommandName.SetBatch;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// set batch
        /// </summary>
        public SetBatchCommandRequest(Guid batchId, ItemStatus? status, Guid? stepId, DateTime? dueDate, string userToken, Guid? holdId = default(Guid?), HoldStatus? holdStatus = default(HoldStatus?), DateTime? scheduledHoldVerification = default(DateTime?))
        {
            this.BatchId = batchId;
            this.Status = status;
            this.StepId = stepId;
            this.DueDate = dueDate;
            this.UserToken = userToken;
            this.HoldId = holdId;
            this.HoldStatus = holdStatus;
            this.ScheduledHoldVerification = scheduledHoldVerification;
        }
    }
    
    /// <summary>
    /// Request for SetBatchMetadata
    /// </summary>
    [Serializable]
    [KnownType(typeof(SetBatchMetadataCommandRequest))]
    public class SetBatchMetadataCommandRequest : ICommandRequest
    {
        /// <summary>
        /// batch id
        /// </summary>
        public Guid BatchId;
        /// <summary>
        /// class key for this metadata
        /// </summary>
        public string ClassKey;
        /// <summary>
        /// this dictionary contains the key and value to add or update metadata
        /// </summary>
        public Dictionary<string, string> MetaData;
        /// <summary>
        /// user access key
        /// </summary>
        public string UserToken;
        
        private CommandName _command = CommandName.SetBatchMetadata;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// set batch metadata
        /// </summary>
        public SetBatchMetadataCommandRequest(Guid batchId, string classKey, Dictionary<string, string> metaData, string userToken)
        {
            this.BatchId = batchId;
            this.ClassKey = classKey;
            this.MetaData = metaData;
            this.UserToken = userToken;
        }
    }

    /// <summary>
    /// Request for SetDocumentMetadata
    /// </summary>
    [Serializable]
    [KnownType(typeof(SetDocumentMetadataCommandRequest))]
    public class SetDocumentMetadataCommandRequest : ICommandRequest
    {
        /// <summary>
        /// batch id
        /// </summary>
        public Guid BatchId;
        /// <summary>
        /// document id within the batch
        /// </summary>
        public Guid DocumentId;
        /// <summary>
        /// class key for this metadata
        /// </summary>
        public string ClassKey;
        /// <summary>
        /// this dictionary contains the key and value to add or update metadata
        /// </summary>
        public Dictionary<string, string> MetaData;
        /// <summary>
        /// user access key
        /// </summary>
        public string UserToken;
        
        private CommandName _command = CommandName.SetDocumentMetadata;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// set document metadata
        /// </summary>
        public SetDocumentMetadataCommandRequest(Guid batchId, Guid documentId, string classKey, Dictionary<string, string> metaData, string userToken)
        {
            this.BatchId = batchId;
            this.DocumentId = documentId;
            this.ClassKey = classKey;
            this.MetaData = metaData;
            this.UserToken = userToken;
        }
    }
    
    /// <summary>
    /// Request for SetPageMetadata
    /// </summary>
    [Serializable]
    [KnownType(typeof(SetPageMetadataCommandRequest))]
    public class SetPageMetadataCommandRequest : ICommandRequest
    {
        /// <summary>
        /// batch id
        /// </summary>
        public Guid BatchId;
        /// <summary>
        /// page id
        /// </summary>
        public Guid PageId;
        /// <summary>
        /// class key for this metadata
        /// </summary>
        public string ClassKey;
        /// <summary>
        /// this dictionary contains the key and value to add or update metadata
        /// </summary>
        public Dictionary<string, string> MetaData;
        /// <summary>
        /// user access key
        /// </summary>
        public string UserToken;
        
        private CommandName _command = CommandName.SetPageMetadata;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// set page metadata
        /// </summary>
        public SetPageMetadataCommandRequest(Guid batchId, Guid pageId, string classKey, Dictionary<string, string> metaData, string userToken)
        {
            this.BatchId = batchId;
            this.PageId = pageId;
            this.ClassKey = classKey;
            this.MetaData = metaData;
            this.UserToken = userToken;
        }
    }

    /// <summary>
    /// Request for TryGetManualBatch
    /// </summary>
    [Serializable]
    [KnownType(typeof(TryGetManualBatchCommandRequest))]
    public class TryGetManualBatchCommandRequest : ICommandRequest
    {
        /// <summary>
        /// batch id
        /// </summary>
        public Guid BatchId;
        /// <summary>
        /// user access key
        /// </summary>
        public string UserToken;
        
        private CommandName _command = CommandName.TryGetManualBatch;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// try get manual batch
        /// </summary>
        public TryGetManualBatchCommandRequest(Guid batchId, string userToken)
        {
            this.BatchId = batchId;
            this.UserToken = userToken;
        }
    }

    /// <summary>
    /// Request for UnlockBatch
    /// </summary>
    [Serializable]
    [KnownType(typeof(UnlockBatchCommandRequest))]
    public class UnlockBatchCommandRequest : ICommandRequest
    {
        /// <summary>
        /// batch id
        /// </summary>
        public Guid BatchId;
        /// <summary>
        /// unlockWorker
        /// </summary>
        public bool UnlockWorker;
        /// <summary>
        /// unlockUser
        /// </summary>
        public bool UnlockUser;
        /// <summary>
        /// user access key
        /// </summary>
        public string UserToken;
        
        private CommandName _command = CommandName.UnlockBatch;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// unlock batch
        /// </summary>
        public UnlockBatchCommandRequest(Guid batchId, bool unlockWorker, bool unlockUser, string userToken)
        {
            this.BatchId = batchId;
            this.UnlockWorker = unlockWorker;
            this.UnlockUser = unlockUser;
            this.UserToken = userToken;
        }
    }

    /// <summary>
    /// Request for KeepBatchAlive
    /// </summary>
    [Serializable]
    [KnownType(typeof(KeepBatchAliveCommandRequest))]
    public class KeepBatchAliveCommandRequest : ICommandRequest
    {
        /// <summary>
        /// batch id
        /// </summary>
        public Guid BatchId;
        /// <summary>
        /// user access key
        /// </summary>
        public string UserToken;
        
        private CommandName _command = CommandName.KeepBatchAlive;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// keep batch alive
        /// </summary>
        public KeepBatchAliveCommandRequest(Guid batchId, string userToken)
        {
            this.BatchId = batchId;
            this.UserToken = userToken;
        }
    }

    /// <summary>
    /// Request for GetWorkflowLite
    /// </summary>
    [Serializable]
    [KnownType(typeof(GetWorkflowLiteCommandRequest))]
    public class GetWorkflowLiteCommandRequest : ICommandRequest
    {
        /// <summary>
        /// id
        /// </summary>
        public System.Nullable<System.Guid> Id;
        /// <summary>
        /// name
        /// </summary>
        public string Name;
        /// <summary>
        /// version
        /// </summary>
        public System.Nullable<int> Version;
        /// <summary>
        /// includePending
        /// </summary>
        public System.Nullable<bool> IncludePending;
        
        private CommandName _command = CommandName.GetWorkflowLite;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// GetWorkflowLite
        /// </summary>
        public GetWorkflowLiteCommandRequest(System.Nullable<System.Guid> id, string name, System.Nullable<int> version, System.Nullable<bool> includePending)
        {
            this.Id = id;
            this.Name = name;
            this.Version = version;
            this.IncludePending = includePending;
        }
    }
    
    /// <summary>
    /// Request for RemoveDocumentMetadata
    /// </summary>
    [Serializable]
    [KnownType(typeof(RemoveDocumentMetadataCommandRequest))]
    public class RemoveDocumentMetadataCommandRequest : ICommandRequest
    {
        /// <summary>
        /// batch id
        /// </summary>
        public Guid BatchId;
        /// <summary>
        /// documentId
        /// </summary>
        public Guid DocumentId;
        /// <summary>
        /// class key
        /// </summary>
        public string ClassKey;
        /// <summary>
        /// keys
        /// </summary>
        public List<string> Keys;
        /// <summary>
        /// user access key
        /// </summary>
        public string UserToken;
        
        private CommandName _command = CommandName.RemoveDocumentMetadata;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// RemoveDocumentMetadata
        /// </summary>
        public RemoveDocumentMetadataCommandRequest(Guid batchId, Guid documentId, string classKey, List<string> keys, string userToken)
        {
            this.BatchId = batchId;
            this.DocumentId = documentId;
            this.ClassKey = classKey;
            this.Keys = keys;
            this.UserToken = userToken;
        }
    }
    
    /// <summary>
    /// Request for RemovePageMetadata
    /// </summary>
    [Serializable]
    [KnownType(typeof(RemovePageMetadataCommandRequest))]
    public class RemovePageMetadataCommandRequest : ICommandRequest
    {
        /// <summary>
        /// batch id
        /// </summary>
        public Guid BatchId;
        /// <summary>
        /// pageId
        /// </summary>
        public Guid PageId;
        /// <summary>
        /// class key
        /// </summary>
        public string ClassKey;
        /// <summary>
        /// keys
        /// </summary>
        public List<string> Keys;
        /// <summary>
        /// user access key
        /// </summary>
        public string UserToken;
        
        private CommandName _command = CommandName.RemovePageMetadata;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// RemovePageMetadata
        /// </summary>
        public RemovePageMetadataCommandRequest(Guid batchId, Guid pageId, string classKey, List<string> keys, string userToken)
        {
            this.BatchId = batchId;
            this.PageId = pageId;
            this.ClassKey = classKey;
            this.Keys = keys;
            this.UserToken = userToken;
        }
    }
    
    /// <summary>
    /// Request for RemoveBatchMetadata
    /// </summary>
    [Serializable]
    [KnownType(typeof(RemoveBatchMetadataCommandRequest))]
    public class RemoveBatchMetadataCommandRequest : ICommandRequest
    {
        /// <summary>
        /// batch id
        /// </summary>
        public Guid BatchId;
        /// <summary>
        /// class key
        /// </summary>
        public string ClassKey;
        /// <summary>
        /// keys
        /// </summary>
        public List<string> Keys;
        /// <summary>
        /// user access key
        /// </summary>
        public string UserToken;
        
        private CommandName _command = CommandName.RemoveBatchMetadata;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// RemoveBatchMetadata
        /// </summary>
        public RemoveBatchMetadataCommandRequest(Guid batchId, string classKey, List<string> keys, string userToken)
        {
            this.BatchId = batchId;
            this.ClassKey = classKey;
            this.Keys = keys;
            this.UserToken = userToken;
        }
    }

    /// <summary>
    /// Request for GetVersion
    /// </summary>
    [Serializable]
    [KnownType(typeof(GetVersionCommandRequest))]
    public class GetVersionCommandRequest : ICommandRequest
    {
        private CommandName _command = CommandName.GetVersion;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// GetVersion
        /// </summary>
        public GetVersionCommandRequest()
        {
        }
    }
    
    /// <summary>
    /// Request for DownloadBatch
    /// </summary>
    [Serializable]
    [KnownType(typeof(DownloadBatchCommandRequest))]
    public class DownloadBatchCommandRequest : ICommandRequest
    {
        /// <summary>
        /// batch id
        /// </summary>
        public Guid BatchId;
        /// <summary>
        /// documentIds
        /// </summary>
        public List<Guid> DocumentIds;
        /// <summary>
        /// user access key
        /// </summary>
        public string UserToken;
        
        private CommandName _command = CommandName.DownloadBatch;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// DownloadBatch
        /// </summary>
        public DownloadBatchCommandRequest(Guid batchId, List<Guid> documentIds, string userToken)
        {
            this.BatchId = batchId;
            this.DocumentIds = documentIds;
            this.UserToken = userToken;
        }
    }
    
    /// <summary>
    /// Request for StopBatch
    /// </summary>
    [Serializable]
    [KnownType(typeof(StopBatchCommandRequest))]
    public class StopBatchCommandRequest : ICommandRequest
    {
        /// <summary>
        /// batchId
        /// </summary>
        public Guid BatchId;
        /// <summary>
        /// user access key
        /// </summary>
        public string UserToken;
        
        private CommandName _command = CommandName.StopBatch;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// StopBatch
        /// </summary>
        public StopBatchCommandRequest(Guid batchId, string userToken)
        {
            this.BatchId = batchId;
            this.UserToken = userToken;
        }
    }
    
    /// <summary>
    /// Request for GetActivities
    /// </summary>
    [Serializable]
    [KnownType(typeof(GetActivitiesCommandRequest))]
    public class GetActivitiesCommandRequest : ICommandRequest
    {
        /// <summary>
        /// stepIds
        /// </summary>
        public Guid[] StepIds;
        
        private CommandName _command = CommandName.GetActivities;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// GetActivities
        /// </summary>
        public GetActivitiesCommandRequest(Guid[] stepIds)
        {
            this.StepIds = stepIds;
        }
    }

    /// <summary>
    /// Request for GetInstallStatus
    /// </summary>
    [Serializable]
    [KnownType(typeof(GetInstallStatusCommandRequest))]
    public class GetInstallStatusCommandRequest : ICommandRequest
    {
        /// <summary>
        /// machine
        /// </summary>
        public string Machine;
        /// <summary>
        /// groupId
        /// </summary>
        public Guid GroupId;
        
        private CommandName _command = CommandName.GetInstallStatus;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// GetInstallStatus
        /// </summary>
        public GetInstallStatusCommandRequest(string machine, Guid groupId)
        {
            this.Machine = machine;
            this.GroupId = groupId;
        }
    }
    
    /// <summary>
    /// Request for GetCachePathTemp
    /// </summary>
    [Serializable]
    [KnownType(typeof(GetCachePathTempCommandRequest))]
    public class GetCachePathTempCommandRequest : ICommandRequest
    {
        /// <summary>
        /// cachePath
        /// </summary>
        public Capture.Core.Data.Api.Configuration.CachePath CachePath;
        
        private CommandName _command = CommandName.GetCachePathTemp;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// GetCachePathTemp
        /// </summary>
        public GetCachePathTempCommandRequest(Capture.Core.Data.Api.Configuration.CachePath cachePath)
        {
            this.CachePath = cachePath;
        }
    }
    
    /// <summary>
    /// Request for RemoveCachePathTemp
    /// </summary>
    [Serializable]
    [KnownType(typeof(RemoveCachePathTempCommandRequest))]
    public class RemoveCachePathTempCommandRequest : ICommandRequest
    {
        /// <summary>
        /// cachePath
        /// </summary>
        public Capture.Core.Data.Api.Configuration.CachePath CachePath;
        /// <summary>
        /// fullTempPath
        /// </summary>
        public string FullTempPath;
        /// <summary>
        /// relativeTempPath
        /// </summary>
        public string RelativeTempPath;
        
        private CommandName _command = CommandName.RemoveCachePathTemp;

		CommandName ICommandRequest.Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this._command = value;
			}
		}
        
        /// <summary>
        /// RemoveCachePathTemp
        /// </summary>
        public RemoveCachePathTempCommandRequest(Capture.Core.Data.Api.Configuration.CachePath cachePath, string fullTempPath, string relativeTempPath)
        {
            this.CachePath = cachePath;
            this.FullTempPath = fullTempPath;
            this.RelativeTempPath = relativeTempPath;
        }
    }
}
