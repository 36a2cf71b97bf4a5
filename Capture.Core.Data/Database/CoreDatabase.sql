-- The core database of the back end: configuration, the work queue, the manual queue, holds, jobs and logs.
-- Run with the mysql client on an empty database (`mysql <db> < CoreDatabase.sql`); running it again changes nothing.

CREATE TABLE IF NOT EXISTS CacheDatabases (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    Server VARCHAR(255), Instance VARCHAR(255), Port VARCHAR(16), Name VARCHAR(255),
    UserName VARCHAR(255), Password VARCHAR(1024), DbPostPend VARCHAR(1024),
    Active BOOL NOT NULL DEFAULT 1, VersioningEnabled BOOL NOT NULL DEFAULT 0);

CREATE TABLE IF NOT EXISTS CachePaths (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    CacheRoot VARCHAR(1024), CacheName VARCHAR(255), DateFoldering VARCHAR(255), TempDirectory VARCHAR(1024),
    Weight INT NOT NULL DEFAULT 1);

CREATE TABLE IF NOT EXISTS MonitorDatabases (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    Server VARCHAR(255), Instance VARCHAR(255), Port VARCHAR(16), Name VARCHAR(255),
    UserName VARCHAR(255), Password VARCHAR(1024), DbPostPend VARCHAR(1024), Active BOOL NOT NULL DEFAULT 1);

CREATE TABLE IF NOT EXISTS ReportingDatabases (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    Server VARCHAR(255), Instance VARCHAR(255), Port VARCHAR(16), Name VARCHAR(255),
    UserName VARCHAR(255), Password VARCHAR(1024), DbPostPend VARCHAR(1024));

CREATE TABLE IF NOT EXISTS Common_Scripts (
    ID CHAR(36) NOT NULL DEFAULT (UUID()) PRIMARY KEY,
    BaseId CHAR(36), Name VARCHAR(255), ScriptBlock MEDIUMTEXT, WorkerId SMALLINT NOT NULL DEFAULT 0, Active BOOL NOT NULL DEFAULT 1);

CREATE TABLE IF NOT EXISTS Roles (
    ID CHAR(36) PRIMARY KEY,
    Name VARCHAR(255), DefaultActivityProcessThreads INT NOT NULL DEFAULT 0,
    DefaultJobThreads INT NOT NULL DEFAULT 0, DefaultPollInterval INT NOT NULL DEFAULT 0);

CREATE TABLE IF NOT EXISTS Workers (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    MachineName VARCHAR(255), ServiceName VARCHAR(255), RoleID CHAR(36),
    Threads SMALLINT NOT NULL DEFAULT 0, JobThreads SMALLINT NOT NULL DEFAULT 0, PollInterval INT NOT NULL DEFAULT 0,
    Profile TEXT);

CREATE TABLE IF NOT EXISTS ServiceEndpoints (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    MachineName VARCHAR(255), ServiceName VARCHAR(255), TempDirectory VARCHAR(1024), MonitorDatabaseID INT NOT NULL DEFAULT 0,
    CONSTRAINT MachineName_ServiceName UNIQUE (MachineName, ServiceName));

CREATE TABLE IF NOT EXISTS Users (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(255));

CREATE TABLE IF NOT EXISTS ActivityProcesses (
    ID CHAR(36) PRIMARY KEY,
    Name VARCHAR(255), Version INT NOT NULL DEFAULT 1, BaseId CHAR(36),
    CheckOutUserId INT NULL, CheckOutUserToken VARCHAR(255) NULL,
    ItemType TINYINT UNSIGNED NOT NULL DEFAULT 0, FirstActivityID CHAR(36) NULL);

CREATE TABLE IF NOT EXISTS Activities (
    ID CHAR(36) PRIMARY KEY,
    ActivityProcessID CHAR(36) NOT NULL, Name VARCHAR(255), RoutingExpression TEXT,
    PositiveNextActivity CHAR(36) NULL, NegativeNextActivity CHAR(36) NULL, RetryCount SMALLINT NOT NULL DEFAULT 0,
    DefinitionID CHAR(36), ActivityParameters MEDIUMTEXT, MetaData MEDIUMTEXT, IncrementBatch BOOL NOT NULL DEFAULT 0);

CREATE TABLE IF NOT EXISTS ActivityDefinitions (
    ID CHAR(36) PRIMARY KEY,
    DefinitionBaseId CHAR(36), RoleID CHAR(36), Version INT NOT NULL DEFAULT 1, Name VARCHAR(255),
    ActivityScope TINYINT UNSIGNED NOT NULL DEFAULT 0, ParameterDefinition MEDIUMTEXT, ScriptBlock MEDIUMTEXT,
    ActivityType TINYINT UNSIGNED NOT NULL DEFAULT 0, Active BOOL NOT NULL DEFAULT 1, Category VARCHAR(255), InitScript MEDIUMTEXT);

CREATE TABLE IF NOT EXISTS ManualQueueColumns (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    InternalName VARCHAR(255), DisplayName VARCHAR(255), Formula TEXT, `Index` INT NOT NULL DEFAULT 0,
    ActivityDefinitionID CHAR(36), DataType VARCHAR(64));

CREATE TABLE IF NOT EXISTS Jobs_JobScripts (
    ID CHAR(36) NOT NULL DEFAULT (UUID()) PRIMARY KEY,
    Name VARCHAR(255), DisplayName VARCHAR(255), Script MEDIUMTEXT, JobScope TINYINT UNSIGNED NOT NULL DEFAULT 0,
    JobType TINYINT UNSIGNED NOT NULL DEFAULT 0, Version INT NOT NULL DEFAULT 1, CheckedOutUserId INT NOT NULL DEFAULT 0,
    Deleted BOOL NOT NULL DEFAULT 0, BaseId CHAR(36), OriginalId CHAR(36), ParameterDefinition MEDIUMTEXT,
    IsChildScript BOOL NOT NULL DEFAULT 0);

CREATE TABLE IF NOT EXISTS Jobs_JobSchedules (
    ID CHAR(36) PRIMARY KEY,
    Name VARCHAR(255), DisplayName VARCHAR(255), Description TEXT, Deleted BOOL NOT NULL DEFAULT 0, SystemCreated BOOL NOT NULL DEFAULT 0);

CREATE TABLE IF NOT EXISTS Jobs_JobSchedulesDaily (
    ID CHAR(36) PRIMARY KEY,
    StartTime TIME NOT NULL, EndTime TIME NOT NULL, Deleted BOOL NOT NULL DEFAULT 0, ParentJobScheduleId CHAR(36) NOT NULL);

CREATE TABLE IF NOT EXISTS Jobs_JobSchedulesWeekly (
    ID CHAR(36) PRIMARY KEY,
    DayOfWeek TINYINT UNSIGNED NOT NULL, Deleted BOOL NOT NULL DEFAULT 0, ParentJobScheduleId CHAR(36) NOT NULL);

CREATE TABLE IF NOT EXISTS Jobs_JobSchedulesMonthly (
    ID CHAR(36) PRIMARY KEY,
    Day INT NOT NULL, LastDay BOOL NOT NULL DEFAULT 0, Deleted BOOL NOT NULL DEFAULT 0, ParentJobScheduleId CHAR(36) NOT NULL);

CREATE TABLE IF NOT EXISTS Jobs_JobSchedulesInterval (
    ID CHAR(36) PRIMARY KEY,
    `Interval` TIME NOT NULL, Deleted BOOL NOT NULL DEFAULT 0, ParentJobScheduleId CHAR(36) NOT NULL);

