/*
 * A persisted script record holding a name, the script text, a worker id and an active flag. It is
 * mapped to Common_Scripts through the management attributes and serialized through DataContract.
 * One constructor builds a new record from a database handle. The other copies an existing
 * ICommonScript, including its management database.
 */
using System;
using System.Runtime.Serialization;
using Capture.Core.Data.Access;
using Capture.Core.Data.Contracts.Access;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.Management;

namespace Capture.Core.Data.Configuration
{
    [Serializable]
    [ManagementClass("Common_Scripts", true)]
    [DataContract(IsReference = true)]
    [KnownType(typeof(CommonScript))]
    public class CommonScript : ManagementObject<Guid>, ICommonScript
    {
        [ManagementProperty]
        [DataMember]
        public Guid BaseId { get; set; }
        [ManagementProperty]
        [DataMember]
        public string Name { get; set; }
        [ManagementProperty]
        [DataMember]
        public string ScriptBlock { get; set; }
        [ManagementProperty]
        [DataMember]
        public short WorkerId { get; set; }
        [ManagementProperty]
        [DataMember]
        public bool Active { get; set; }

        public CommonScript(ICoreDB coreDb, Guid? id, Guid? baseId, string name, string scriptBlock, short workerId, bool active)
        {
            // A null id gets a fresh GUID. ID must be set before BaseId, because a missing baseId
            // falls back to it, making a new record its own base.
            ID = id ?? Guid.NewGuid();
            ManagementDb = new ManagementDB(coreDb.ConnectionString);
            BaseId = baseId ?? ID;

            Name = name;
            ScriptBlock = scriptBlock;
            WorkerId = workerId;
            Active = active;
        }

        public CommonScript(ICommonScript commonScript)
        {
            // The cast requires the source to derive from ManagementObject<Guid>; any other
            // ICommonScript implementation throws InvalidCastException. The copy builds its own
            // ManagementDB from the source's.
            ManagementDb = new ManagementDB(((ManagementObject<Guid>)commonScript).ManagementDb);
            ID = commonScript.ID;
            BaseId = commonScript.BaseId;
            Name = commonScript.Name;
            ScriptBlock = commonScript.ScriptBlock;
            WorkerId = commonScript.WorkerId;
            Active = commonScript.Active;
        }

    }
}
