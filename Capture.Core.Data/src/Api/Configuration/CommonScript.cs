/*
 * Mirrors a common script record. It is built from an ICommonScript, refreshed in place by
 * Replace, or produced from the configuration record through an implicit conversion that routes to
 * that same constructor. The source's ID maps to Id.
 */
using Capture.Core.Data.Contracts.Configuration;
using System;
using CommonScriptDto = Capture.Core.Data.Configuration.CommonScript;

namespace Capture.Core.Data.Api.Configuration
{
    [Serializable]
    public class CommonScript
    {
        public Guid Id { get; set; }
        public Guid BaseId { get; set; }
        public string Name { get; set; }
        public string ScriptBlock { get; set; }
        public short WorkerId { get; set; }
        public bool Active { get; set; }

        public CommonScript() { }

		internal CommonScript(ICommonScript commonScript)
        {
            Id = commonScript.ID;
            BaseId = commonScript.BaseId;
            Name = commonScript.Name;
            ScriptBlock = commonScript.ScriptBlock;
            WorkerId = commonScript.WorkerId;
            Active = commonScript.Active;
        }

        /// <summary>
        /// Overwrites all of oldCommonScript's fields, Id included, instead of creating a new
        /// object, so existing references see the change.
        /// </summary>
        internal static void Replace(ICommonScript commonScript, CommonScript oldCommonScript)
        {
            oldCommonScript.Id = commonScript.ID;
            oldCommonScript.BaseId = commonScript.BaseId;
            oldCommonScript.Name = commonScript.Name;
            oldCommonScript.ScriptBlock = commonScript.ScriptBlock;
            oldCommonScript.WorkerId = commonScript.WorkerId;
            oldCommonScript.Active = commonScript.Active;
        }

        /// <summary>
        /// Lets a CommonScriptDto be assigned wherever a CommonScript is expected. A null record
        /// throws NullReferenceException inside the constructor.
        /// </summary>
        public static implicit operator CommonScript(CommonScriptDto cachePath)
        {
            return new CommonScript(cachePath);
        }

    }
}
