using System;

namespace DispatchLayer.Contracts.Domain
{
    public class BatchToken
    {
        public Guid BatchId { get; set; }
    }
}