CREATE TABLE IF NOT EXISTS Jobs_ScheduledJobs (
    ID CHAR(36) PRIMARY KEY,
    Name VARCHAR(255), DisplayName VARCHAR(255), JobScriptId CHAR(36), JobScheduleId CHAR(36),
    LastRun DATETIME(3) NULL, NextRuntime DATETIME(3) NULL, Parameters MEDIUMTEXT, Limiter VARCHAR(255),
    Enabled BOOL NOT NULL DEFAULT 1, SystemCreated BOOL NOT NULL DEFAULT 0, Status TINYINT UNSIGNED NOT NULL DEFAULT 0,
    LockedWorkerId INT NULL, LockWorkerChildId CHAR(36) NULL);

CREATE TABLE IF NOT EXISTS Holds (
    ID CHAR(36) PRIMARY KEY,
    Name VARCHAR(255), DisplayName VARCHAR(255), VerifyHoldScriptBlock MEDIUMTEXT, PostHoldScriptBlock MEDIUMTEXT,
    HoldVerifyInterval TIME NOT NULL DEFAULT '00:00:00');

CREATE TABLE IF NOT EXISTS SystemDirectives (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    Target VARCHAR(255), Action VARCHAR(255), Parameters TEXT, Status VARCHAR(64), Received BOOL NOT NULL DEFAULT 0, Message TEXT);

CREATE TABLE IF NOT EXISTS Logs (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    Message MEDIUMTEXT, EntryDate DATETIME(3) NOT NULL, Level VARCHAR(32), MachineName VARCHAR(255),
    ServiceType VARCHAR(255), ServiceName VARCHAR(255), Code INT NOT NULL DEFAULT 0, Cluster VARCHAR(255),
    INDEX Logs_EntryDate (EntryDate));

CREATE TABLE IF NOT EXISTS WorkQueue (
    ItemId CHAR(36) PRIMARY KEY,
    ItemType TINYINT UNSIGNED NOT NULL, Name VARCHAR(255), ActivityId CHAR(36) NULL, ActivityActive BOOL NOT NULL DEFAULT 1,
    Status TINYINT UNSIGNED NOT NULL DEFAULT 0, RoleId CHAR(36) NULL, DueDate DATETIME(3) NOT NULL,
    UserId INT NULL, LockWorkerId INT NULL, LockWorkerChildId CHAR(36) NULL,
    CacheDatabaseId INT NULL, CachePathId INT NULL, Suspended BOOL NOT NULL DEFAULT 0, UserToken VARCHAR(255) NULL,
    WorkerLockTimeStamp DATETIME(3) NULL, UserLockTimeStamp DATETIME(3) NULL, ScheduledDeletion DATETIME(3) NULL,
    HoldId CHAR(36) NULL, HoldStatus INT NULL, ScheduledHoldVerification DATETIME(3) NULL,
    BatchId CHAR(36) NULL);

CREATE TABLE IF NOT EXISTS ManualQueue (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    ItemID CHAR(36) NOT NULL, ActivityId CHAR(36), ActivityDefinitionId CHAR(36), EntryDate DATETIME(3) NOT NULL,
    UserID INT NULL, UserToken VARCHAR(255) NULL,
    NVarChar1 VARCHAR(255), NVarChar2 VARCHAR(255), NVarChar3 VARCHAR(255), NVarChar4 VARCHAR(255), NVarChar5 VARCHAR(255),
    NVarChar6 VARCHAR(255), NVarChar7 VARCHAR(255), NVarChar8 VARCHAR(255), NVarChar9 VARCHAR(255),
    UNIQUE KEY ManualQueue_ItemID (ItemID));

DELIMITER $$

-- Configuration lists that the cluster loads.

CREATE OR REPLACE PROCEDURE GetCacheDatabases()
BEGIN
    SELECT * FROM CacheDatabases ORDER BY ID;
END $$

CREATE OR REPLACE PROCEDURE GetCachePaths()
BEGIN
    SELECT * FROM CachePaths ORDER BY ID;
END $$

CREATE OR REPLACE PROCEDURE GetMonitorDatabases()
BEGIN
    SELECT * FROM MonitorDatabases ORDER BY ID;
END $$

CREATE OR REPLACE PROCEDURE GetReportingDatabases()
BEGIN
    SELECT * FROM ReportingDatabases ORDER BY ID;
END $$

CREATE OR REPLACE PROCEDURE GetCommonScripts()
BEGIN
    SELECT * FROM Common_Scripts ORDER BY Name;
END $$

CREATE OR REPLACE PROCEDURE GetRoles()
BEGIN
    SELECT * FROM Roles ORDER BY Name;
END $$

CREATE OR REPLACE PROCEDURE GetWorkers()
BEGIN
    SELECT * FROM Workers ORDER BY ID;
END $$

CREATE OR REPLACE PROCEDURE GetServiceEndpoints()
BEGIN
    SELECT * FROM ServiceEndpoints ORDER BY ID;
END $$

CREATE OR REPLACE PROCEDURE GetUsers()
BEGIN
    SELECT * FROM Users ORDER BY ID;
END $$

-- The processes, then their activities.
CREATE OR REPLACE PROCEDURE GetActivityProcesses()
BEGIN
    SELECT * FROM ActivityProcesses ORDER BY Name, Version;
    SELECT * FROM Activities ORDER BY Name;
END $$

CREATE OR REPLACE PROCEDURE GetActivityProcessCount()
BEGIN
    SELECT COUNT(*) FROM ActivityProcesses;
END $$

-- pActivityIds: a JSON array of the activities' ids.
CREATE OR REPLACE PROCEDURE GetActivities(IN pActivityIds TEXT)
BEGIN
    SELECT a.* FROM Activities a
    WHERE JSON_CONTAINS(pActivityIds, JSON_QUOTE(a.ID));
END $$

-- The definitions, then their manual queue columns.
CREATE OR REPLACE PROCEDURE GetActivityDefinitions()
BEGIN
    SELECT * FROM ActivityDefinitions ORDER BY Name, Version;
    SELECT * FROM ManualQueueColumns ORDER BY `Index`;
END $$

CREATE OR REPLACE PROCEDURE DeleteActivityProcess(IN pActivityProcessId CHAR(36), IN pRemoveActivities BOOL)
BEGIN
    DELETE FROM ActivityProcesses WHERE ID = pActivityProcessId;
    IF pRemoveActivities THEN
        DELETE FROM Activities WHERE ActivityProcessID = pActivityProcessId;
    END IF;
END $$

-- A process is checked out to the token that holds it, or to the first token that asks; returns 1 when pUserToken holds it.
CREATE OR REPLACE PROCEDURE CheckOutActivityProcess(IN pActivityProcessId CHAR(36), IN pUserToken VARCHAR(255))
BEGIN
    UPDATE ActivityProcesses SET CheckOutUserToken = pUserToken
    WHERE ID = pActivityProcessId AND (CheckOutUserToken IS NULL OR CheckOutUserToken = '' OR CheckOutUserToken = pUserToken);
    SELECT COUNT(*) FROM ActivityProcesses WHERE ID = pActivityProcessId AND CheckOutUserToken = pUserToken;
END $$

-- In-flight items at an activity of the old process move to the new first activity.
CREATE OR REPLACE PROCEDURE UpdateInflightBatches(IN pOldActivityProcessId CHAR(36), IN pNewFirstActivity CHAR(36))
BEGIN
    UPDATE WorkQueue SET ActivityId = pNewFirstActivity
    WHERE ActivityId IN (SELECT a.ID FROM Activities a WHERE a.ActivityProcessID = pOldActivityProcessId);
