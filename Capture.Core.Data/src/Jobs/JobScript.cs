using Capture.Core.Data.Access;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;
using Capture.Core.Data.Contracts.Management;
using Capture.Core.Data.Contracts.Jobs;
using Capture.Core.Data.Contracts.Access;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts;

namespace Capture.Core.Data.Jobs
{
    [ManagementClass("Jobs_JobScripts", true)]
    [DataContract(IsReference = true)]
    [KnownType(typeof(JobScript))]
    public class JobScript : ManagementObject<Guid>, IJobScript
    {
        /// <summary>
        /// The Serializer
        /// </summary>
        private static XmlSerializer _serializer = null;

        /// <summary>
        /// The _ serializer lock
        /// </summary>
        private static object _serializerLock = new object();

        /// <summary>
        /// Gets the Serializer.
        /// </summary>
        private static XmlSerializer Serializer
        {
            get
            {
                if (_serializer == null)
                {
                    lock (_serializerLock)
                    {
                        if (_serializer == null)
                        {
                            _serializer = new XmlSerializer(typeof(List<ParameterBase>), GetTypesFromBase(typeof(ParameterBase)));
                        }
                    }
                }

                return _serializer;
            }
        }

        /// <summary>
        /// Gets and sets the BaseId.
        /// </summary>
        [ManagementProperty]
        public Guid BaseId { get; set; }

        /// <summary>
        /// Gets and sets the OriginalId.
        /// </summary>
        [ManagementProperty]
        public Guid OriginalId { get; set; }

        /// <summary>
        /// The _parameter list
        /// </summary>
        private List<ParameterBase> _parameterList = new List<ParameterBase>();
        /// <summary>
        /// Gets and sets the ParameterDefinition.
        /// </summary>
        [ManagementProperty]
        [DataMember]
        public string ParameterDefinition
        {
            get
            {
                return this.GetParametersString();
            }
            set
            {
                ParameterList = SetParameters(value);
            }
        }

        /// <summary>
        /// Gets and sets the ParameterList.
        /// </summary>
        [DataMember]
        public List<ParameterBase> ParameterList
        {
            get { return _parameterList; }
            set { _parameterList = value; }
        }

        /// <summary>
        /// Gets and sets the IsChildScript.
        /// </summary>
        [ManagementProperty]
        [DataMember]
        public bool IsChildScript { get; set; }

        /// <summary>
        /// Gets and sets the Name.
        /// </summary>
        [ManagementProperty]
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets and sets the DisplayName.
        /// </summary>
        [ManagementProperty]
        [DataMember]
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets and sets the Script.
        /// </summary>
        [ManagementProperty]
        [DataMember]
        public string Script { get; set; }

        /// <summary>
        /// Gets and sets the JobScope.
        /// </summary>
        [DataMember]
        [ManagementProperty]
        public JobScope JobScope { get; set; }

        /// <summary>
        /// Gets and sets the JobType.
        /// </summary>
        [DataMember]
        [ManagementProperty]
        public JobType JobType { get; set; }

        /// <summary>
        /// Gets and sets the Version.
        /// </summary>
        [DataMember]
        [ManagementProperty]
        public int Version { get; set; }

        /// <summary>
        /// Gets and sets the CheckedOutUserId.
        /// </summary>
        [DataMember]
        [ManagementProperty]
        public int CheckedOutUserId { get; set; }

        public string CheckedOutUserToken { get; set; }
               
