/*
 * Represents a job script with its code, scope, type and parameters. It is built from an
 * IJobScript or from the job record through an implicit conversion, and the static Replace
 * refreshes it in place. Version, check-out, deletion and lineage ids are private, so only these
 * two copy paths set them. Equality is by Id alone.
 */
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.Data.Contracts.Jobs;
using System;
using System.Collections.Generic;
using JobScriptDto = Capture.Core.Data.Jobs.JobScript;

namespace Capture.Core.Data.Api.Jobs
{
    [Serializable]
    public class JobScript
    {

        public Guid Id { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Script { get; set; }
        public JobScope JobScope { get; set; }
        public JobType JobType { get; set; }
        public string ParameterDefinition { get; set; }
        /// <summary>
        /// Initialized at declaration, so a default-constructed script has an empty list and the
        /// interface constructor can add to it directly.
        /// </summary>
        public List<ParameterBase> ParameterList = new List<ParameterBase>();
        public bool IsChildScript { get; set; }
        private int Version { get; set; }
        private int CheckedOutUserId { get; set; }
        private string CheckedOutUserToken { get; set; }
        private bool Deleted { get; set; }
        private Guid BaseId { get; set; }
        private Guid OriginalId { get; set; }


        public JobScript() { }


        internal JobScript(IJobScript jobScript)
        {
            Id = jobScript.ID;
            Name = jobScript.Name;
            Script = jobScript.Script;
            JobScope = jobScript.JobScope;
            JobType = jobScript.JobType;
            Version = jobScript.Version;
            ParameterDefinition = jobScript.ParameterDefinition;
            // A null source list is skipped, leaving ParameterList empty instead of throwing;
            // otherwise the elements are added in order to this object's own list.
            if (jobScript.ParameterList!=null) 
                foreach (ParameterBase pb in jobScript.ParameterList)
            {
                ParameterList.Add(pb);
            }
            CheckedOutUserId = jobScript.CheckedOutUserId;
            CheckedOutUserToken = jobScript.CheckedOutUserToken;
            Deleted = jobScript.Deleted;
            BaseId = jobScript.BaseId;
            OriginalId = jobScript.OriginalId;
            DisplayName = jobScript.DisplayName;
            IsChildScript = jobScript.IsChildScript;
        }

        /// <summary>
        /// Works in place on oldScript and, being inside the class, can also write its private
        /// fields. ParameterList is replaced by a new list, so a null source list leaves it empty
        /// rather than keeping the old entries.
        /// </summary>
        public static void Replace(IJobScript jobScript, JobScript oldScript)
        {
            oldScript.Id = jobScript.ID;
            oldScript.Name = jobScript.Name;
            oldScript.Script = jobScript.Script;
            oldScript.JobScope = jobScript.JobScope;
            oldScript.JobType = jobScript.JobType;
            oldScript.Version = jobScript.Version;
            oldScript.ParameterDefinition = jobScript.ParameterDefinition;
            oldScript.ParameterList = new List<ParameterBase>();
            if (jobScript.ParameterList != null)
            {
                oldScript.ParameterList = new List<ParameterBase>();

                foreach (ParameterBase pb in jobScript.ParameterList)
                {
                    oldScript.ParameterList.Add(pb);
                }
            }
            oldScript.CheckedOutUserId = jobScript.CheckedOutUserId;
            oldScript.CheckedOutUserToken = jobScript.CheckedOutUserToken;
            oldScript.Deleted = jobScript.Deleted;
            oldScript.BaseId = jobScript.BaseId;
            oldScript.OriginalId = jobScript.OriginalId;
            oldScript.DisplayName = jobScript.DisplayName;
            oldScript.IsChildScript = jobScript.IsChildScript;

        }


        public static implicit operator JobScript(JobScriptDto jobScript)
        {
            return new JobScript(jobScript);
        }

        /// <summary>
        /// Two JobScripts with the same Id are equal even if their Name or Script differ, and null
        /// or any other type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is JobScript)
            {
                return ((JobScript) obj).Id.Equals(Id);
            }
            return false;
        }
    }
}