END $$

CREATE OR REPLACE PROCEDURE AddWorker(IN pMachineName VARCHAR(255), IN pServiceName VARCHAR(255), IN pRoleId CHAR(36),
    IN pThreads SMALLINT, IN pJobThreads SMALLINT, IN pPollInterval INT, IN pProfile TEXT)
BEGIN
    INSERT INTO Workers (MachineName, ServiceName, RoleID, Threads, JobThreads, PollInterval, Profile)
    VALUES (pMachineName, pServiceName, pRoleId, pThreads, pJobThreads, pPollInterval, pProfile);
    SELECT LAST_INSERT_ID();
END $$

CREATE OR REPLACE PROCEDURE SaveWorker(IN pId INT, IN pMachineName VARCHAR(255), IN pServiceName VARCHAR(255), IN pRoleId CHAR(36),
    IN pThreads SMALLINT, IN pJobThreads SMALLINT, IN pPollInterval INT, IN pProfile TEXT)
BEGIN
    UPDATE Workers SET MachineName = pMachineName, ServiceName = pServiceName, RoleID = pRoleId, Threads = pThreads,
        JobThreads = pJobThreads, PollInterval = pPollInterval, Profile = pProfile
    WHERE ID = pId;
END $$

-- Manual queue columns.

CREATE OR REPLACE PROCEDURE GetManualQueueColumns()
BEGIN
    SELECT * FROM ManualQueueColumns ORDER BY ActivityDefinitionID, `Index`;
END $$

CREATE OR REPLACE PROCEDURE InsertManualQueueColumn(IN pInternalName VARCHAR(255), IN pDisplayName VARCHAR(255), IN pFormula TEXT,
    IN pIndex INT, IN pActivityDefinitionId CHAR(36), IN pDataType VARCHAR(64))
BEGIN
    INSERT INTO ManualQueueColumns (InternalName, DisplayName, Formula, `Index`, ActivityDefinitionID, DataType)
    VALUES (pInternalName, pDisplayName, pFormula, pIndex, pActivityDefinitionId, pDataType);
END $$

CREATE OR REPLACE PROCEDURE SetManualQueueColumn(IN pId INT, IN pInternalName VARCHAR(255), IN pDisplayName VARCHAR(255), IN pFormula TEXT,
    IN pIndex INT, IN pActivityDefinitionId CHAR(36), IN pDataType VARCHAR(64))
BEGIN
    UPDATE ManualQueueColumns SET InternalName = pInternalName, DisplayName = pDisplayName, Formula = pFormula, `Index` = pIndex,
        ActivityDefinitionID = pActivityDefinitionId, DataType = pDataType
    WHERE ID = pId;
END $$

CREATE OR REPLACE PROCEDURE RemoveManualQueueColumn(IN pId INT)
BEGIN
    DELETE FROM ManualQueueColumns WHERE ID = pId;
END $$

-- Logs and system directives.

CREATE OR REPLACE PROCEDURE InsertLog(IN pMessage MEDIUMTEXT, IN pEntryDate DATETIME(3), IN pLevel VARCHAR(32), IN pMachineName VARCHAR(255),
    IN pServiceType VARCHAR(255), IN pServiceName VARCHAR(255), IN pCode INT, IN pCluster VARCHAR(255))
BEGIN
    INSERT INTO Logs (Message, EntryDate, Level, MachineName, ServiceType, ServiceName, Code, Cluster)
    VALUES (pMessage, pEntryDate, pLevel, pMachineName, pServiceType, pServiceName, pCode, pCluster);
END $$

CREATE OR REPLACE PROCEDURE GetLogEntries(IN pStartDate DATETIME(3), IN pEndDate DATETIME(3))
BEGIN
    SELECT * FROM Logs WHERE EntryDate BETWEEN pStartDate AND pEndDate ORDER BY EntryDate, ID;
END $$

CREATE OR REPLACE PROCEDURE GetSystemDirectives(IN pTarget VARCHAR(255), IN pReceived BOOL)
BEGIN
    SELECT * FROM SystemDirectives
    WHERE (pTarget IS NULL OR Target = pTarget) AND (pReceived IS NULL OR Received = pReceived)
    ORDER BY ID;
END $$

-- Holds.

CREATE OR REPLACE PROCEDURE GetHolds(IN pHoldId CHAR(36), IN pName VARCHAR(255), IN pDisplayName VARCHAR(255))
BEGIN
    SELECT * FROM Holds
    WHERE (pHoldId IS NULL OR ID = pHoldId) AND (pName IS NULL OR Name = pName) AND (pDisplayName IS NULL OR DisplayName = pDisplayName)
    ORDER BY Name;
END $$

CREATE OR REPLACE PROCEDURE AddHold(IN pId CHAR(36), IN pName VARCHAR(255), IN pDisplayName VARCHAR(255), IN pVerifyHoldScriptBlock MEDIUMTEXT,
    IN pPostHoldScriptBlock MEDIUMTEXT, IN pHoldVerifyInterval TIME)
BEGIN
    INSERT INTO Holds (ID, Name, DisplayName, VerifyHoldScriptBlock, PostHoldScriptBlock, HoldVerifyInterval)
    VALUES (pId, pName, pDisplayName, pVerifyHoldScriptBlock, pPostHoldScriptBlock, pHoldVerifyInterval);
END $$

CREATE OR REPLACE PROCEDURE UpdateHold(IN pId CHAR(36), IN pName VARCHAR(255), IN pDisplayName VARCHAR(255), IN pVerifyHoldScriptBlock MEDIUMTEXT,
    IN pPostHoldScriptBlock MEDIUMTEXT, IN pHoldVerifyInterval TIME)
BEGIN
    UPDATE Holds SET Name = pName, DisplayName = pDisplayName, VerifyHoldScriptBlock = pVerifyHoldScriptBlock,
        PostHoldScriptBlock = pPostHoldScriptBlock, HoldVerifyInterval = pHoldVerifyInterval
    WHERE ID = pId;
END $$

CREATE OR REPLACE PROCEDURE DeleteHold(IN pHoldId CHAR(36))
BEGIN
    DELETE FROM Holds WHERE ID = pHoldId;
END $$

-- The work queue: one row a work item.

CREATE OR REPLACE PROCEDURE CreateWorkItem(IN pItemId CHAR(36), IN pItemType TINYINT UNSIGNED, IN pName VARCHAR(255), IN pActivityId CHAR(36),
    IN pActivityActive BOOL, IN pStatus TINYINT UNSIGNED, IN pRoleId CHAR(36), IN pDueDate DATETIME(3), IN pCacheDatabaseId INT,
    IN pCachePathId INT, IN pSuspended BOOL)
BEGIN
    INSERT INTO WorkQueue (ItemId, ItemType, Name, ActivityId, ActivityActive, Status, RoleId, DueDate, CacheDatabaseId, CachePathId, Suspended)
    VALUES (pItemId, pItemType, pName, pActivityId, pActivityActive, pStatus, pRoleId, pDueDate, pCacheDatabaseId, pCachePathId, pSuspended);
END $$