        /// <summary>
        /// Gets and sets the Deleted.
        /// </summary>
        [DataMember]
        [ManagementProperty]
        public bool Deleted { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="JobScript"/> class.
        /// </summary>
        /// <param name="cluster">The cluster.</param>
        public JobScript(ICluster cluster)
        {
            this.ManagementDb = new ManagementDB(cluster);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JobScript"/> class.
        /// </summary>
        /// <param name="jobScript">The job script.</param>
        public JobScript(IJobScript jobScript)
        {
            this.ID = jobScript.ID;
            this.OriginalId = jobScript.OriginalId;
            this.BaseId = jobScript.BaseId;
            this.ParameterDefinition = jobScript.ParameterDefinition;
            this.ParameterList = SetParameters(this.ParameterDefinition);
            this.ManagementDb = new ManagementDB(jobScript.ManagementDb.ConnectionString);
            this.Name = jobScript.Name;
            this.DisplayName = jobScript.DisplayName;
            this.Script = jobScript.Script;
            this.JobScope = jobScript.JobScope;
            this.JobType = jobScript.JobType;
            this.Version = jobScript.Version;
            this.CheckedOutUserId = jobScript.CheckedOutUserId;
            this.CheckedOutUserToken = jobScript.CheckedOutUserToken;
            this.Deleted = jobScript.Deleted;
            this.IsChildScript = jobScript.IsChildScript;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JobScript"/> class.
        /// </summary>
        /// <param name="cluster">The cluster.</param>
        /// <param name="jobScriptApi">The job script API.</param>
        public JobScript(ICluster cluster, Api.Jobs.JobScript jobScriptApi)
        {
            this.ID = jobScriptApi.Id;
            this.ManagementDb = new ManagementDB(cluster);
            this.Name = jobScriptApi.Name;            
            this.Script = jobScriptApi.Script;
            this.ParameterDefinition = jobScriptApi.ParameterDefinition;
            this.ParameterList = SetParameters(this.ParameterDefinition);
            this.JobScope = jobScriptApi.JobScope;
            this.JobType = jobScriptApi.JobType;
            this.IsChildScript = jobScriptApi.IsChildScript;
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="JobScript"/> class.
        /// </summary>
        /// <param name="coreDb">The core database.</param>
        /// <param name="name">The name.</param>
        /// <param name="displayName">The display name.</param>
        /// <param name="script">The script.</param>
        /// <param name="parameterDefinition">The parameter definition.</param>
        /// <param name="jobType">Type of the job.</param>
        /// <param name="jobScope">The job scope.</param>
        /// <param name="version">The version.</param>
        /// <param name="isChildScript">if set to <c>true</c> [is child script].</param>
        /// <param name="checkedOutUserId">The checked out user identifier.</param>
        /// <param name="deleted">if set to <c>true</c> [deleted].</param>
        /// <param name="id">The id.</param>
        /// <param name="originalId">The original identifier.</param>
        /// <param name="baseId">The base identifier.</param>
        public JobScript(ICoreDB coreDb, string name, string displayName, string script, string parameterDefinition, JobType jobType, JobScope jobScope, int version, bool isChildScript = false, int checkedOutUserId = 0, bool deleted = false, Guid id = new Guid(), Guid originalId = new Guid(), Guid baseId = new Guid())
        {
            _parameterList = new List<ParameterBase>();
            this.ID = (id == new Guid()) ? Guid.NewGuid() : id;
            this.OriginalId = (originalId == new Guid()) ? this.ID : originalId;
            this.BaseId = (baseId == new Guid()) ? this.ID : baseId;
            this.ManagementDb = new ManagementDB(coreDb.ConnectionString);
            this.Name = name;
            this.DisplayName = displayName;
            this.Script = script;
            this.ParameterDefinition = parameterDefinition;
            this.ParameterList = SetParameters(this.ParameterDefinition);
            this.JobType = jobType;
            this.JobScope = jobScope;
            this.Version = version;
            this.CheckedOutUserId = checkedOutUserId;
            this.Deleted = deleted;
            this.IsChildScript = isChildScript;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JobScript"/> class.
        /// </summary>
        /// <param name="coreDb">The core database.</param>
        /// <param name="name">The name.</param>
        /// <param name="displayName">The display name.</param>
        /// <param name="script">The script.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="jobType">Type of the job.</param>
        /// <param name="jobScope">The job scope.</param>
        /// <param name="version">The version.</param>
        /// <param name="isChildScript">if set to <c>true</c> [is child script].</param>
        /// <param name="checkedOutUserId">The checked out user identifier.</param>
        /// <param name="deleted">if set to <c>true</c> [deleted].</param>
        /// <param name="id">The id.</param>
        /// <param name="originalId">The original identifier.</param>
        /// <param name="baseId">The base identifier.</param>
        public JobScript(ICoreDB coreDb, string name, string displayName, string script, List<ParameterBase> parameters, JobType jobType, JobScope jobScope, int version, bool isChildScript = false, int checkedOutUserId = 0, bool deleted = false, Guid id = new Guid(), Guid originalId = new Guid(), Guid baseId = new Guid())
        {
            _parameterList = new List<ParameterBase>();
            this.ID = (id == new Guid()) ? Guid.NewGuid() : id;
            this.OriginalId = (originalId == new Guid()) ? this.ID : originalId;
            this.BaseId = (baseId == new Guid()) ? this.ID : baseId;
            this.ManagementDb = new ManagementDB(coreDb.ConnectionString);
            this.Name = name;
            this.DisplayName = displayName;
            this.Script = script;
            this.ParameterList = parameters;
            this.ParameterDefinition = GetParametersString(this.ParameterList);
            this.JobType = jobType;
            this.JobScope = jobScope;
            this.Version = version;
            this.CheckedOutUserId = checkedOutUserId;
            this.Deleted = deleted;
            this.IsChildScript = isChildScript;
        }

        /// <summary>
        /// Gets the parameters string.
        /// </summary>
        /// <returns>System.String.</returns>
        public string GetParametersString()
        {
            if (this.ParameterList == null || this.ParameterList.Count == 0)
            {
                return string.Empty;
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                using (TextWriter stringWriter = new StringWriter(sb))
                {
                    Serializer.Serialize(stringWriter, this.ParameterList);
                }
                return sb.ToString();
            }
        }
        /// <summary>
        /// Gets the parameters string.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>System.String.</returns>
        public static string GetParametersString(List<ParameterBase> parameters)
        {
            if (parameters == null || parameters.Count == 0)
            {
                return string.Empty;
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                using (TextWriter stringWriter = new StringWriter(sb))
                {
                    Serializer.Serialize(stringWriter, parameters);
                }
                return sb.ToString();
            }
        }
        /// <summary>
        /// Sets the parameters.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>List&lt;ParameterBase&gt;.</returns>
        internal static List<ParameterBase> SetParameters(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }
            else
            {
                using (StringReader stringReader = new StringReader(value))
                {
                    return (List<ParameterBase>)Serializer.Deserialize(stringReader);
                }
            }
        }
        /// <summary>
        /// Gets the types from base.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>Type[].</returns>
        private static Type[] GetTypesFromBase(Type type)
        {
            return (from t in Assembly.GetExecutingAssembly().GetTypes()
                    where t.IsClass && ContainsBaseType(t, type) && !t.IsGenericTypeDefinition
                    select t).ToArray();
        }

        /// <summary>
        /// Determines whether [contains base type] [the specified t].
        /// </summary>
        /// <param name="t">The t.</param>
        /// <param name="type">The type.</param>
        /// <returns><c>true</c> if [contains base type] [the specified t]; otherwise, <c>false</c>.</returns>
        private static bool ContainsBaseType(Type t, Type type)
        {
            var baseType = t.BaseType;
            while (baseType != null)
            {
                if (baseType == type)
                {
                    return true;
                }

                baseType = baseType.BaseType;
            }

            return false;
        }
    }
}
