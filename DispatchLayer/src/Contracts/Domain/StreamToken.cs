using System;

namespace DispatchLayer.Contracts.Domain
{
    public class StreamToken
    {
        public Guid StreamId { get; set; }
    }
}