-- A user lock is taken by a token when no other token holds it; a worker lock is stamped with it.
CREATE OR REPLACE PROCEDURE TakeWorkItemLock(IN pItemId CHAR(36), IN pLockWorker BOOL, IN pUserToken VARCHAR(255))
BEGIN
    UPDATE WorkQueue
    SET UserToken = IF(pUserToken IS NULL OR pUserToken = '', UserToken, pUserToken),
        UserLockTimeStamp = IF(pUserToken IS NULL OR pUserToken = '', UserLockTimeStamp, NOW(3)),
        WorkerLockTimeStamp = IF(pLockWorker, NOW(3), WorkerLockTimeStamp)
    WHERE ItemId = pItemId AND (pUserToken IS NULL OR pUserToken = '' OR UserToken IS NULL OR UserToken = '' OR UserToken = pUserToken);
END $$

-- Takes the lock as above; returns 1 when the lock is held.
CREATE OR REPLACE PROCEDURE LockWorkItem(IN pItemId CHAR(36), IN pLockWorker BOOL, IN pUserToken VARCHAR(255))
BEGIN
    CALL TakeWorkItemLock(pItemId, pLockWorker, pUserToken);
    SELECT COUNT(*) FROM WorkQueue
    WHERE ItemId = pItemId AND (IF(pUserToken IS NULL OR pUserToken = '', UserToken IS NULL OR UserToken = '' OR pLockWorker, UserToken = pUserToken));
END $$

-- Returns 1 when the item exists.
CREATE OR REPLACE PROCEDURE UnlockWorkItem(IN pItemId CHAR(36), IN pUnlockWorker BOOL, IN pUnlockUser BOOL)
BEGIN
    UPDATE WorkQueue
    SET LockWorkerId = IF(pUnlockWorker, NULL, LockWorkerId), LockWorkerChildId = IF(pUnlockWorker, NULL, LockWorkerChildId),
        WorkerLockTimeStamp = IF(pUnlockWorker, NULL, WorkerLockTimeStamp),
        UserToken = IF(pUnlockUser, NULL, UserToken), UserLockTimeStamp = IF(pUnlockUser, NULL, UserLockTimeStamp)
    WHERE ItemId = pItemId;
    SELECT COUNT(*) FROM WorkQueue WHERE ItemId = pItemId;
END $$

CREATE OR REPLACE PROCEDURE SetWorkItemStatus(IN pItemId CHAR(36), IN pStatus TINYINT UNSIGNED)
BEGIN
    UPDATE WorkQueue SET Status = pStatus WHERE ItemId = pItemId;
END $$

-- Back to the queue: no worker and no user holds it.
CREATE OR REPLACE PROCEDURE ReleaseItem(IN pItemId CHAR(36))
BEGIN
    UPDATE WorkQueue
    SET LockWorkerId = NULL, LockWorkerChildId = NULL, WorkerLockTimeStamp = NULL, UserToken = NULL, UserLockTimeStamp = NULL
    WHERE ItemId = pItemId;
END $$

-- The manual queue row of an item at a manual activity, with its display fields (pFields: a JSON array of one row).
CREATE OR REPLACE PROCEDURE CommitItemToManual(IN pItemId CHAR(36), IN pActivityId CHAR(36), IN pActivityDefinitionId CHAR(36), IN pFields TEXT)
BEGIN
    INSERT INTO ManualQueue (ItemID, ActivityId, ActivityDefinitionId, EntryDate,
        NVarChar1, NVarChar2, NVarChar3, NVarChar4, NVarChar5, NVarChar6, NVarChar7, NVarChar8, NVarChar9)
    SELECT pItemId, pActivityId, pActivityDefinitionId, NOW(3), f.NVarChar1, f.NVarChar2, f.NVarChar3, f.NVarChar4, f.NVarChar5,
        f.NVarChar6, f.NVarChar7, f.NVarChar8, f.NVarChar9
    FROM JSON_TABLE(IFNULL(pFields, '[{}]'), '$[0]' COLUMNS (
        NVarChar1 VARCHAR(255) PATH '$.NVarChar1', NVarChar2 VARCHAR(255) PATH '$.NVarChar2', NVarChar3 VARCHAR(255) PATH '$.NVarChar3',
        NVarChar4 VARCHAR(255) PATH '$.NVarChar4', NVarChar5 VARCHAR(255) PATH '$.NVarChar5', NVarChar6 VARCHAR(255) PATH '$.NVarChar6',
        NVarChar7 VARCHAR(255) PATH '$.NVarChar7', NVarChar8 VARCHAR(255) PATH '$.NVarChar8', NVarChar9 VARCHAR(255) PATH '$.NVarChar9')) f
    ON DUPLICATE KEY UPDATE ActivityId = VALUES(ActivityId), ActivityDefinitionId = VALUES(ActivityDefinitionId),
        NVarChar1 = VALUES(NVarChar1), NVarChar2 = VALUES(NVarChar2), NVarChar3 = VALUES(NVarChar3), NVarChar4 = VALUES(NVarChar4),
        NVarChar5 = VALUES(NVarChar5), NVarChar6 = VALUES(NVarChar6), NVarChar7 = VALUES(NVarChar7), NVarChar8 = VALUES(NVarChar8),
        NVarChar9 = VALUES(NVarChar9);
END $$

-- The item's state at its activity is kept and it goes back to the queue unlocked; at a manual activity it joins the manual queue.
CREATE OR REPLACE PROCEDURE CommitItem(IN pItemId CHAR(36), IN pActivityId CHAR(36), IN pActivityActive BOOL, IN pStatus TINYINT UNSIGNED,
    IN pRoleId CHAR(36), IN pSuspended BOOL, IN pHoldId CHAR(36), IN pHoldStatus INT, IN pScheduledHoldVerification DATETIME(3),
    IN pDeleteManualQueue BOOL, IN pFields TEXT)
BEGIN
    DECLARE vDefinitionId CHAR(36) DEFAULT NULL;
    DECLARE vActivityType TINYINT UNSIGNED DEFAULT NULL;
    UPDATE WorkQueue
    SET ActivityId = pActivityId, ActivityActive = pActivityActive, Status = pStatus, RoleId = pRoleId, Suspended = pSuspended,
        HoldId = pHoldId, HoldStatus = pHoldStatus, ScheduledHoldVerification = pScheduledHoldVerification,
        LockWorkerId = NULL, LockWorkerChildId = NULL, WorkerLockTimeStamp = NULL, UserToken = NULL, UserLockTimeStamp = NULL
    WHERE ItemId = pItemId;
    IF pDeleteManualQueue THEN
        DELETE FROM ManualQueue WHERE ItemID = pItemId;
    END IF;
    SELECT d.ID, d.ActivityType INTO vDefinitionId, vActivityType
    FROM Activities a JOIN ActivityDefinitions d ON d.ID = a.DefinitionID WHERE a.ID = pActivityId LIMIT 1;
    IF vActivityType = 1 THEN
        CALL CommitItemToManual(pItemId, pActivityId, vDefinitionId, pFields);
    END IF;
END $$

CREATE OR REPLACE PROCEDURE CompleteItem(IN pItemId CHAR(36))
BEGIN
    UPDATE WorkQueue
    SET Status = 5, LockWorkerId = NULL, LockWorkerChildId = NULL, WorkerLockTimeStamp = NULL, UserToken = NULL, UserLockTimeStamp = NULL
    WHERE ItemId = pItemId;
    DELETE FROM ManualQueue WHERE ItemID = pItemId;
END $$

