/*
 * Holds an in-memory copy of cluster configuration read through an ICoreDB. The copy covers
 * databases, cache paths, workers, endpoints, roles, users, activity processes and definitions,
 * job scripts and schedules, and common scripts. Each list has its own field and ReaderWriterLock,
 * and its property routes reads and writes through a Locking<ICoreDB> helper, passing the CoreDB
 * loader for that list. The constructor wires up the CoreDB and locker, fills every list, and then
 * builds a logger from app settings when none is given. Queued work items are loaded as Batch or
 * Document objects from their cache database and linked to the cached activity, definition, role
 * and process; a missing activity, cache path or cache database triggers one reload from CoreDB
 * before failing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Capture.Core.Data.Contracts.Access;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.Jobs;
using Capture.Core.Data.Contracts.WorkItems;
using Capture.Core.Data.Exceptions;
using Capture.Core.Data.WorkItems;
using Capture.Core.DataLayer;
using Capture.Core.Utility;
using EVVIVO.Logging.Multicast;
using EVVIVO.Logging.Multicast.Contracts;
using EVVIVO.Logging.Multicast.Contracts.LogCodes;
using BinReflection;
using System.Reflection;
using System.Configuration;
using System.Runtime.Serialization;

namespace Capture.Core.Data.Configuration
{
  /// <summary>
  ///     -Cluster contains references to all IActivityProcesses, both explicitly and through navigation properties. Think of Cluster as a cache of all these items
  ///     , any changes to this information is done indirectly by calling the iCoreDB instance and not directly.
  /// </summary>
  [Serializable]
  public class Cluster : ICluster
  {
    public ILogger Logger { get; set; }

#pragma warning disable 649
    /// <summary>
    /// Built in the constructor from the current LiveMode. Every list property reads and writes
    /// through it, so it must exist before any list is touched.
    /// </summary>
    private Locking<ICoreDB> _lockerCoreDb;
    public bool LiveMode = false;  // Specifies whether to lock on actual access to underlying data - Config, WorkItem etc
    /// <summary>
    /// Guards _commonScripts in the same way the per-list locks below guard their lists.
    /// </summary>
    private ReaderWriterLock _commonScriptsLock = new ReaderWriterLock();
    private List<ICommonScript> _commonScripts;
    /// <summary>
    /// Manual expiry flag set through IsExpired. When set, it expires the cache on its own,
    /// whatever CacheExpiration says.
    /// </summary>
    private bool _isExpired;
    /// <summary>
    /// UTC time of the most recent LoadEverything or ReloadEverything call.
    /// </summary>
    private DateTime _lastCheckedForUpdate;
    /// <summary>
    /// Holds the last flattened list built by the AllActivities getter.
    /// </summary>
    private List<IActivity> _activities;
    
    [DataMember(Order = 0)]
    private List<IMonitorDatabase> _monitorDatabases;
    [DataMember(Order = 0)]
    private List<ICacheDatabase> _cacheDatabases;
    [DataMember(Order = 0)]
    private List<IReportingDatabase> _reportingDatabases;
    [DataMember(Order = 0)]
    private List<ICachePath> _cachePaths;
    [DataMember(Order = 0)]
    private List<IWorker> _workers;
    [DataMember(Order = 0)]
    private List<IServiceEndpoint> _serviceEndpoints;
    [DataMember(Order = 0)]
    private List<IRole> _roles;
    [DataMember(Order = 0)]
    private List<IActivityProcess> _activityProcesses;
    [DataMember(Order = 0)]
    private List<IUser> _users;
    [DataMember(Order = 0)]
    private List<IActivityDefinition> _activityDefinitions;
#pragma warning restore 649

    /// <summary>
    /// Synchronizes access to the _monitorDatabases List
    /// </summary>
    [DataMember(Order = 0)]
    private ReaderWriterLock _monitorDatabaseLock = new ReaderWriterLock();
    /// <summary>
    /// Synchronizes access to the _cacheDatabases List
    /// </summary>
    [DataMember(Order = 0)]
    private ReaderWriterLock _cacheDatabaseLock = new ReaderWriterLock();
    /// <summary>
    /// Synchronizes access to the _reportingDatabases List
    /// </summary>
    [DataMember(Order = 0)]
    private ReaderWriterLock _reportingDatabaseLock = new ReaderWriterLock();
    /// <summary>
    /// Synchronizes access to the _cachePaths List
    /// </summary>
    [DataMember(Order = 0)]
    private ReaderWriterLock _cachePathLock = new ReaderWriterLock();
    /// <summary>
    /// Synchronizes access to the _workers List
    /// </summary>
    [DataMember(Order = 0)]
    private ReaderWriterLock _workerLock = new ReaderWriterLock();
    /// <summary>
    /// Synchronizes access to the _serviceEndpoints List
    /// </summary>
    [DataMember(Order = 0)]
    private ReaderWriterLock _serviceEndpointsLock = new ReaderWriterLock();
    /// <summary>
    /// Synchronizes access to the _roles List
    /// </summary>
    [DataMember(Order = 0)]
    private ReaderWriterLock _roleLock = new ReaderWriterLock();
    /// <summary>
    /// Synchronizes access to the _activityProcesses List
    /// </summary>
    [DataMember(Order = 0)]
    private ReaderWriterLock _activityProcessLock = new ReaderWriterLock();
    /// <summary>
    /// Synchronizes access to the _users List
    /// </summary>
    [DataMember(Order = 0)]
    private ReaderWriterLock _userLock = new ReaderWriterLock();
    /// <summary>
    /// Synchronizes access to the _activityDefinitions List
    /// </summary>
    [DataMember(Order = 0)]
    private ReaderWriterLock _activityDefinitionLock = new ReaderWriterLock();
    [DataMember(Order = 0)]
    private List<IJobScript> _jobScripts;
    /// <summary>
    /// Synchronizes access to the _jobScripts List
    /// </summary>
    [DataMember(Order = 0)]
    private ReaderWriterLock _jobScriptLock = new ReaderWriterLock();
    private List<IJobSchedule> _jobSchedules;
    /// <summary>
    /// Synchronizes access to the _jobSchedules List
    /// </summary>
    private ReaderWriterLock _jobScheduleLock = new ReaderWriterLock();
    /// <summary>
    /// Order matters: CoreDB and LiveMode must be set before the locker is built, and the locker
    /// must exist before LoadEverything, because every list getter calls into LockerCoreDb. As a
    /// result the lists are loaded before any logger exists. A logger passed in is used as is, and
    /// none of the app settings below are then read.
    /// </summary>
    public Cluster(ICoreDB coreCb, ILogger logger = null, bool liveMode = false)
    {
      ConnectionString = coreCb.ConnectionString;
      CoreDB = coreCb;
      RenewCacheTimeout();
      LiveMode = liveMode;
      _lockerCoreDb = new Locking<ICoreDB>(CoreDB,LiveMode); //Have CoreDB locker handle locking by passing current live mode.
      LoadEverything();

      if (logger == null)
      {
        // Defaults to Debug. A LoggingLevel app setting overrides it, and Enum.Parse throws if the
        // value names no LoggingLevel member.
        var level = LoggingLevel.Debug;
        if (System.Configuration.ConfigurationManager.AppSettings["LoggingLevel"] != null)
          level = (LoggingLevel)Enum.Parse(typeof(LoggingLevel), System.Configuration.ConfigurationManager.AppSettings["LoggingLevel"]);

        // Only the first monitor database and the first reporting database are used. With none
        // configured, the log config gets an empty connection string for that entry.
        var monitor = MonitorDatabases.FirstOrDefault();
        var reporting = ReportingDatabases.FirstOrDefault();
        var cfg = new LogConfig
        (
          level,
          true,
          1000,
          new Dictionary<string, object>
          {
            { "MonitorDatabase", monitor != null ? monitor.BuildConnectionString() : "" },
            { "ReportingDatabase", reporting != null ? reporting.BuildConnectionString():""},
            { "CoreDatabase", CoreDB.ConnectionString }
          }
        );
        ILogProviderResolver resolver = null;
        var multicastLoggersDllPath = "";
        // With no LoggingDLLs setting, the provider DLL is expected beside the executing assembly;
        // otherwise the setting's value is used unchanged as the path.
        if (String.IsNullOrEmpty(System.Configuration.ConfigurationManager.AppSettings["LoggingDLLs"]))
        {
          multicastLoggersDllPath = Alphaleonis.Win32.Filesystem.Path.Combine(Alphaleonis.Win32.Filesystem.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Capture.Core.Logging.MulticastProvider.dll");
        }
        else
        {
          multicastLoggersDllPath = ConfigurationManager.AppSettings["LoggingDLLs"];
        }
        resolver = new BinResolver(cfg, multicastLoggersDllPath);
        Logger = new MulticastLogger(cfg, resolver);

        //until we get rid of eventsources, we need to set the Logger here as well, since the above Logger initializes 
        //but a call to Cluster.Logger doesn't necessarily call the constructor of Cluster
        EventSources.SetLogger(Logger);
      }
      else
        Logger = logger;
    }

    /// <summary>
    /// Builds the CoreDB from the core connection string and chains to the main constructor, so the
    /// lists are loaded and a logger is built from app settings before this body runs.
    /// </summary>
    public Cluster()
      : this(new Access.CoreDB(Access.Sql.GetCoreConnectionString()), null)
    {
      CacheExpiration = DateTime.MaxValue;
      LoadEverything();    
    }
    private Locking<ICoreDB> LockerCoreDb { get { return _lockerCoreDb; } }
    public string ConnectionString { get; set; }

    /// <summary>
    /// Looks the ID up in the flattened activities. On a miss it reloads ActivityProcesses from
    /// CoreDB once and retries, and it throws if the activity is still absent. SingleOrDefault also
    /// throws when two activities share the ID.
    /// </summary>
    public IActivity GetActivities(Guid activityID)
    {
      var retVal = AllActivities.SingleOrDefault(a => a.ID == activityID);
      if (retVal == null)
      {
        ActivityProcesses = CoreDB.GetActivityProcesses(CoreDB);
        retVal = AllActivities.SingleOrDefault(a => a.ID == activityID);
        if (retVal == null)
        {
          throw new Exception("Refresh of activity processes attempted, activity still not found.");
        }
      }
      return retVal;
    }

    /// <summary>
    /// Applies the same miss, reload and retry pattern as GetActivities to cache paths: one CoreDB
    /// reload, then an exception.
    /// </summary>
    private ICachePath GetCachePath(int cachePathId)
    {
      var retVal = CachePaths.SingleOrDefault(l => l.ID.Equals(cachePathId));
      if (retVal == null)
      {
        CachePaths = CoreDB.GetCachePaths(CoreDB);
        retVal = CachePaths.SingleOrDefault(l => l.ID.Equals(cachePathId));
        if (retVal == null)
        {
          throw new Exception("Refresh of Cache Paths attempted, Cache Path still not found.");
        }
      }
      return retVal;
    }

    /// <summary>
    /// Cache database counterpart of GetCachePath. A miss replaces the whole cached list through
    /// the setter before the second lookup.
    /// </summary>
    private ICacheDatabase GetCacheDatabase(int cacheDatabasesId)
    {
      var retVal = CacheDatabases.SingleOrDefault(l => l.ID.Equals(cacheDatabasesId));
      if (retVal == null)
      {
        CacheDatabases = CoreDB.GetCacheDatabases(CoreDB);
        retVal = CacheDatabases.SingleOrDefault(l => l.ID.Equals(cacheDatabasesId));
        if (retVal == null)
        {
          throw new Exception("Refresh of Cache Databases attempted, Cache Database still not found.");
        }
      }
      return retVal;
    }

    /// <summary>
    /// Like the list properties below, the getter hands its lock, the backing field by reference
    /// and the CoreDB loader to LockerCoreDb, and the setter hands it the new value under the same
    /// lock.
    /// </summary>
    public List<ICommonScript> CommonScripts
    {
      get { return LockerCoreDb.refreshObject(ref _commonScriptsLock, ref _commonScripts, CoreDB.GetCommonScripts); }
      set { LockerCoreDb.setObject(ref _commonScriptsLock, ref _commonScripts, value); }
    }

    /// <summary>
    /// Reads each property and discards the result, so each list goes through its refreshing
    /// getter. The last-checked time is stamped first and the expiry timeout is renewed last.
    /// </summary>
    public void LoadEverything()
    {
      _lastCheckedForUpdate = DateTime.UtcNow;

      _ = CacheDatabases;
      _ = CachePaths;
      _ = JobScripts;
      _ = JobSchedules;
      _ = Workers;
      _ = Roles;
      _ = ActivityProcesses;
      _ = Users;
      _ = ActivityDefinitions;
      _ = ServiceEndpoints;
      _ = MonitorDatabases;
      _ = ReportingDatabases;
      _ = CommonScripts;

      RenewCacheTimeout();
    }
    
    /// <summary>
    /// Unlike LoadEverything, this fetches every list straight from CoreDB and stores it through
    /// the setters, replacing what is cached. The timeout is renewed only after all fetches finish,
    /// so a failing fetch leaves later lists unreplaced and the timeout unrenewed.
    /// </summary>
    public void ReloadEverything()
    {
      _lastCheckedForUpdate = DateTime.UtcNow;
      CacheDatabases = CoreDB.GetCacheDatabases(CoreDB);
      CachePaths = CoreDB.GetCachePaths(CoreDB);
      JobScripts = CoreDB.GetJobScripts(CoreDB);
      JobSchedules = CoreDB.GetJobSchedules(CoreDB);
      Workers = CoreDB.GetWorkers(CoreDB);
      Roles = CoreDB.GetRoles(CoreDB);
      ActivityProcesses = CoreDB.GetActivityProcesses(CoreDB);
      ActivityDefinitions = CoreDB.GetActivityDefinitions(CoreDB);
      ServiceEndpoints = CoreDB.GetServiceEndpoints(CoreDB);
      MonitorDatabases = CoreDB.GetMonitorDatabases(CoreDB);
      Users = CoreDB.GetUsers(CoreDB);
      ReportingDatabases = CoreDB.GetReportingDatabases(CoreDB);
      CommonScripts = CoreDB.GetCommonScripts(CoreDB);
      RenewCacheTimeout();
    }

    public DateTime CacheExpiration
    {
      get;
      set;
    }

    /// <summary>
    /// Expired when the timeout has passed or the flag is set. Setting false clears only the flag,
    /// so a cache past its timeout still reports expired until RenewCacheTimeout runs.
    /// </summary>
    public bool IsExpired
    {
      get
      {
        return CacheExpiration < DateTime.UtcNow || _isExpired;
      }
      set { _isExpired = value; }
    }
    /// <summary>
    /// Moves expiry 300 seconds ahead. For example, a renewal at time T makes IsExpired turn true
    /// after T plus five minutes unless it is renewed again.
    /// </summary>
    public void RenewCacheTimeout()
    {
      CacheExpiration = DateTime.UtcNow.AddSeconds(300);
    }

    public ICoreDB CoreDB { get; set; }

    /// <summary>
    /// Rebuilds the list on every read by walking each activity process and its activities, so the
    /// ActivityProcesses getter runs each time. The setter discards its value.
    /// </summary>
    public List<IActivity> AllActivities
    {
      get 
      {
        var activities = new List<IActivity>();
        foreach (var activityProcess in ActivityProcesses)
        {
          foreach (var activity in activityProcess.Activities)
          {
            activities.Add(activity);
          }
        }
        _activities = activities;
        return activities;
      }
      set { }
    }


    /// <summary>
    /// Each list property below follows the CommonScripts pattern with its own lock and CoreDB
    /// loader.
    /// </summary>
    [DataMember(Order = 1)]
    public List<IMonitorDatabase> MonitorDatabases
    {
      get { return LockerCoreDb.refreshObject(ref _monitorDatabaseLock, ref _monitorDatabases, CoreDB.GetMonitorDatabases); }
      set { LockerCoreDb.setObject(ref _monitorDatabaseLock, ref _monitorDatabases, value); }
    }

    [DataMember(Order = 1)]
    public List<ICacheDatabase> CacheDatabases
    {
      get { return LockerCoreDb.refreshObject(ref _cacheDatabaseLock, ref _cacheDatabases, CoreDB.GetCacheDatabases); }
      set { LockerCoreDb.setObject(ref _cacheDatabaseLock, ref _cacheDatabases, value); }
    }

    [DataMember(Order = 1)]
    public List<IReportingDatabase> ReportingDatabases
    {
      get { return LockerCoreDb.refreshObject(ref _reportingDatabaseLock, ref _reportingDatabases, CoreDB.GetReportingDatabases); }
      set { LockerCoreDb.setObject(ref _reportingDatabaseLock, ref _reportingDatabases, value); }
    }

    [DataMember(Order = 1)]
    public List<ICachePath> CachePaths
    {
      get { return LockerCoreDb.refreshObject(ref _cachePathLock, ref _cachePaths, CoreDB.GetCachePaths); }
      set { LockerCoreDb.setObject(ref _cachePathLock, ref _cachePaths, value); }
    }

    [DataMember(Order = 1)]
    public List<IWorker> Workers
    {
      get { return LockerCoreDb.refreshObject(ref _workerLock, ref _workers, CoreDB.GetWorkers); }
      set { LockerCoreDb.setObject(ref _workerLock, ref _workers, value); }
    }

    [DataMember(Order = 1)]
    public List<IServiceEndpoint> ServiceEndpoints
    {
      get { return LockerCoreDb.refreshObject(ref _serviceEndpointsLock, ref _serviceEndpoints, CoreDB.GetServiceEndpoints); }
      set { LockerCoreDb.setObject(ref _serviceEndpointsLock, ref _serviceEndpoints, value); }
    }

    [DataMember(Order = 1)]
    public List<IRole> Roles
    {
      get { return LockerCoreDb.refreshObject(ref _roleLock, ref _roles, CoreDB.GetRoles); }
      set { LockerCoreDb.setObject(ref _roleLock, ref _roles, value); }
    }

    [DataMember(Order = 1)]
    public List<IActivityProcess> ActivityProcesses
    {
      get { return LockerCoreDb.refreshObject(ref _activityProcessLock, ref _activityProcesses, CoreDB.GetActivityProcesses); }
      set { LockerCoreDb.setObject(ref _activityProcessLock, ref _activityProcesses, value); }
    }

    [DataMember(Order = 1)]
    public List<IUser> Users
    {
      get { return LockerCoreDb.refreshObject(ref _userLock, ref  _users, CoreDB.GetUsers); }
      set { LockerCoreDb.setObject(ref _userLock, ref _users, value); }
    }

    [DataMember(Order = 1)]
    public List<IActivityDefinition> ActivityDefinitions
    {
      get { return LockerCoreDb.refreshObject(ref _activityDefinitionLock, ref _activityDefinitions, CoreDB.GetActivityDefinitions); }
      set { LockerCoreDb.setObject(ref _activityDefinitionLock, ref _activityDefinitions, value); }
    }

    [DataMember(Order = 1)]
    public List<IJobScript> JobScripts
    {
      get { return LockerCoreDb.refreshObject(ref _jobScriptLock, ref _jobScripts, CoreDB.GetJobScripts); }
      set { LockerCoreDb.setObject(ref _jobScriptLock, ref _jobScripts, value); }
    }

    public List<IJobSchedule> JobSchedules
    {
      get { return LockerCoreDb.refreshObject(ref _jobScheduleLock, ref _jobSchedules, CoreDB.GetJobSchedules); }
      set { LockerCoreDb.setObject(ref _jobScheduleLock, ref _jobSchedules, value); }
    }

    /// <summary>
    /// Creates a new batch with status New and an empty Guid as its ID. The optional cache database
    /// and path are cast to their concrete classes, so null passes through, but any other
    /// implementation throws InvalidCastException.
    /// </summary>
    public IBatch CreateBatch(string batchName, Guid activityProcessID, Int32 slaMinutes, ICacheDatabase cacheDatabase = null, ICachePath cachePath = null)
    {
      return new Batch(this, Guid.Empty, batchName, activityProcessID, slaMinutes, ItemStatus.New, cacheDatabase: (CacheDatabase)cacheDatabase, cachePath: (CachePath)cachePath);
    }

    /// <summary>
    /// Same as the overload above, but uses the caller's batch ID.
    /// </summary>
    public IBatch CreateBatch(Guid BatchId, string batchName, Guid activityProcessID, Int32 slaMinutes, ICacheDatabase cacheDatabase = null, ICachePath cachePath = null)
    {
      return new Batch(this, BatchId, batchName, activityProcessID, slaMinutes, ItemStatus.New, cacheDatabase: (CacheDatabase)cacheDatabase, cachePath: (CachePath)cachePath);
    }

    /// <summary>
    /// Passes this cluster and the caller's highest known ID to CoreDB, which builds the delta.
    /// </summary>
    public IManualQueueDelta GetManualQueueDelta(int highestID)
    {
      return CoreDB.GetManualQueueDelta(this, highestID);
    }

    /// <summary>
    /// Builds a new Cluster on the same CoreDB, logger and live mode. The copy reloads every list
    /// from the database instead of sharing the cached lists or locks.
    /// </summary>
    public ICluster Clone()
    {
      return new Cluster(CoreDB, Logger, LiveMode);
    }

    /// <summary>
    ///     Returns all WorkItms of a certain type within a specific activity.
    /// </summary>
    /// <returns></returns>
    public List<IWorkItem> GetWorkItems(WorkItemType type, Guid? workItemId, string userToken, ItemStatus? status, Guid? activityId = null, string name = "", bool allVersions = false, int? version =null)
    {
      var retVal = new List<IWorkItem>();
      // Each queue row is resolved through RetrieveLockedWorkItems, and items are made writable
      // for any non-blank user token.
      var workItems = CoreDB.GetWorkQueueItems(type, workItemId, status, activityId, name, userToken);
      foreach (var workQueueItem in workItems)
      {
        try
        {
          retVal.AddRange(RetrieveLockedWorkItems(workQueueItem, !string.IsNullOrWhiteSpace(userToken), userToken, allVersions, version));
        }
        catch (Exception exc)
        {
          // The failing row is marked errored in CoreDB, with an empty Guid when it has no
          // activity. The exception is then rethrown, so the remaining rows are skipped and no
          // partial list is returned.
          CoreDB.ErrorItem(workQueueItem.ItemId, workQueueItem.ActivityId.HasValue ? (Guid)workQueueItem.ActivityId : Guid.Empty, exc);
          throw;
        }
      }
      return retVal;
    }

    /// <summary>
    /// Takes the next queued item for this role, worker and child from CoreDB and resolves it as
    /// writable. Returns null when nothing is queued; on a resolve failure it marks the item
    /// errored and rethrows.
    /// </summary>
    public IWorkItem GetNextWorkItem(Guid roleId, int workerId, Guid childId)
    {
      var workItem = CoreDB.GetNextWorkQueueItem(roleId, workerId, childId);

      IWorkItem item;
      if (workItem != null)
      {
        try
        {
          item = RetrieveLockedWorkItems(workItem, true).FirstOrDefault();
        }
        catch (Exception exc)
        {
          CoreDB.ErrorItem(workItem.ItemId, workItem.ActivityId.HasValue ? (Guid)workItem.ActivityId : Guid.Empty, exc);
          throw;
        }
      }
      else
      {
        return null  ;
      }
      return item;
    }

    /// <summary>
    /// Fetches one item from the manual queue, passing lockItem and the token to CoreDB. A found
    /// item is always resolved as writable; otherwise the method returns null.
    /// </summary>
    public IWorkItem TryGetManualItem(Guid itemID, bool lockItem, string userToken)
    {
      var workQueueItem = CoreDB.GetManualWorkItem(itemID, lockItem, userToken);
      return workQueueItem == null ? null : RetrieveLockedWorkItems(workQueueItem, true, userToken).FirstOrDefault();
    }

    /// <summary>
    /// Turns one queue row into work items loaded from its cache database, copies the queue state
    /// onto them, links the cached configuration and sets edit rights. Batch and Document are the
    /// only types loaded: Page throws, and any other type returns null instead of a list.
    /// </summary>
    private IEnumerable<IWorkItem> RetrieveLockedWorkItems(IWorkQueue workQueueItem, bool lockChildren, string usertoken="", bool allVersions= false, int? version =null)
    {
      // A zero ID leaves the cache database or path null. A non-zero ID that is still unknown
      // after one reload throws.
      var cacheDatabase = workQueueItem.CacheDatabaseId != 0 ? GetCacheDatabase((int) workQueueItem.CacheDatabaseId) : null;
      var cachePath = workQueueItem.CachePathId != 0 ? GetCachePath((int) workQueueItem.CachePathId) : null;
      var returnValue = new List<IWorkItem>();
      switch (workQueueItem.ItemType)
      {
        case WorkItemType.Batch:
          try
          {
            returnValue.AddRange(cacheDatabase.Database.GetBatches(this, workQueueItem.ItemId, CoreDB, cacheDatabase, cachePath, allVersions, version));
          }
          catch (Exception ex)
          {
            // Any failure, including a null cacheDatabase, is wrapped in CacheDatabaseException
            // with the batch ID.
            throw new CacheDatabaseException("Failed to retrieve Batch from CacheDatabase for BatchId: " + workQueueItem.ItemId, ex);
          }
          // When no batch is found, a placeholder carrying only the queue item's ID stands in, so
          // callers still get one item.
          if (!returnValue.Any())
          {
            returnValue.Add(new Batch {GUID = workQueueItem.ItemId,
              BatchID = workQueueItem.ItemId
            });
          }
          break;

        case WorkItemType.Document:
          try
          {
            returnValue.Add(cacheDatabase.Database.GetDocument(workQueueItem.ItemId));
          }
          catch (Exception ex)
          {
            throw new CacheDatabaseException("Failed to retrieve Document from CacheDatabase for DocumentId: " + workQueueItem.ItemId, ex);
          }
          // Documents follow the same placeholder rule, with only the GUID set.
          if (!returnValue.Any())
          {
            returnValue.Add(new Document { GUID = workQueueItem.ItemId });
          }
          break;


        case WorkItemType.Page:
          throw new System.Exception("Processing by page is not available");

        default:
          return null;
      }
      foreach(var workItem in returnValue)
      {
        // Queue state (activity flags, due date, status, lock times and locking token) overrides
        // whatever the cache database stored.
        workItem.ActivityActive = workQueueItem.ActivityActive;
        workItem.Suspended = workQueueItem.Suspended;
        workItem.CoreDb = CoreDB;
        
        workItem.DueDate = workQueueItem.DueDate;
        workItem.Status = workQueueItem.Status;
        workItem.WorkerLockTimeStamp = workQueueItem.WorkerLockTimeStamp;
        workItem.UserLockTimeStamp = workQueueItem.UserLockTimeStamp;

        // Only items with an activity are linked. GetActivities may reload processes or throw, and
        // the role line dereferences the lookups, so an activity whose definition or role is not
        // cached throws NullReferenceException.
        if (workQueueItem.ActivityId != Guid.Empty && workQueueItem.ActivityId != null)
        {
          workItem.Activity = GetActivities((Guid)workQueueItem.ActivityId);
          workItem.ActivityDefinition = ActivityDefinitions.SingleOrDefault(sd => sd.ID.Equals(workItem.Activity.DefinitionID));
          workItem.Role = Roles.SingleOrDefault(r => r.ID.Equals(workItem.ActivityDefinition.RoleID));
          workItem.RoleID = workItem.Role.ID;
          workItem.ActivityProcess = ActivityProcesses.SingleOrDefault(w => w.ID == workItem.Activity.ActivityProcessID);
        }
        
        workItem.CacheDatabase = cacheDatabase;
        workItem.CachePath = cachePath;
        workItem.LockedUserToken = workQueueItem.UserToken;
        // && binds tighter than ||, so the item becomes editable when lockChildren is true, or
        // when the locking token equals usertoken ignoring case and usertoken is non-empty. For
        // example, usertoken "abc" with lock token "ABC" and lockChildren false gives editable. An
        // empty usertoken with lockChildren false leaves ReadOnly unchanged.
        if (string.Compare(workItem.LockedUserToken, usertoken, true) == 0 && usertoken.Length > 0 || lockChildren)
        {
          workItem.ReadOnly = false;
          if (workItem.WorkItemType == WorkItemType.Batch)
          {
            // A Batch-typed item is cast to the concrete Batch class, and its documents and pages
            // copy the batch's ReadOnly, which is now false.
            var batch = (Batch)workItem;
            
            foreach (IDocument document in batch.Documents)
            {
              document.ReadOnly = batch.ReadOnly;
              foreach (IPage page in document.Pages)
              {
                page.ReadOnly = batch.ReadOnly;
              }
              
            }
          }

          if (workItem.WorkItemType == WorkItemType.Document)
          {
            var document = (Document)workItem;
            foreach (IPage page in document.Pages)
            {
              page.ReadOnly = document.ReadOnly;
            }
          }
        }
      }

      return returnValue;
    }

    /// <summary>
    /// Logs through Logger when one is set, otherwise to the console and to the Windows event log
    /// under a fixed source. If the logger itself throws, the error goes to the event log instead,
    /// and an exception from that fallback write is not caught.
    /// </summary>
    public void LogException(Exception exception)
    {
      try
      {
        if (Logger != null)
          Logger.Error(Codes.Core_FrameWork_Error, exception.ToString());
        else
        {
          Console.WriteLine(exception.ToString());
          System.Diagnostics.EventLog.WriteEntry("AlvaDor",
              string.Format("Error:\n{0}", exception), System.Diagnostics.EventLogEntryType.Error);
        }
      }
      catch (Exception)
      {
        // Fall back to the event log if logging fails
        System.Diagnostics.EventLog.WriteEntry("AlvaDor",
            string.Format("Error:\n{0}", exception), System.Diagnostics.EventLogEntryType.Error);
      }
    }
  }
}
