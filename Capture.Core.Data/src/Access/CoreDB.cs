namespace Capture.Core.Data.Access
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Runtime.Serialization;
    using Capture.Core.Data.Configuration;
    using Capture.Core.Data.Contracts;
    using Capture.Core.Data.Contracts.Access;
    using Capture.Core.Data.Contracts.Configuration;
    using Capture.Core.Data.Contracts.Jobs;
    using Capture.Core.Data.Contracts.WorkItems;
    using Capture.Core.Data.Jobs;
    using Capture.Core.Data.WorkItems;
    using Capture.Core.DataLayer;
    using MySqlConnector;
    using Newtonsoft.Json;

    /// <summary>
    /// The core database: configuration, the work queue, the manual queue, holds, jobs and logs, each call a stored procedure
    /// of CoreDatabase.sql.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(CoreDB))]
    public class CoreDB : Sql, ICoreDB
    {
        public CoreDB(string connectionString)
        {
            _connectionString = connectionString;
        }

        public CoreDB(ICoreDB coreDb)
        {
            _connectionString = coreDb.ConnectionString;
            Id = coreDb.Id;
        }

        /// <summary>
        /// The name by which the core database is known: its database name unless one is given.
        /// </summary>
        public string Id
        {
            get { return _id ?? new MySqlConnectionStringBuilder(ConnectionString).Database; }
            set { _id = value; }
        }

        private string _id;

        public string DataSource
        {
            get { return new MySqlConnectionStringBuilder(ConnectionString).Server; }
        }

        #region Helpers

        private IExecutor Call(string procedure, params object[] nameValues)
        {
            var exec = GetExecutor(procedure);
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                exec.AddParameter((string)nameValues[i], nameValues[i + 1] ?? DBNull.Value);
            }
            return exec;
        }

        private void NonQuery(string procedure, params object[] nameValues)
        {
            using (var exec = Call(procedure, nameValues))
            {
                exec.ExecuteNonQuery();
            }
        }

        private object Scalar(string procedure, params object[] nameValues)
        {
            using (var exec = Call(procedure, nameValues))
            {
                return exec.ExecuteScalar();
            }
        }

        private List<T> Read<T>(string procedure, Func<IDataRecord, T> build, params object[] nameValues)
        {
            var list = new List<T>();
            using (var exec = Call(procedure, nameValues))
            using (var reader = exec.ExecuteReader())
            {
                while (reader.Read())
                {
                    list.Add(build(reader));
                }
            }
            return list;
        }

        private static List<T> ReadSet<T>(MySqlDataReader reader, Func<IDataRecord, T> build)
        {
            var list = new List<T>();
            while (reader.Read())
            {
                list.Add(build(reader));
            }
            reader.NextResult();
            return list;
        }

        private static T Field<T>(IDataRecord record, string name)
        {
            var value = record[name];
            if (value == null || value == DBNull.Value)
            {
                return default(T);
            }
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (type.IsEnum)
            {
                return (T)Enum.ToObject(type, Convert.ToInt64(value));
            }
            if (type == typeof(Guid) && !(value is Guid))
            {
                return (T)(object)Guid.Parse(value.ToString());
            }
            return (T)(value.GetType() == type ? value : Convert.ChangeType(value, type));
        }

        private static DateTime DueDate(IBatch batch)
        {
            return (batch.CreationDate == default(DateTime) ? DateTime.UtcNow : batch.CreationDate).AddMinutes(batch.SlaMinutes);
        }

        #endregion

        #region Builders

        private CacheDatabase BuildCacheDatabase(IDataRecord r)
        {
            return new CacheDatabase(this, (short)Field<int>(r, "ID"), Field<string>(r, "Name"), Field<string>(r, "Server"), Field<string>(r, "Instance"),
                Field<string>(r, "Port"), Field<string>(r, "UserName"), Field<string>(r, "Password"), Field<bool>(r, "Active"),
                Field<string>(r, "DbPostPend"), Field<bool>(r, "VersioningEnabled"));
        }

        private CachePath BuildCachePath(IDataRecord r)
        {
            return new CachePath(this, Field<int>(r, "ID"), Field<string>(r, "CacheRoot"), Field<string>(r, "DateFoldering"), Field<string>(r, "CacheName"),
                Field<int>(r, "Weight"), Field<string>(r, "TempDirectory"));
        }

        private Activity BuildActivity(IDataRecord r)
        {
            return new Activity
            {
                ManagementDb = new ManagementDB(ConnectionString),
                ID = Field<Guid>(r, "ID"),
                ActivityProcessID = Field<Guid>(r, "ActivityProcessID"),
                Name = Field<string>(r, "Name"),
                RoutingExpression = Field<string>(r, "RoutingExpression"),
                PositiveNextActivity = Field<Guid?>(r, "PositiveNextActivity"),
                NegativeNextActivity = Field<Guid?>(r, "NegativeNextActivity"),
                RetryCount = Field<short>(r, "RetryCount"),
                DefinitionID = Field<Guid>(r, "DefinitionID"),
                ActivityParameters = Field<string>(r, "ActivityParameters"),
                MetaData = Field<string>(r, "MetaData"),
                IncrementBatch = Field<bool>(r, "IncrementBatch")
            };
        }

        private static WorkQueue BuildWorkQueue(IDataRecord r)
        {
            return new WorkQueue
            {
                ItemId = Field<Guid>(r, "ItemId"),
                ItemType = Field<WorkItemType>(r, "ItemType"),
                ActivityId = Field<Guid?>(r, "ActivityId"),
                ActivityActive = Field<bool>(r, "ActivityActive"),
                Status = Field<ItemStatus>(r, "Status"),
                RoleId = Field<Guid?>(r, "RoleId"),
                DueDate = Field<DateTime>(r, "DueDate"),
                LockWorkerId = Field<int?>(r, "LockWorkerId"),
                LockWorkerChildId = Field<Guid?>(r, "LockWorkerChildId"),
                WorkerId = Field<int?>(r, "LockWorkerId"),
                CacheDatabaseId = Field<int?>(r, "CacheDatabaseId") ?? 0,
                CachePathId = Field<int?>(r, "CachePathId") ?? 0,
                Suspended = Field<bool>(r, "Suspended"),
                UserToken = Field<string>(r, "UserToken"),
                WorkerLockTimeStamp = Field<DateTime?>(r, "WorkerLockTimeStamp"),
                UserLockTimeStamp = Field<DateTime?>(r, "UserLockTimeStamp"),
                ScheduledDeletion = Field<DateTime?>(r, "ScheduledDeletion"),
                HoldId = Field<Guid?>(r, "HoldId"),
                HoldStatus = Field<HoldStatus?>(r, "HoldStatus"),
                ScheduledHoldVerification = Field<DateTime?>(r, "ScheduledHoldVerification")
            };
        }

        private ScheduledJob BuildScheduledJob(IDataRecord r)
        {
            return new ScheduledJob
            {
                CoreDb = this,
                Id = Field<Guid>(r, "ID"),
                BatchID = Field<Guid>(r, "ID"),
                Name = Field<string>(r, "Name"),
                DisplayName = Field<string>(r, "DisplayName"),
                JobScriptId = Field<Guid>(r, "JobScriptId"),
                JobScriptName = Field<string>(r, "JobScriptName"),
                JobScheduleId = Field<Guid>(r, "JobScheduleId"),
                ScriptBlock = Field<string>(r, "ScriptBlock"),
                LastRun = Field<DateTime>(r, "LastRun"),
                NextRuntime = Field<DateTime>(r, "NextRuntime"),
                Parameters = Field<string>(r, "Parameters"),
                Limiter = Field<string>(r, "Limiter"),
                Scope = Field<JobScope>(r, "Scope"),
                Type = Field<JobType>(r, "Type"),
                Enabled = Field<bool>(r, "Enabled"),
                SystemCreated = Field<bool>(r, "SystemCreated"),
                Status = Field<ItemStatus>(r, "Status"),
                LockedWorkerId = Field<int?>(r, "LockedWorkerId") ?? 0,
                LockedWorkerChildId = Field<Guid?>(r, "LockWorkerChildId")
            };
        }

        private static ManualQueueItem BuildManualQueueItem(IDataRecord r)
        {
            var item = new ManualQueueItem(Field<int>(r, "ID"), Field<Guid>(r, "ItemID"), Field<Guid>(r, "ActivityDefinitionId"),
                Field<DateTime>(r, "EntryDate"), Field<int?>(r, "UserID"), Field<Guid>(r, "ActivityId"), Field<string>(r, "UserToken"));
            for (int i = 1; i <= 9; i++)
            {
                var value = Field<string>(r, "NVarChar" + i);
                if (value != null)
                {
                    item.AddDisplayField(i - 1, value, "NVarChar");
                }
            }
            return item;
        }

        private static Hold BuildHold(IDataRecord r)
        {
            return new Hold
            {
                Id = Field<Guid>(r, "ID"),
                Name = Field<string>(r, "Name"),
                DisplayName = Field<string>(r, "DisplayName"),
                VerifyHoldScriptBlock = Field<string>(r, "VerifyHoldScriptBlock"),
                PostHoldScriptBlock = Field<string>(r, "PostHoldScriptBlock"),
                HoldVerifyInterval = Field<TimeSpan>(r, "HoldVerifyInterval")
            };
        }

        #endregion

        #region Configuration

        public List<ICacheDatabase> GetCacheDatabases(ICoreDB coreDb)
        {
            return Read<ICacheDatabase>("GetCacheDatabases", BuildCacheDatabase);
        }

        public List<ICachePath> GetCachePaths(ICoreDB coreDb)
        {
            return Read<ICachePath>("GetCachePaths", BuildCachePath);
        }

        public List<IMonitorDatabase> GetMonitorDatabases(ICoreDB coreDb)
        {
            return Read<IMonitorDatabase>("GetMonitorDatabases", r => new MonitorDatabase(this, (short)Field<int>(r, "ID"), Field<string>(r, "Name"),
                Field<string>(r, "Server"), Field<string>(r, "Instance"), Field<string>(r, "Port"), Field<string>(r, "UserName"),
                Field<string>(r, "Password"), Field<bool>(r, "Active"), Field<string>(r, "DbPostPend")));
        }

        public List<IReportingDatabase> GetReportingDatabases(ICoreDB coreDb)
        {
            return Read<IReportingDatabase>("GetReportingDatabases", r => new ReportingDatabase(this, (short)Field<int>(r, "ID"), Field<string>(r, "Name"),
                Field<string>(r, "Server"), Field<string>(r, "Instance"), Field<string>(r, "Port"), Field<string>(r, "UserName"),
                Field<string>(r, "Password"), Field<string>(r, "DbPostPend")));
        }

        public List<ICommonScript> GetCommonScripts(ICoreDB coreDb)
        {
            return Read<ICommonScript>("GetCommonScripts", r => new CommonScript(this, Field<Guid>(r, "ID"), Field<Guid>(r, "BaseId"),
                Field<string>(r, "Name"), Field<string>(r, "ScriptBlock"), Field<short>(r, "WorkerId"), Field<bool>(r, "Active")));
        }

        public List<IRole> GetRoles(ICoreDB coreDb)
        {
            return Read<IRole>("GetRoles", r => new Role(this, Field<Guid>(r, "ID"), Field<string>(r, "Name"),
                Field<int>(r, "DefaultActivityProcessThreads"), Field<int>(r, "DefaultJobThreads"), Field<int>(r, "DefaultPollInterval")));
        }

        public List<IWorker> GetWorkers(ICoreDB coreDb)
        {
            return Read<IWorker>("GetWorkers", r => new Worker(this, Field<string>(r, "MachineName"), Field<string>(r, "ServiceName"),
                Field<Guid>(r, "RoleID"), Field<short>(r, "Threads"), Field<short>(r, "JobThreads"), Field<int>(r, "PollInterval"),
                Field<string>(r, "Profile")) { ID = Field<int>(r, "ID") });
        }

        public List<IServiceEndpoint> GetServiceEndpoints(ICoreDB coreDb)
        {
            return Read<IServiceEndpoint>("GetServiceEndpoints", r => new ServiceEndpoint(this, Field<string>(r, "MachineName"), Field<string>(r, "ServiceName"))
            {
                ID = Field<int>(r, "ID"),
                TempDirectory = Field<string>(r, "TempDirectory"),
                MonitorDatabaseID = Field<int>(r, "MonitorDatabaseID")
            });
        }

        public List<IUser> GetUsers(ICoreDB coreDb)
        {
            return Read<IUser>("GetUsers", r => new User { ID = Field<int>(r, "ID"), Name = Field<string>(r, "Name") });
        }

        public List<IActivityProcess> GetActivityProcesses(ICoreDB coreDb)
        {
            using (var exec = Call("GetActivityProcesses"))
            using (var reader = exec.ExecuteReader())
            {
                var processes = ReadSet(reader, r => new ActivityProcess(this, Field<Guid>(r, "ID"), Field<Guid>(r, "BaseId"), Field<int>(r, "Version"),
                    Field<string>(r, "Name"), Field<WorkItemType>(r, "ItemType"), Field<Guid?>(r, "FirstActivityID"), Field<int?>(r, "CheckOutUserId"))
                {
                    CheckOutUserToken = Field<string>(r, "CheckOutUserToken")
                });
                var activities = ReadSet(reader, BuildActivity);
                foreach (var process in processes)
                {
                    process.Activities = activities.Where(a => a.ActivityProcessID == process.ID).Cast<IActivity>().ToList();
                }
                return processes.Cast<IActivityProcess>().ToList();
            }
        }

        public int GetActivityProcessCount()
        {
            return Convert.ToInt32(Scalar("GetActivityProcessCount"));
        }

        public List<IActivity> GetActivities(Guid[] activityIds)
        {
            return Read<IActivity>("GetActivities", BuildActivity, "pActivityIds", JsonConvert.SerializeObject(activityIds ?? new Guid[0]));
        }

        public List<IActivityDefinition> GetActivityDefinitions(ICoreDB coreDb)
        {
            using (var exec = Call("GetActivityDefinitions"))
            using (var reader = exec.ExecuteReader())
            {
                var definitions = ReadSet(reader, r => new ActivityDefinition
                {
                    ManagementDb = new ManagementDB(ConnectionString),
                    ID = Field<Guid>(r, "ID"),
                    DefinitionBaseId = Field<Guid>(r, "DefinitionBaseId"),
                    RoleID = Field<Guid>(r, "RoleID"),
                    Version = Field<int>(r, "Version"),
                    Name = Field<string>(r, "Name"),
                    ActivityScope = Field<ActivityScope>(r, "ActivityScope"),
                    ParameterDefinition = Field<string>(r, "ParameterDefinition"),
                    ScriptBlock = Field<string>(r, "ScriptBlock"),
                    ActivityType = Field<ActivityType>(r, "ActivityType"),
                    Active = Field<bool>(r, "Active"),
                    Category = Field<string>(r, "Category"),
                    InitScript = Field<string>(r, "InitScript")
                });
                var columns = ReadSet(reader, BuildManualQueueColumn);
                foreach (var definition in definitions)
                {
                    definition.ManualQueueColumns = columns.Where(c => c.ActivityDefinitionID == definition.ID).Cast<IManualQueueColumn>().ToList();
                    definition.ParameterList = JobScript.SetParameters(definition.ParameterDefinition) ?? definition.ParameterList;
                }
                return definitions.Cast<IActivityDefinition>().ToList();
            }
        }

        public void DeleteActivityProcess(IActivityProcess activityProcess, bool removeActivities = false)
        {
            NonQuery("DeleteActivityProcess", "pActivityProcessId", activityProcess.ID, "pRemoveActivities", removeActivities);
        }

        public bool CheckOutActivityProcess(IActivityProcess activityProcess, string userToken)
        {
            return Convert.ToInt32(Scalar("CheckOutActivityProcess", "pActivityProcessId", activityProcess.ID, "pUserToken", userToken)) > 0;
        }

        public bool UpdateInflightBatches(Guid oldActivityProcessId, Guid newFirstActivity)
        {
            NonQuery("UpdateInflightBatches", "pOldActivityProcessId", oldActivityProcessId, "pNewFirstActivity", newFirstActivity);
            return true;
        }

        public int AddWorker(IWorker worker)
        {
            worker.ID = Convert.ToInt32(Scalar("AddWorker", "pMachineName", worker.MachineName, "pServiceName", worker.ServiceName,
                "pRoleId", worker.RoleID, "pThreads", worker.Threads, "pJobThreads", worker.JobThreads, "pPollInterval", worker.PollInterval,
                "pProfile", worker.Profile));
            return worker.ID;
        }

        public void SaveWorker(IWorker worker)
        {
            NonQuery("SaveWorker", "pId", worker.ID, "pMachineName", worker.MachineName, "pServiceName", worker.ServiceName,
                "pRoleId", worker.RoleID, "pThreads", worker.Threads, "pJobThreads", worker.JobThreads, "pPollInterval", worker.PollInterval,
                "pProfile", worker.Profile);
        }

        #endregion

        #region Manual queue columns

        private static ManualQueueColumn BuildManualQueueColumn(IDataRecord r)
        {
            return new ManualQueueColumn(Field<int>(r, "ID"), Field<string>(r, "InternalName"), Field<string>(r, "DisplayName"),
                Field<string>(r, "Formula"), Field<int>(r, "Index"), Field<Guid>(r, "ActivityDefinitionID"), Field<string>(r, "DataType"));
        }

        public List<IManualQueueColumn> GetManualQueueColumns()
        {
            return Read<IManualQueueColumn>("GetManualQueueColumns", BuildManualQueueColumn);
        }

        public void InsertManualQueueColumn(IManualQueueColumn column)
        {
            NonQuery("InsertManualQueueColumn", "pInternalName", column.InternalName, "pDisplayName", column.DisplayName, "pFormula", column.Formula,
                "pIndex", column.Index, "pActivityDefinitionId", column.ActivityDefinitionID, "pDataType", column.DataType);
        }

        public void SetManualQueueColumn(IManualQueueColumn column)
        {
            NonQuery("SetManualQueueColumn", "pId", column.Id, "pInternalName", column.InternalName, "pDisplayName", column.DisplayName,
                "pFormula", column.Formula, "pIndex", column.Index, "pActivityDefinitionId", column.ActivityDefinitionID, "pDataType", column.DataType);
        }

        public void RemoveManualQueueColumn(IManualQueueColumn column)
        {
            NonQuery("RemoveManualQueueColumn", "pId", column.Id);
        }

        #endregion

        #region Logs and system directives

        public void InsertLog(ILogEntry logEntry)
        {
            NonQuery("InsertLog", "pMessage", logEntry.Message, "pEntryDate", logEntry.EntryDate, "pLevel", logEntry.Level,
                "pMachineName", logEntry.MachineName, "pServiceType", logEntry.ServiceType, "pServiceName", logEntry.ServiceName,
                "pCode", logEntry.Code, "pCluster", logEntry.Cluster);
        }

        public List<ILogEntry> GetLogEntries(DateTime startDate, DateTime endDate)
        {
            return Read<ILogEntry>("GetLogEntries", r => new LogEntry
            {
                Id = Field<int>(r, "ID"),
                Message = Field<string>(r, "Message"),
                EntryDate = Field<DateTime>(r, "EntryDate"),
                Level = Field<string>(r, "Level"),
                MachineName = Field<string>(r, "MachineName"),
                ServiceType = Field<string>(r, "ServiceType"),
                ServiceName = Field<string>(r, "ServiceName"),
                Code = Field<int>(r, "Code"),
                Cluster = Field<string>(r, "Cluster")
            }, "pStartDate", startDate, "pEndDate", endDate);
        }

        public List<ISystemDirective> GetSystemDirectives(ICoreDB coredb, string target, bool? received)
        {
            return Read<ISystemDirective>("GetSystemDirectives", r => new SystemDirective
            {
                ManagementDb = new ManagementDB(ConnectionString),
                ID = Field<int>(r, "ID"),
                Target = Field<string>(r, "Target"),
                Action = Field<string>(r, "Action"),
                Parameters = Field<string>(r, "Parameters"),
                Status = Field<string>(r, "Status"),
                Received = Field<bool>(r, "Received"),
                Message = Field<string>(r, "Message")
            }, "pTarget", target, "pReceived", received);
        }

        /// <summary>
        /// Removes the batch's entries from the monitor database that the connection string names.
        /// </summary>
        public void DeleteBatchLogs(string MonitorDB, Guid batchId)
        {
            using (IExecutor exec = new Executor(MonitorDB, "DeleteBatchLogs"))
            {
                exec.AddParameter("pBatchId", batchId);
                exec.ExecuteNonQuery();
            }
        }

        #endregion

        #region Holds

        public List<IHold> GetHolds(Guid? holdId, string name, string displayName)
        {
            return Read<IHold>("GetHolds", BuildHold, "pHoldId", holdId, "pName", name, "pDisplayName", displayName);
        }

        public Guid AddHold(IHold hold)
        {
            if (hold.Id == Guid.Empty)
            {
                hold.Id = Guid.NewGuid();
            }
            NonQuery("AddHold", "pId", hold.Id, "pName", hold.Name, "pDisplayName", hold.DisplayName, "pVerifyHoldScriptBlock", hold.VerifyHoldScriptBlock,
                "pPostHoldScriptBlock", hold.PostHoldScriptBlock, "pHoldVerifyInterval", hold.HoldVerifyInterval);
            return hold.Id;
        }

        public void UpdateHold(IHold hold)
        {
            NonQuery("UpdateHold", "pId", hold.Id, "pName", hold.Name, "pDisplayName", hold.DisplayName, "pVerifyHoldScriptBlock", hold.VerifyHoldScriptBlock,
                "pPostHoldScriptBlock", hold.PostHoldScriptBlock, "pHoldVerifyInterval", hold.HoldVerifyInterval);
        }

        public void DeleteHold(Guid? holdId)
        {
            NonQuery("DeleteHold", "pHoldId", holdId);
        }

        #endregion

        #region Work items

        /// <summary>
        /// Queues the new item, stored as active as <see cref="WorkItems.WorkItem.Save"/> makes it, so that it is not created again when read back.
        /// </summary>
        public Guid CreateWorkItem(IBatch batch)
        {
            NonQuery("CreateWorkItem", "pItemId", batch.GUID, "pItemType", (byte)batch.WorkItemType, "pName", batch.Name,
                "pActivityId", batch.Activity != null ? (Guid?)batch.Activity.ID : null, "pActivityActive", batch.ActivityActive,
                "pStatus", (byte)(batch.Status == ItemStatus.New ? ItemStatus.Active : batch.Status), "pRoleId", batch.Role != null ? (Guid?)batch.Role.ID : null, "pDueDate", DueDate(batch),
                "pCacheDatabaseId", batch.CacheDatabase != null ? (int?)batch.CacheDatabase.ID : null,
                "pCachePathId", batch.CachePath != null ? (int?)batch.CachePath.ID : null, "pSuspended", batch.Suspended);
            return batch.GUID;
        }

        public bool LockWorkItem(Guid itemID, bool lockWorker = false, string userToken = null)
        {
            return Convert.ToInt32(Scalar("LockWorkItem", "pItemId", itemID, "pLockWorker", lockWorker, "pUserToken", userToken)) > 0;
        }

        public bool UnlockWorkItem(Guid itemID, bool unlockWorker = false, bool unlockUser = false)
        {
            return Convert.ToInt32(Scalar("UnlockWorkItem", "pItemId", itemID, "pUnlockWorker", unlockWorker, "pUnlockUser", unlockUser)) > 0;
        }

        public void SetWorkItemStatus(Guid itemID, ItemStatus status)
        {
            NonQuery("SetWorkItemStatus", "pItemId", itemID, "pStatus", (byte)status);
        }

        public void ReleaseItem(IWorkItem workItem)
        {
            NonQuery("ReleaseItem", "pItemId", workItem.GUID);
        }

        public void CommitItem(IWorkItem item, bool deleteManualQueue = true)
        {
            NonQuery("CommitItem", "pItemId", item.GUID, "pActivityId", item.Activity != null ? (Guid?)item.Activity.ID : null,
                "pActivityActive", item.ActivityActive, "pStatus", (byte)item.Status, "pRoleId", item.Role != null ? (Guid?)item.Role.ID : null,
                "pSuspended", item.Suspended, "pHoldId", item.HoldId, "pHoldStatus", (int?)item.HoldStatus,
                "pScheduledHoldVerification", item.ScheduledHoldVerification, "pDeleteManualQueue", deleteManualQueue,
                "pFields", item.ManualQueueFields != null ? item.ManualQueueFields.GetRecords() : null);
        }

        public void CommitItemToManual(IWorkItem item)
        {
            NonQuery("CommitItemToManual", "pItemId", item.GUID, "pActivityId", item.Activity != null ? (Guid?)item.Activity.ID : null,
                "pActivityDefinitionId", item.ActivityDefinition != null ? (Guid?)item.ActivityDefinition.ID : null,
                "pFields", item.ManualQueueFields != null ? item.ManualQueueFields.GetRecords() : null);
        }

        public void CompleteItem(IWorkItem item)
        {
            NonQuery("CompleteItem", "pItemId", item.GUID);
        }

        public void CompleteBatchToDocument(IBatch batch)
        {
            NonQuery("CompleteBatchToDocument", "pBatchId", batch.GUID,
                "pDocumentIds", JsonConvert.SerializeObject(batch.Documents.Select(d => d.GUID).ToArray()));
        }

        public void CompleteDocumentToBatch(IDocument document)
        {
            NonQuery("CompleteDocumentToBatch", "pDocumentId", document.GUID, "pBatchId", document.BatchID);
        }

        public void ErrorItem(IWorkItem item, Exception exc)
        {
            ErrorItem(item.GUID, item.Activity != null ? item.Activity.ID : Guid.Empty, exc);
        }

        public void ErrorItem(Guid itemGuid, Guid activityid, Exception exc)
        {
            NonQuery("ErrorItem", "pItemId", itemGuid, "pActivityId", activityid == Guid.Empty ? (Guid?)null : activityid,
                "pMessage", exc != null ? exc.ToString() : null, "pMachineName", Environment.MachineName);
        }

        public List<IWorkQueue> GetWorkQueueItems(WorkItemType workItemType, string userToken = "")
        {
            return GetWorkQueueItems(workItemType, null, null, null, "", userToken);
        }

        public List<IWorkQueue> GetWorkQueueItems(WorkItemType workItemType, Guid? guid, ItemStatus? status = null, Guid? activityId = null, string name = "", string userToken = "")
        {
            return Read<IWorkQueue>("GetWorkQueueItems", BuildWorkQueue, "pItemType", (byte)workItemType, "pItemId", guid, "pStatus", (byte?)status,
                "pActivityId", activityId, "pName", name, "pUserToken", userToken);
        }

        public IWorkQueue GetNextWorkQueueItem(Guid roleID, int workerId, Guid childId)
        {
            return Read<IWorkQueue>("GetNextWorkQueueItem", BuildWorkQueue, "pRoleId", roleID, "pWorkerId", workerId, "pChildId", childId).FirstOrDefault();
        }

        public IWorkQueue GetManualWorkItem(Guid itemID, bool lockItem, string userToken)
        {
            return Read<IWorkQueue>("GetManualWorkItem", BuildWorkQueue, "pItemId", itemID, "pLockItem", lockItem, "pUserToken", userToken).FirstOrDefault();
        }

        public void DeleteWorkQueueItem(Guid itemID)
        {
            NonQuery("DeleteWorkQueueItem", "pItemId", itemID);
        }

        public bool SetWorkQueue(int? userIdSet = null, int? workerIdSet = null, int? cacheDatabaseIdSet = null, Guid? activityIdSet = null, Guid? roleIdSet = null, DateTime? dueDateSet = null, ItemStatus? statusSet = null, WorkItemType? workItemTypeSet = null, int? cachePathIdSet = null, Guid? itemIdSet = null, bool? activityActiveSet = null, bool? suspendedSet = null, int? userIdWhere = null, int? workerIdWhere = null, int? cacheDatabaseIdWhere = null, Guid? activityIdWhere = null, Guid? roleIdWhere = null, DateTime? dueDateFromWhere = null, DateTime? dueDateToWhere = null, ItemStatus? statusWhere = null, WorkItemType? workItemTypeWhere = null, int? cachePathIdWhere = null, Guid? itemIdWhere = null, bool? activityActiveWhere = null, bool? suspendedWhere = null, DateTime? workerWorkerLockTimeStamp = null, DateTime? userLockTimeStamp = null, DateTime? scheduledDeletionSet = null, Guid? holdId = null, HoldStatus? holdStatus = null, DateTime? scheduledHoldVerification = null)
        {
            return Convert.ToInt32(Scalar("SetWorkQueue",
                "pUserIdSet", userIdSet, "pWorkerIdSet", workerIdSet, "pCacheDatabaseIdSet", cacheDatabaseIdSet, "pActivityIdSet", activityIdSet,
                "pRoleIdSet", roleIdSet, "pDueDateSet", dueDateSet, "pStatusSet", (byte?)statusSet, "pWorkItemTypeSet", (byte?)workItemTypeSet,
                "pCachePathIdSet", cachePathIdSet, "pItemIdSet", itemIdSet, "pActivityActiveSet", activityActiveSet, "pSuspendedSet", suspendedSet,
                "pUserIdWhere", userIdWhere, "pWorkerIdWhere", workerIdWhere, "pCacheDatabaseIdWhere", cacheDatabaseIdWhere,
                "pActivityIdWhere", activityIdWhere, "pRoleIdWhere", roleIdWhere, "pDueDateFromWhere", dueDateFromWhere,
                "pDueDateToWhere", dueDateToWhere, "pStatusWhere", (byte?)statusWhere, "pWorkItemTypeWhere", (byte?)workItemTypeWhere,
                "pCachePathIdWhere", cachePathIdWhere, "pItemIdWhere", itemIdWhere, "pActivityActiveWhere", activityActiveWhere,
                "pSuspendedWhere", suspendedWhere, "pWorkerLockTimeStamp", workerWorkerLockTimeStamp, "pUserLockTimeStamp", userLockTimeStamp,
                "pScheduledDeletionSet", scheduledDeletionSet, "pHoldId", holdId, "pHoldStatus", (int?)holdStatus,
                "pScheduledHoldVerification", scheduledHoldVerification)) > 0;
        }

        public Tuple<List<IWorkQueue>, int> SearchWorkQueue(
            int? userId, int? workerId, Guid? lockWorkerChildId, int? cacheDatabaseId, Guid? activityId, Guid? roleId,
            DateTime? dueDateFrom, DateTime? dueDateTo, ItemStatus? status, WorkItemType? workItemType,
            int? cachePathId, bool? activityActive, Guid? itemId = null, bool? suspended = null,
            DateTime? workerTimestampFrom = null, DateTime? workerLockTimestampTo = null, string userToken = null,
            string activityName = null, string activityProcessName = null,
            string orderByColumn = null, string orderByDirection = null, int? pageSize = null, int? pageNumber = null)
        {
            using (var exec = Call("SearchWorkQueue", "pUserId", userId, "pWorkerId", workerId, "pLockWorkerChildId", lockWorkerChildId,
                "pCacheDatabaseId", cacheDatabaseId, "pActivityId", activityId, "pRoleId", roleId, "pDueDateFrom", dueDateFrom, "pDueDateTo", dueDateTo,
                "pStatus", (byte?)status, "pWorkItemType", (byte?)workItemType, "pCachePathId", cachePathId, "pActivityActive", activityActive,
                "pItemId", itemId, "pSuspended", suspended, "pWorkerTimestampFrom", workerTimestampFrom, "pWorkerLockTimestampTo", workerLockTimestampTo,
                "pUserToken", userToken, "pActivityName", activityName, "pActivityProcessName", activityProcessName,
                "pOrderByColumn", orderByColumn, "pOrderByDirection", orderByDirection, "pPageSize", pageSize, "pPageNumber", pageNumber))
            using (var reader = exec.ExecuteReader())
            {
                var items = ReadSet<IWorkQueue>(reader, BuildWorkQueue);
                reader.Read();
                return Tuple.Create(items, Convert.ToInt32(reader[0]));
            }
        }

        #endregion

        #region Manual queue

        public void DeleteManualQueueItem(Guid itemID)
        {
            NonQuery("DeleteManualQueueItem", "pItemId", itemID);
        }

        public List<IManualQueueItem> SearchManualQueue(ICluster cluster, Guid? itemId, Guid? activityDefId, DateTime? entryDateFrom, DateTime? entryDateTo, int? userId, string displayField, Guid? activityId = null)
        {
            return Read<IManualQueueItem>("SearchManualQueue", BuildManualQueueItem, "pItemId", itemId, "pActivityDefinitionId", activityDefId,
                "pEntryDateFrom", entryDateFrom, "pEntryDateTo", entryDateTo, "pUserId", userId, "pDisplayField", displayField, "pActivityId", activityId);
        }

        public IManualQueueDelta GetManualQueueDelta(ICluster cluster, int highestID)
        {
            using (var exec = Call("GetManualQueueDelta", "pHighestId", highestID))
            using (var reader = exec.ExecuteReader())
            {
                var newItems = ReadSet<IManualQueueItem>(reader, BuildManualQueueItem);
                var ids = ReadSet(reader, r => Field<int>(r, "ID"));
                return new ManualQueueDelta { NewItems = newItems, ItemIDs = ids, HighestID = ids.Any() ? ids.Max() : highestID };
            }
        }

        #endregion

        #region Jobs

        public List<IJobScript> GetJobScripts(ICoreDB coreDb)
        {
            return Read<IJobScript>("GetJobScripts", r => new JobScript(this, Field<string>(r, "Name"), Field<string>(r, "DisplayName"),
                Field<string>(r, "Script"), Field<string>(r, "ParameterDefinition"), Field<JobType>(r, "JobType"), Field<JobScope>(r, "JobScope"),
                Field<int>(r, "Version"), Field<bool>(r, "IsChildScript"), Field<int>(r, "CheckedOutUserId"), Field<bool>(r, "Deleted"),
                Field<Guid>(r, "ID"), Field<Guid>(r, "OriginalId"), Field<Guid>(r, "BaseId")));
        }

        public List<IJobSchedule> GetJobSchedules(ICoreDB coreDb)
        {
            using (var exec = Call("GetJobSchedules"))
            using (var reader = exec.ExecuteReader())
            {
                var schedules = ReadSet(reader, r => new JobSchedule
                {
                    ManagementDb = new ManagementDB(ConnectionString),
                    ID = Field<Guid>(r, "ID"),
                    Name = Field<string>(r, "Name"),
                    DisplayName = Field<string>(r, "DisplayName"),
                    Description = Field<string>(r, "Description"),
                    Deleted = Field<bool>(r, "Deleted"),
                    SystemCreated = Field<bool>(r, "SystemCreated")
                });
                var daily = ReadSet(reader, r => new JobScheduleDaily(this, Field<TimeSpan>(r, "StartTime"), Field<TimeSpan>(r, "EndTime"),
                    Field<bool>(r, "Deleted"), Field<Guid>(r, "ParentJobScheduleId"), Field<Guid>(r, "ID")));
                var weekly = ReadSet(reader, r => new JobScheduleWeekly(new JobScheduleWeekly { ID = Field<Guid>(r, "ID"), DayOfWeek = Field<Day>(r, "DayOfWeek"),
                    Deleted = Field<bool>(r, "Deleted"), ParentJobScheduleId = Field<Guid>(r, "ParentJobScheduleId") }) { ManagementDb = new ManagementDB(ConnectionString) });
                var monthly = ReadSet(reader, r => new JobScheduleMonthly { ManagementDb = new ManagementDB(ConnectionString), ID = Field<Guid>(r, "ID"),
                    Day = Field<int>(r, "Day"), LastDay = Field<bool>(r, "LastDay"), Deleted = Field<bool>(r, "Deleted"),
                    ParentJobScheduleId = Field<Guid>(r, "ParentJobScheduleId") });
                var interval = ReadSet(reader, r => new JobScheduleInterval { ManagementDb = new ManagementDB(ConnectionString), ID = Field<Guid>(r, "ID"),
                    Interval = Field<TimeSpan>(r, "Interval"), Deleted = Field<bool>(r, "Deleted"),
                    ParentJobScheduleId = Field<Guid>(r, "ParentJobScheduleId") });
                foreach (var schedule in schedules)
                {
                    schedule.JobSchedulesDaily = daily.Where(d => d.ParentJobScheduleId == schedule.ID).Cast<IJobScheduleDaily>().ToList();
                    schedule.JobSchedulesWeekly = weekly.Where(d => d.ParentJobScheduleId == schedule.ID).Cast<IJobScheduleWeekly>().ToList();
                    schedule.JobSchedulesMonthly = monthly.Where(d => d.ParentJobScheduleId == schedule.ID).Cast<IJobScheduleMonthly>().ToList();
                    schedule.JobSchedulesInterval = interval.Where(d => d.ParentJobScheduleId == schedule.ID).Cast<IJobScheduleInterval>().ToList();
                }
                return schedules.Cast<IJobSchedule>().ToList();
            }
        }

        public void CreateScheduledJob(IScheduledJob scheduledJob)
        {
            if (scheduledJob.Id == Guid.Empty)
            {
                scheduledJob.Id = Guid.NewGuid();
            }
            NonQuery("CreateScheduledJob", "pId", scheduledJob.Id, "pName", scheduledJob.Name, "pDisplayName", scheduledJob.DisplayName,
                "pJobScriptId", scheduledJob.JobScriptId, "pJobScheduleId", scheduledJob.JobScheduleId,
                "pLastRun", scheduledJob.LastRun == default(DateTime) ? (DateTime?)null : scheduledJob.LastRun,
                "pNextRuntime", scheduledJob.NextRuntime == default(DateTime) ? (DateTime?)null : scheduledJob.NextRuntime,
                "pParameters", scheduledJob.Parameters, "pLimiter", scheduledJob.Limiter, "pEnabled", scheduledJob.Enabled,
                "pSystemCreated", scheduledJob.SystemCreated, "pStatus", (byte)scheduledJob.Status);
        }

        public void UpdateScheduledJob(IScheduledJob scheduledJob)
        {
            NonQuery("UpdateScheduledJob", "pId", scheduledJob.Id, "pName", scheduledJob.Name, "pDisplayName", scheduledJob.DisplayName,
                "pJobScriptId", scheduledJob.JobScriptId, "pJobScheduleId", scheduledJob.JobScheduleId,
                "pLastRun", scheduledJob.LastRun == default(DateTime) ? (DateTime?)null : scheduledJob.LastRun,
                "pNextRuntime", scheduledJob.NextRuntime == default(DateTime) ? (DateTime?)null : scheduledJob.NextRuntime,
                "pParameters", scheduledJob.Parameters, "pLimiter", scheduledJob.Limiter, "pEnabled", scheduledJob.Enabled,
                "pSystemCreated", scheduledJob.SystemCreated, "pStatus", (byte)scheduledJob.Status,
                "pLockedWorkerId", scheduledJob.LockedWorkerId == 0 ? (int?)null : scheduledJob.LockedWorkerId);
        }

        public void DeleteScheduledJob(IScheduledJob scheduledJob = null, Guid? scheduledJobId = null)
        {
            NonQuery("DeleteScheduledJob", "pId", scheduledJob != null ? scheduledJob.Id : scheduledJobId);
        }

        public List<IScheduledJob> GetScheduledJobs(Guid? jobScriptId, Guid? jobScheduleId, Guid? id, string parameters = null, JobType? type = null, int? lockedWorkerId = null, Guid? lockWorkerChildId = null)
        {
            return Read<IScheduledJob>("GetScheduledJobs", BuildScheduledJob, "pJobScriptId", jobScriptId, "pJobScheduleId", jobScheduleId, "pId", id,
                "pParameters", parameters, "pType", (byte?)type, "pLockedWorkerId", lockedWorkerId, "pLockWorkerChildId", lockWorkerChildId);
        }

        public IScheduledJob GetNextJob(ICluster cluster, string machineName, string roleName, bool systemJobsOnly, Guid workerChildId, int workerId)
        {
            return Read<IScheduledJob>("GetNextJob", BuildScheduledJob, "pMachineName", machineName, "pRoleName", roleName,
                "pSystemJobsOnly", systemJobsOnly, "pWorkerChildId", workerChildId, "pWorkerId", workerId).FirstOrDefault();
        }

        /// <summary>
        /// Ends a run of the job: it is unlocked, ran now, and runs next when its schedule says.
        /// </summary>
        public void CompleteJob(IScheduledJob jobInstance)
        {
            var schedule = GetJobSchedules(this).SingleOrDefault(s => s.ID == jobInstance.JobScheduleId);
            jobInstance.LastRun = DateTime.UtcNow;
            jobInstance.NextRuntime = schedule != null ? schedule.NextScheduleTimeUTC(jobInstance.LastRun) : DateTime.MaxValue;
            NonQuery("CompleteJob", "pId", jobInstance.Id, "pLastRun", jobInstance.LastRun,
                "pNextRuntime", jobInstance.NextRuntime == DateTime.MaxValue ? (DateTime?)null : jobInstance.NextRuntime);
        }

        public void UnlockAllJobs(int workerId)
        {
            NonQuery("UnlockAllJobs", "pWorkerId", workerId);
        }

        public Tuple<List<IScheduledJob>, int> SearchScheduledJobs(ICoreDB coreDb, string name, string displayName, int? lockedWorkerId, int? status, Guid? jobInstanceId,
            DateTime? lastRuntimeFrom, DateTime? lastRuntimeTo, DateTime? nextRuntimeFrom, DateTime? nextRuntimeTo, bool? systemCreated,
            string orderByColumn, string orderByDirection, int? pageSize, int? pageNumber)
        {
            using (var exec = Call("SearchScheduledJobs", "pName", name, "pDisplayName", displayName, "pLockedWorkerId", lockedWorkerId, "pStatus", status,
                "pJobInstanceId", jobInstanceId, "pLastRuntimeFrom", lastRuntimeFrom, "pLastRuntimeTo", lastRuntimeTo, "pNextRuntimeFrom", nextRuntimeFrom,
                "pNextRuntimeTo", nextRuntimeTo, "pSystemCreated", systemCreated, "pOrderByColumn", orderByColumn, "pOrderByDirection", orderByDirection,
                "pPageSize", pageSize, "pPageNumber", pageNumber))
            using (var reader = exec.ExecuteReader())
            {
                var jobs = ReadSet<IScheduledJob>(reader, BuildScheduledJob);
                reader.Read();
                return Tuple.Create(jobs, Convert.ToInt32(reader[0]));
            }
        }

        #endregion

        #region Resets

        public void ResetCoreDb()
        {
            NonQuery("ResetCoreDb");
        }

        public void FullResetCoreDb()
        {
            NonQuery("FullResetCoreDb");
        }

        #endregion
    }
}