-- A batch broken out to its documents (pDocumentIds: a JSON array of their ids): each document is queued at the batch's activity.
CREATE OR REPLACE PROCEDURE CompleteBatchToDocument(IN pBatchId CHAR(36), IN pDocumentIds TEXT)
BEGIN
    INSERT INTO WorkQueue (ItemId, ItemType, Name, ActivityId, ActivityActive, Status, RoleId, DueDate, CacheDatabaseId, CachePathId, Suspended, BatchId)
    SELECT d.Id, 1, b.Name, b.ActivityId, b.ActivityActive, 0, b.RoleId, b.DueDate, b.CacheDatabaseId, b.CachePathId, b.Suspended, b.ItemId
    FROM WorkQueue b JOIN JSON_TABLE(pDocumentIds, '$[*]' COLUMNS (Id CHAR(36) PATH '$')) d
    WHERE b.ItemId = pBatchId;
    UPDATE WorkQueue
    SET Status = 12, LockWorkerId = NULL, LockWorkerChildId = NULL, WorkerLockTimeStamp = NULL, UserToken = NULL, UserLockTimeStamp = NULL
    WHERE ItemId = pBatchId;
END $$

-- A completed document leaves the queue; its batch goes on when none of its documents is left.
CREATE OR REPLACE PROCEDURE CompleteDocumentToBatch(IN pDocumentId CHAR(36), IN pBatchId CHAR(36))
BEGIN
    DELETE FROM WorkQueue WHERE ItemId = pDocumentId;
    IF NOT EXISTS (SELECT 1 FROM WorkQueue q WHERE q.BatchId = pBatchId) THEN
        UPDATE WorkQueue SET Status = 0 WHERE ItemId = pBatchId AND Status = 12;
    END IF;
END $$

-- The item stops in error at its activity and the error is logged.
CREATE OR REPLACE PROCEDURE ErrorItem(IN pItemId CHAR(36), IN pActivityId CHAR(36), IN pMessage MEDIUMTEXT, IN pMachineName VARCHAR(255))
BEGIN
    UPDATE WorkQueue
    SET Status = 100, ActivityId = IFNULL(pActivityId, ActivityId), LockWorkerId = NULL, LockWorkerChildId = NULL, WorkerLockTimeStamp = NULL
    WHERE ItemId = pItemId;
    INSERT INTO Logs (Message, EntryDate, Level, MachineName, Code) VALUES (pMessage, NOW(3), 'Error', pMachineName, 0);
END $$

-- The items of a type (with any of the given filters); a token's own user locks are refreshed by reading them.
CREATE OR REPLACE PROCEDURE GetWorkQueueItems(IN pItemType TINYINT UNSIGNED, IN pItemId CHAR(36), IN pStatus TINYINT UNSIGNED,
    IN pActivityId CHAR(36), IN pName VARCHAR(255), IN pUserToken VARCHAR(255))
BEGIN
    UPDATE WorkQueue SET UserLockTimeStamp = NOW(3)
    WHERE pUserToken IS NOT NULL AND pUserToken <> '' AND UserToken = pUserToken AND ItemType = pItemType
        AND (pItemId IS NULL OR ItemId = pItemId);
    SELECT * FROM WorkQueue
    WHERE ItemType = pItemType AND (pItemId IS NULL OR ItemId = pItemId) AND (pStatus IS NULL OR Status = pStatus)
        AND (pActivityId IS NULL OR ActivityId = pActivityId) AND (pName IS NULL OR pName = '' OR Name = pName)
    ORDER BY DueDate;
END $$

-- The next item for a worker of the role: in process at an active activity, held by nobody; it is locked to the worker.
CREATE OR REPLACE PROCEDURE GetNextWorkQueueItem(IN pRoleId CHAR(36), IN pWorkerId INT, IN pChildId CHAR(36))
BEGIN
    DECLARE vItemId CHAR(36) DEFAULT NULL;
    START TRANSACTION;
    SELECT q.ItemId INTO vItemId FROM WorkQueue q
    WHERE q.RoleId = pRoleId AND q.Status IN (0, 1) AND q.ActivityActive AND NOT q.Suspended
        AND q.LockWorkerId IS NULL AND q.WorkerLockTimeStamp IS NULL AND (q.UserToken IS NULL OR q.UserToken = '')
    ORDER BY q.DueDate LIMIT 1 FOR UPDATE;
    UPDATE WorkQueue SET LockWorkerId = pWorkerId, LockWorkerChildId = pChildId, WorkerLockTimeStamp = NOW(3), Status = 1
    WHERE ItemId = vItemId;
    COMMIT;
    SELECT * FROM WorkQueue WHERE ItemId = vItemId;
END $$

-- The manual item, locked to the token when asked and no other token holds it.
CREATE OR REPLACE PROCEDURE GetManualWorkItem(IN pItemId CHAR(36), IN pLockItem BOOL, IN pUserToken VARCHAR(255))
BEGIN
    IF pLockItem THEN
        CALL TakeWorkItemLock(pItemId, 0, pUserToken);
    END IF;
    SELECT * FROM WorkQueue WHERE ItemId = pItemId;
END $$

CREATE OR REPLACE PROCEDURE DeleteWorkQueueItem(IN pItemId CHAR(36))
BEGIN
    DELETE FROM WorkQueue WHERE ItemId = pItemId;
END $$

-- Sets the given (not null) values on every row that matches all the given conditions; returns the rows matched.
CREATE OR REPLACE PROCEDURE SetWorkQueue(
    IN pUserIdSet INT, IN pWorkerIdSet INT, IN pCacheDatabaseIdSet INT, IN pActivityIdSet CHAR(36), IN pRoleIdSet CHAR(36),
    IN pDueDateSet DATETIME(3), IN pStatusSet TINYINT UNSIGNED, IN pWorkItemTypeSet TINYINT UNSIGNED, IN pCachePathIdSet INT,
    IN pItemIdSet CHAR(36), IN pActivityActiveSet BOOL, IN pSuspendedSet BOOL,
    IN pUserIdWhere INT, IN pWorkerIdWhere INT, IN pCacheDatabaseIdWhere INT, IN pActivityIdWhere CHAR(36), IN pRoleIdWhere CHAR(36),
    IN pDueDateFromWhere DATETIME(3), IN pDueDateToWhere DATETIME(3), IN pStatusWhere TINYINT UNSIGNED,
    IN pWorkItemTypeWhere TINYINT UNSIGNED, IN pCachePathIdWhere INT, IN pItemIdWhere CHAR(36), IN pActivityActiveWhere BOOL,
    IN pSuspendedWhere BOOL, IN pWorkerLockTimeStamp DATETIME(3), IN pUserLockTimeStamp DATETIME(3), IN pScheduledDeletionSet DATETIME(3),
    IN pHoldId CHAR(36), IN pHoldStatus INT, IN pScheduledHoldVerification DATETIME(3))
