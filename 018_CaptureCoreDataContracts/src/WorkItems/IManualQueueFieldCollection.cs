using System.Collections.Generic;
using Microsoft.SqlServer.Server;

namespace Capture.Core.Data.Contracts.WorkItems
{
    public interface IManualQueueFieldCollection
    {
        IEnumerable<SqlDataRecord> GetRecords();
    }
}
