/*
 * Key-value string settings: read all of them or one, and store or purge by key.
 */
using System.Collections.Generic;

namespace WebCapture.Contracts.Structure
{
    public interface ISettingsCache
    {
        Dictionary<string, string> GetSettings();
        string GetSetting(string key);
        bool Store(string key, string value);
        bool Purge(string key);
    }
}