BEGIN
    CREATE TEMPORARY TABLE IF NOT EXISTS SetWorkQueueItems (ItemId CHAR(36) PRIMARY KEY);
    DELETE FROM SetWorkQueueItems;
    INSERT INTO SetWorkQueueItems
    SELECT q.ItemId FROM WorkQueue q
    WHERE (pUserIdWhere IS NULL OR q.UserId = pUserIdWhere) AND (pWorkerIdWhere IS NULL OR q.LockWorkerId = pWorkerIdWhere)
        AND (pCacheDatabaseIdWhere IS NULL OR q.CacheDatabaseId = pCacheDatabaseIdWhere)
        AND (pActivityIdWhere IS NULL OR q.ActivityId = pActivityIdWhere) AND (pRoleIdWhere IS NULL OR q.RoleId = pRoleIdWhere)
        AND (pDueDateFromWhere IS NULL OR q.DueDate >= pDueDateFromWhere) AND (pDueDateToWhere IS NULL OR q.DueDate <= pDueDateToWhere)
        AND (pStatusWhere IS NULL OR q.Status = pStatusWhere) AND (pWorkItemTypeWhere IS NULL OR q.ItemType = pWorkItemTypeWhere)
        AND (pCachePathIdWhere IS NULL OR q.CachePathId = pCachePathIdWhere) AND (pItemIdWhere IS NULL OR q.ItemId = pItemIdWhere)
        AND (pActivityActiveWhere IS NULL OR q.ActivityActive = pActivityActiveWhere)
        AND (pSuspendedWhere IS NULL OR q.Suspended = pSuspendedWhere);
    UPDATE WorkQueue q JOIN SetWorkQueueItems s ON s.ItemId = q.ItemId
    SET q.UserId = IFNULL(pUserIdSet, q.UserId), q.LockWorkerId = IFNULL(pWorkerIdSet, q.LockWorkerId),
        q.CacheDatabaseId = IFNULL(pCacheDatabaseIdSet, q.CacheDatabaseId), q.ActivityId = IFNULL(pActivityIdSet, q.ActivityId),
        q.RoleId = IFNULL(pRoleIdSet, q.RoleId), q.DueDate = IFNULL(pDueDateSet, q.DueDate), q.Status = IFNULL(pStatusSet, q.Status),
        q.ItemType = IFNULL(pWorkItemTypeSet, q.ItemType), q.CachePathId = IFNULL(pCachePathIdSet, q.CachePathId),
        q.ItemId = IFNULL(pItemIdSet, q.ItemId), q.ActivityActive = IFNULL(pActivityActiveSet, q.ActivityActive),
        q.Suspended = IFNULL(pSuspendedSet, q.Suspended), q.WorkerLockTimeStamp = IFNULL(pWorkerLockTimeStamp, q.WorkerLockTimeStamp),
        q.UserLockTimeStamp = IFNULL(pUserLockTimeStamp, q.UserLockTimeStamp), q.ScheduledDeletion = IFNULL(pScheduledDeletionSet, q.ScheduledDeletion),
        q.HoldId = IFNULL(pHoldId, q.HoldId), q.HoldStatus = IFNULL(pHoldStatus, q.HoldStatus),
        q.ScheduledHoldVerification = IFNULL(pScheduledHoldVerification, q.ScheduledHoldVerification);
    SELECT COUNT(*) FROM SetWorkQueueItems;
END $$

-- The work queue filtered, with the activity's and process's names, ordered and paged (pPageNumber from 1); then the count of all matches.
CREATE OR REPLACE PROCEDURE SearchWorkQueue(
    IN pUserId INT, IN pWorkerId INT, IN pLockWorkerChildId CHAR(36), IN pCacheDatabaseId INT, IN pActivityId CHAR(36), IN pRoleId CHAR(36),
    IN pDueDateFrom DATETIME(3), IN pDueDateTo DATETIME(3), IN pStatus TINYINT UNSIGNED, IN pWorkItemType TINYINT UNSIGNED,
    IN pCachePathId INT, IN pActivityActive BOOL, IN pItemId CHAR(36), IN pSuspended BOOL,
    IN pWorkerTimestampFrom DATETIME(3), IN pWorkerLockTimestampTo DATETIME(3), IN pUserToken VARCHAR(255),
    IN pActivityName VARCHAR(255), IN pActivityProcessName VARCHAR(255),
    IN pOrderByColumn VARCHAR(64), IN pOrderByDirection VARCHAR(4), IN pPageSize INT, IN pPageNumber INT)
BEGIN
    DECLARE vDesc BOOL DEFAULT UPPER(IFNULL(pOrderByDirection, 'ASC')) = 'DESC';
    DECLARE vColumn VARCHAR(64) DEFAULT IFNULL(pOrderByColumn, 'DueDate');
    DECLARE vSize INT DEFAULT IF(IFNULL(pPageSize, 0) > 0, pPageSize, 2147483647);
    DECLARE vSkip INT DEFAULT IF(IFNULL(pPageSize, 0) > 0 AND IFNULL(pPageNumber, 1) > 1, (pPageNumber - 1) * pPageSize, 0);
    CREATE TEMPORARY TABLE IF NOT EXISTS SearchWorkQueueItems (ItemId CHAR(36) PRIMARY KEY);
    DELETE FROM SearchWorkQueueItems;
    INSERT INTO SearchWorkQueueItems
    SELECT q.ItemId FROM WorkQueue q
        LEFT JOIN Activities a ON a.ID = q.ActivityId LEFT JOIN ActivityProcesses p ON p.ID = a.ActivityProcessID
    WHERE (pUserId IS NULL OR q.UserId = pUserId) AND (pWorkerId IS NULL OR q.LockWorkerId = pWorkerId)
        AND (pLockWorkerChildId IS NULL OR q.LockWorkerChildId = pLockWorkerChildId)
        AND (pCacheDatabaseId IS NULL OR q.CacheDatabaseId = pCacheDatabaseId) AND (pActivityId IS NULL OR q.ActivityId = pActivityId)
        AND (pRoleId IS NULL OR q.RoleId = pRoleId) AND (pDueDateFrom IS NULL OR q.DueDate >= pDueDateFrom)
        AND (pDueDateTo IS NULL OR q.DueDate <= pDueDateTo) AND (pStatus IS NULL OR q.Status = pStatus)
        AND (pWorkItemType IS NULL OR q.ItemType = pWorkItemType) AND (pCachePathId IS NULL OR q.CachePathId = pCachePathId)
        AND (pActivityActive IS NULL OR q.ActivityActive = pActivityActive) AND (pItemId IS NULL OR q.ItemId = pItemId)
        AND (pSuspended IS NULL OR q.Suspended = pSuspended)
        AND (pWorkerTimestampFrom IS NULL OR q.WorkerLockTimeStamp >= pWorkerTimestampFrom)
        AND (pWorkerLockTimestampTo IS NULL OR q.WorkerLockTimeStamp <= pWorkerLockTimestampTo)
        AND (pUserToken IS NULL OR q.UserToken = pUserToken) AND (pActivityName IS NULL OR a.Name = pActivityName)
        AND (pActivityProcessName IS NULL OR p.Name = pActivityProcessName);
    SELECT q.*, a.Name AS ActivityName, p.Name AS ActivityProcessName
    FROM WorkQueue q JOIN SearchWorkQueueItems s ON s.ItemId = q.ItemId
        LEFT JOIN Activities a ON a.ID = q.ActivityId LEFT JOIN ActivityProcesses p ON p.ID = a.ActivityProcessID
    ORDER BY
        CASE WHEN NOT vDesc AND vColumn = 'DueDate' THEN q.DueDate END, CASE WHEN vDesc AND vColumn = 'DueDate' THEN q.DueDate END DESC,
        CASE WHEN NOT vDesc AND vColumn = 'Name' THEN q.Name END, CASE WHEN vDesc AND vColumn = 'Name' THEN q.Name END DESC,
        CASE WHEN NOT vDesc AND vColumn = 'Status' THEN q.Status END, CASE WHEN vDesc AND vColumn = 'Status' THEN q.Status END DESC,
        CASE WHEN NOT vDesc AND vColumn = 'ItemType' THEN q.ItemType END, CASE WHEN vDesc AND vColumn = 'ItemType' THEN q.ItemType END DESC,
        CASE WHEN NOT vDesc AND vColumn = 'WorkerLockTimeStamp' THEN q.WorkerLockTimeStamp END,
        CASE WHEN vDesc AND vColumn = 'WorkerLockTimeStamp' THEN q.WorkerLockTimeStamp END DESC,
        CASE WHEN NOT vDesc AND vColumn = 'UserLockTimeStamp' THEN q.UserLockTimeStamp END,
        CASE WHEN vDesc AND vColumn = 'UserLockTimeStamp' THEN q.UserLockTimeStamp END DESC,
        CASE WHEN NOT vDesc AND vColumn = 'ActivityName' THEN a.Name END, CASE WHEN vDesc AND vColumn = 'ActivityName' THEN a.Name END DESC,
        q.DueDate, q.ItemId
    LIMIT vSkip, vSize;
    SELECT COUNT(*) FROM SearchWorkQueueItems;
