/*
 * Progress record for one batch upload: percent complete, error text, instance Guid and
 * BatchToken.
 */
using DispatchLayer.Contracts.Domain;
using System;

namespace WebCapture.Contracts
{
    public interface IUploadProgress
    {
        string BatchName { get; set; }
        int PercentComplete { get; set; }
        string Error { get; set; }
        Guid InstanceId { get; set; }
        BatchToken BatchToken { get; set; }
    }
}
