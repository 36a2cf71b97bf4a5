/*
 * Holds integer log codes grouped into numeric bands: 10000s, 30000s, 40000s, 50000s and 60000s,
 * plus one code of zero. Callers refer to the members by name. The class does not check that
 * values stay unique, so a new code needs a free number in its band. Most members are const, but a
 * few are plain static fields, and the two kinds reach callers differently.
 */
namespace EVVIVO.Logging.Multicast.Contracts.LogCodes
{
    public static class Codes
    {
        #region Framework

        /// <summary>
        /// Worker codes use the thousands digit as a sub-group: 31xxx for service and thread
        /// entries, 32xxx for work items and steps, 33xxx for jobs and 34000 for processor output,
        /// each counting up from 000.
        /// </summary>
        public const int Core_Worker_Default = 30000;

        /// <summary>
        /// Const values are copied into each caller when it is compiled, so changing a number here
        /// only shows up after those callers are rebuilt.
        /// </summary>
        public const int Core_Worker_ServiceStart = 31000;
        public const int Core_Worker_ServiceStop = 31001;
        public const int Core_Worker_ServiceHeartBeat = 31002;
        public const int Core_Worker_ThreadStart = 31003;
        public const int Core_Worker_ThreadStop = 31004;
        public const int Core_Worker_Error = 31005;
        public const int Core_Worker_CriticalError = 31006;

        public const int Core_Worker_WorkItemLocked = 32000;
        public const int Core_Worker_WorkItemUnLocked = 32001;
        public const int Core_Worker_WorkItemErrored = 32002;
        public const int Core_Worker_StepStarted = 32003;
        public const int Core_Worker_StepCompleted = 32004;
        public const int Core_Worker_WorkItemMessage = 32005;
        public const int Core_Worker_WorkItemArchive = 32006;
        public const int Core_Worker_WorkItemTerminated = 32007;
        public const int Core_Worker_StepAdvanced = 32008;

        public const int Core_Worker_JobStarted = 33000;
        public const int Core_Worker_JobCompleted = 33001;
        public const int Core_Worker_JobErrored = 33002;
        public const int Core_Worker_JobMessage = 33003;
        public const int Core_Worker_JobStatusChanged = 33004;
        public const int Core_Worker_ProcessorOutput = 34000;

        #endregion

        #region Core Services

        /// <summary>
        /// These codes run without gaps from 40000 to 40035, despite the blank line before 40018,
        /// so the next free value is 40036.
        /// </summary>
        public const int Core_CoreService_Default = 40000;
        public const int Core_CoreService_Started = 40001;
        public const int Core_CoreService_Stopped = 40002;
        public const int Core_CoreService_WebServiceCall = 40003;
        public const int Core_CoreService_WebServiceCallError = 40004;
        public const int Core_CoreService_WebServiceCallCriticalError = 40005;
        public const int Core_CoreService_Error = 40006;
        public const int Core_CoreService_CriticalError = 40007;
        public const int Core_CoreService_HeartBeat = 40008;
        public const int Core_CoreService_LockBatch = 40009;
        public const int Core_CoreService_UnLockBatch = 40010;
        public const int Core_CoreService_SetDocumentIndexed = 40011;
        public const int Core_CoreService_AddDocument = 40012;
        public const int Core_CoreService_AddPage = 40013;
        public const int Core_CoreService_RemoveDocument = 40014;
        public const int Core_CoreService_RemovePage = 40015;
        public const int Core_CoreService_CopyDocument = 40016;
        public const int Core_CoreService_CopyPage = 40017;

        public const int Core_CoreService_CommitBatch = 40018;
        public const int Core_CoreService_DeleteBatch = 40019;
        public const int Core_CoreService_StopBatch = 40020;
        public const int Core_CoreService_MoveDocument = 40021;
        public const int Core_CoreService_MovePage = 40022;
        public const int Core_CoreService_SaveBatch = 40023;
        public const int Core_CoreService_SetBatch = 40024;
        public const int Core_CoreService_SetBatchMetadata = 40025;
        public const int Core_CoreService_SetDocumentMetadata = 40026;
        public const int Core_CoreService_RemovePageMetadata = 40027;
        public const int Core_CoreService_RemoveDocumentMetadata = 40028;
        public const int Core_CoreService_RemoveBatchMetadata = 40029;
        public const int Core_CoreService_SetPageMetadata = 40030;
        public const int Core_CoreService_TryGetManualBatch = 40031;
        public const int Core_CoreService_ManualEventStarted = 40032;
        public const int Core_CoreService_ManualEventCompleted = 40033;
        public const int Core_CoreService_BatchStatusChanged = 40034;
        public const int Core_CoreService_DocumentStatusChanged = 40035;

        #endregion

        
        #region Core Service Wrapper
        /// <summary>
        /// This is a static field rather than a const, so its value is read at run time. It cannot
        /// serve as a case label or attribute argument, and any assignment to it changes it for
        /// every reader.
        /// </summary>
        public static int Framework_Repository_Default = 0;

        #endregion

        #region webLibrary

        /// <summary>
        /// This is also a static field, and it is the only value in the 60000 band.
        /// </summary>
        public static int Apps_WebIndex_Default = 60000;

        #endregion

        #region Apps Frame work

        /// <summary>
        /// Values 50000 to 50005 follow the order default, debug, info, warning, error, critical
        /// error.
        /// </summary>
        public const int Apps_Framework_Default = 50000;
        public const int Apps_Framework_Debug = 50001;
        public const int Apps_Framework_Info = 50002;
        public const int Apps_Framework_Warning = 50003;
        public const int Apps_Framework_Error = 50004;
        public const int Apps_Framework_CriticalError = 50005;

        #endregion
        
        #region Core FrameWork

        /// <summary>
        /// Both codes in this region are static fields, not consts, and they occupy the band below
        /// the worker codes.
        /// </summary>
        public static int Core_FrameWork_Default = 10000;

        public static int Core_FrameWork_Error = 10001;
        #endregion
    }
}