END $$

-- The manual queue.

CREATE OR REPLACE PROCEDURE DeleteManualQueueItem(IN pItemId CHAR(36))
BEGIN
    DELETE FROM ManualQueue WHERE ItemID = pItemId;
END $$

CREATE OR REPLACE PROCEDURE SearchManualQueue(IN pItemId CHAR(36), IN pActivityDefinitionId CHAR(36), IN pEntryDateFrom DATETIME(3),
    IN pEntryDateTo DATETIME(3), IN pUserId INT, IN pDisplayField VARCHAR(255), IN pActivityId CHAR(36))
BEGIN
    SELECT * FROM ManualQueue
    WHERE (pItemId IS NULL OR ItemID = pItemId) AND (pActivityDefinitionId IS NULL OR ActivityDefinitionId = pActivityDefinitionId)
        AND (pEntryDateFrom IS NULL OR EntryDate >= pEntryDateFrom) AND (pEntryDateTo IS NULL OR EntryDate <= pEntryDateTo)
        AND (pUserId IS NULL OR UserID = pUserId) AND (pActivityId IS NULL OR ActivityId = pActivityId)
        AND (pDisplayField IS NULL OR pDisplayField = '' OR CONCAT_WS(';', NVarChar1, NVarChar2, NVarChar3, NVarChar4, NVarChar5,
            NVarChar6, NVarChar7, NVarChar8, NVarChar9) LIKE CONCAT('%', pDisplayField, '%'))
    ORDER BY EntryDate, ID;
END $$

-- The items added after pHighestId, then the ids of all items.
CREATE OR REPLACE PROCEDURE GetManualQueueDelta(IN pHighestId INT)
BEGIN
    SELECT * FROM ManualQueue WHERE ID > pHighestId ORDER BY ID;
    SELECT ID FROM ManualQueue ORDER BY ID;
END $$

-- Jobs.

CREATE OR REPLACE PROCEDURE GetJobScripts()
BEGIN
    SELECT * FROM Jobs_JobScripts ORDER BY Name, Version;
END $$

-- The schedules, then their daily, weekly, monthly and interval parts.
CREATE OR REPLACE PROCEDURE GetJobSchedules()
BEGIN
    SELECT * FROM Jobs_JobSchedules ORDER BY Name;
    SELECT * FROM Jobs_JobSchedulesDaily;
    SELECT * FROM Jobs_JobSchedulesWeekly;
    SELECT * FROM Jobs_JobSchedulesMonthly;
    SELECT * FROM Jobs_JobSchedulesInterval;
END $$

CREATE OR REPLACE PROCEDURE CreateScheduledJob(IN pId CHAR(36), IN pName VARCHAR(255), IN pDisplayName VARCHAR(255), IN pJobScriptId CHAR(36),
    IN pJobScheduleId CHAR(36), IN pLastRun DATETIME(3), IN pNextRuntime DATETIME(3), IN pParameters MEDIUMTEXT, IN pLimiter VARCHAR(255),
    IN pEnabled BOOL, IN pSystemCreated BOOL, IN pStatus TINYINT UNSIGNED)
BEGIN
    INSERT INTO Jobs_ScheduledJobs (ID, Name, DisplayName, JobScriptId, JobScheduleId, LastRun, NextRuntime, Parameters, Limiter, Enabled,
        SystemCreated, Status)
    VALUES (pId, pName, pDisplayName, pJobScriptId, pJobScheduleId, pLastRun, pNextRuntime, pParameters, pLimiter, pEnabled,
        pSystemCreated, pStatus);
END $$

CREATE OR REPLACE PROCEDURE UpdateScheduledJob(IN pId CHAR(36), IN pName VARCHAR(255), IN pDisplayName VARCHAR(255), IN pJobScriptId CHAR(36),
    IN pJobScheduleId CHAR(36), IN pLastRun DATETIME(3), IN pNextRuntime DATETIME(3), IN pParameters MEDIUMTEXT, IN pLimiter VARCHAR(255),
    IN pEnabled BOOL, IN pSystemCreated BOOL, IN pStatus TINYINT UNSIGNED, IN pLockedWorkerId INT)
BEGIN
    UPDATE Jobs_ScheduledJobs
    SET Name = pName, DisplayName = pDisplayName, JobScriptId = pJobScriptId, JobScheduleId = pJobScheduleId, LastRun = pLastRun,
        NextRuntime = pNextRuntime, Parameters = pParameters, Limiter = pLimiter, Enabled = pEnabled, SystemCreated = pSystemCreated,
        Status = pStatus, LockedWorkerId = pLockedWorkerId
    WHERE ID = pId;
END $$

CREATE OR REPLACE PROCEDURE DeleteScheduledJob(IN pId CHAR(36))
BEGIN
    DELETE FROM Jobs_ScheduledJobs WHERE ID = pId;
END $$

-- A job with its script's name, script, scope and type.
CREATE OR REPLACE PROCEDURE GetScheduledJobs(IN pJobScriptId CHAR(36), IN pJobScheduleId CHAR(36), IN pId CHAR(36), IN pParameters MEDIUMTEXT,
    IN pType TINYINT UNSIGNED, IN pLockedWorkerId INT, IN pLockWorkerChildId CHAR(36))
BEGIN
    SELECT j.*, s.Name AS JobScriptName, s.Script AS ScriptBlock, s.JobScope AS Scope, s.JobType AS Type
    FROM Jobs_ScheduledJobs j LEFT JOIN Jobs_JobScripts s ON s.ID = j.JobScriptId
    WHERE (pJobScriptId IS NULL OR j.JobScriptId = pJobScriptId) AND (pJobScheduleId IS NULL OR j.JobScheduleId = pJobScheduleId)
        AND (pId IS NULL OR j.ID = pId) AND (pParameters IS NULL OR j.Parameters LIKE pParameters) AND (pType IS NULL OR s.JobType = pType)
        AND (pLockedWorkerId IS NULL OR j.LockedWorkerId = pLockedWorkerId)
        AND (pLockWorkerChildId IS NULL OR j.LockWorkerChildId = pLockWorkerChildId)
    ORDER BY j.Name;
END $$

-- The next due job that the worker may run (its scope's limiter names the worker, its machine or its role; a cluster job runs
-- anywhere); it is locked to the worker's child.
CREATE OR REPLACE PROCEDURE GetNextJob(IN pMachineName VARCHAR(255), IN pRoleName VARCHAR(255), IN pSystemJobsOnly BOOL,
    IN pWorkerChildId CHAR(36), IN pWorkerId INT)
