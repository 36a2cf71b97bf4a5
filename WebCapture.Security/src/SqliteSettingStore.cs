using System;
using WebCapture.Contracts.Structure;

namespace WebCapture.Security
{
    public class SqliteSettingStore : ISettingStore
    {
        private ISettingsCache _settingsCache;

        public SqliteSettingStore(ISettingsCache settingsCache)
        {
            _settingsCache = settingsCache;
        }

        public bool SettingExists(string key)
        {
            var setting = _settingsCache.GetSetting(key);

            return setting != null && setting != "";
        }

        public string[] GetOrigins(string key)
        {
            return GetSetting(key).Split(new[] { ';' });
        }

        public string GetSetting(string key)
        {
            return _settingsCache.GetSetting(key);
        }

        public void UpdateSetting(string key, string value)
        {
            _settingsCache.Store(key, value);
        }
    }
}
