/*
 * Releases batches and tracks them. ReleaseBatch returns a Task of success, StopBatch acts on one
 * batch by name, BatchReleasing checks a name, and GetUploadProgress lists progress records.
 */
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Enums;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WebCapture.Contracts.Structure;

namespace WebCapture.Contracts.Services
{
    public interface IBatchReleaseService
    {
        /// <summary>
        /// Every string parameter after releaseTarget defaults to an empty string, so callers may
        /// omit the URL, token or user details.
        /// </summary>
        Task<bool> ReleaseBatch(Batch batch, Guid instanceId, ReleaseTarget releaseTarget, string mtomServiceUrl = "", string appsURI = "", string appsKLPBUploadToken = "", string bindingInformation = "", string username = "", string userToken = "", string processName = "");
        void StopBatch(string batchName, string mtomServiceUrl = "", string bindingInformation = "");
        bool BatchReleasing(string batchName);
        List<IUploadProgress> GetUploadProgress();
    }
}