BEGIN
    DECLARE vId CHAR(36) DEFAULT NULL;
    START TRANSACTION;
    SELECT j.ID INTO vId FROM Jobs_ScheduledJobs j JOIN Jobs_JobScripts s ON s.ID = j.JobScriptId
    WHERE j.Enabled AND j.LockedWorkerId IS NULL AND (j.NextRuntime IS NULL OR j.NextRuntime <= UTC_TIMESTAMP(3))
        AND (NOT pSystemJobsOnly OR j.SystemCreated)
        AND (s.JobScope = 2 OR (s.JobScope = 0 AND j.Limiter = CAST(pWorkerId AS CHAR)) OR (s.JobScope = 1 AND j.Limiter = pMachineName)
            OR (s.JobScope = 3 AND j.Limiter = pRoleName))
    ORDER BY j.NextRuntime LIMIT 1 FOR UPDATE;
    UPDATE Jobs_ScheduledJobs SET LockedWorkerId = pWorkerId, LockWorkerChildId = pWorkerChildId, Status = 1 WHERE ID = vId;
    COMMIT;
    CALL GetScheduledJobs(NULL, NULL, vId, NULL, NULL, NULL, NULL);
END $$

-- A finished run: unlocked, with its last and next run times.
CREATE OR REPLACE PROCEDURE CompleteJob(IN pId CHAR(36), IN pLastRun DATETIME(3), IN pNextRuntime DATETIME(3))
BEGIN
    UPDATE Jobs_ScheduledJobs SET LastRun = pLastRun, NextRuntime = pNextRuntime, Status = 5, LockedWorkerId = NULL, LockWorkerChildId = NULL
    WHERE ID = pId;
END $$

CREATE OR REPLACE PROCEDURE UnlockAllJobs(IN pWorkerId INT)
BEGIN
    UPDATE Jobs_ScheduledJobs SET LockedWorkerId = NULL, LockWorkerChildId = NULL, Status = 0 WHERE LockedWorkerId = pWorkerId;
END $$

-- The jobs filtered, ordered and paged (pPageNumber from 1); then the count of all matches.
CREATE OR REPLACE PROCEDURE SearchScheduledJobs(IN pName VARCHAR(255), IN pDisplayName VARCHAR(255), IN pLockedWorkerId INT, IN pStatus INT,
    IN pJobInstanceId CHAR(36), IN pLastRuntimeFrom DATETIME(3), IN pLastRuntimeTo DATETIME(3), IN pNextRuntimeFrom DATETIME(3),
    IN pNextRuntimeTo DATETIME(3), IN pSystemCreated BOOL, IN pOrderByColumn VARCHAR(64), IN pOrderByDirection VARCHAR(4),
    IN pPageSize INT, IN pPageNumber INT)
BEGIN
    DECLARE vDesc BOOL DEFAULT UPPER(IFNULL(pOrderByDirection, 'ASC')) = 'DESC';
    DECLARE vColumn VARCHAR(64) DEFAULT IFNULL(pOrderByColumn, 'Name');
    DECLARE vSize INT DEFAULT IF(IFNULL(pPageSize, 0) > 0, pPageSize, 2147483647);
    DECLARE vSkip INT DEFAULT IF(IFNULL(pPageSize, 0) > 0 AND IFNULL(pPageNumber, 1) > 1, (pPageNumber - 1) * pPageSize, 0);
    CREATE TEMPORARY TABLE IF NOT EXISTS SearchScheduledJobItems (ID CHAR(36) PRIMARY KEY);
    DELETE FROM SearchScheduledJobItems;
    INSERT INTO SearchScheduledJobItems
    SELECT j.ID FROM Jobs_ScheduledJobs j
    WHERE (pName IS NULL OR j.Name LIKE pName) AND (pDisplayName IS NULL OR j.DisplayName LIKE pDisplayName)
        AND (pLockedWorkerId IS NULL OR j.LockedWorkerId = pLockedWorkerId) AND (pStatus IS NULL OR j.Status = pStatus)
        AND (pJobInstanceId IS NULL OR j.ID = pJobInstanceId)
        AND (pLastRuntimeFrom IS NULL OR j.LastRun >= pLastRuntimeFrom) AND (pLastRuntimeTo IS NULL OR j.LastRun <= pLastRuntimeTo)
        AND (pNextRuntimeFrom IS NULL OR j.NextRuntime >= pNextRuntimeFrom) AND (pNextRuntimeTo IS NULL OR j.NextRuntime <= pNextRuntimeTo)
        AND (pSystemCreated IS NULL OR j.SystemCreated = pSystemCreated);
    SELECT j.*, s.Name AS JobScriptName, s.Script AS ScriptBlock, s.JobScope AS Scope, s.JobType AS Type
    FROM Jobs_ScheduledJobs j JOIN SearchScheduledJobItems i ON i.ID = j.ID LEFT JOIN Jobs_JobScripts s ON s.ID = j.JobScriptId
    ORDER BY
        CASE WHEN NOT vDesc AND vColumn = 'Name' THEN j.Name END, CASE WHEN vDesc AND vColumn = 'Name' THEN j.Name END DESC,
        CASE WHEN NOT vDesc AND vColumn = 'DisplayName' THEN j.DisplayName END, CASE WHEN vDesc AND vColumn = 'DisplayName' THEN j.DisplayName END DESC,
        CASE WHEN NOT vDesc AND vColumn = 'LastRun' THEN j.LastRun END, CASE WHEN vDesc AND vColumn = 'LastRun' THEN j.LastRun END DESC,
        CASE WHEN NOT vDesc AND vColumn = 'NextRuntime' THEN j.NextRuntime END, CASE WHEN vDesc AND vColumn = 'NextRuntime' THEN j.NextRuntime END DESC,
        CASE WHEN NOT vDesc AND vColumn = 'Status' THEN j.Status END, CASE WHEN vDesc AND vColumn = 'Status' THEN j.Status END DESC,
        j.Name, j.ID
    LIMIT vSkip, vSize;
    SELECT COUNT(*) FROM SearchScheduledJobItems;
END $$

-- Resets: the work in hand, or everything.

CREATE OR REPLACE PROCEDURE ResetCoreDb()
BEGIN
    DELETE FROM WorkQueue;
    DELETE FROM ManualQueue;
    UPDATE Jobs_ScheduledJobs SET LockedWorkerId = NULL, LockWorkerChildId = NULL, Status = 0;
    UPDATE ActivityProcesses SET CheckOutUserToken = NULL;
END $$

CREATE OR REPLACE PROCEDURE FullResetCoreDb()
BEGIN
    CALL ResetCoreDb();
    DELETE FROM Jobs_ScheduledJobs;
    DELETE FROM Jobs_JobSchedulesDaily;
    DELETE FROM Jobs_JobSchedulesWeekly;
    DELETE FROM Jobs_JobSchedulesMonthly;
    DELETE FROM Jobs_JobSchedulesInterval;
    DELETE FROM Jobs_JobSchedules;
    DELETE FROM Jobs_JobScripts;
    DELETE FROM Holds;
    DELETE FROM SystemDirectives;
    DELETE FROM Logs;
    DELETE FROM ManualQueueColumns;
    DELETE FROM Activities;
    DELETE FROM ActivityProcesses;
    DELETE FROM ActivityDefinitions;
    DELETE FROM Workers;
    DELETE FROM Roles;
    DELETE FROM ServiceEndpoints;
    DELETE FROM Common_Scripts;
    DELETE FROM CachePaths;
    DELETE FROM CacheDatabases;
    DELETE FROM MonitorDatabases;
    DELETE FROM ReportingDatabases;
    DELETE FROM Users;
END $$

DELIMITER ;
