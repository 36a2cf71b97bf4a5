using WebCapture.Contracts;
using DispatchLayer.Contracts.Domain;
using System;

namespace WebCapture.Services
{
    public class UploadProgress : IUploadProgress
    {
        public string BatchName { get; set; }

        public int PercentComplete { get; set; }

        public string Error { get; set; }


        public Guid InstanceId { get; set; }

        public BatchToken BatchToken { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UploadProgress" /> class.
        /// </summary>
        public UploadProgress()
        {
        }

    }
}
