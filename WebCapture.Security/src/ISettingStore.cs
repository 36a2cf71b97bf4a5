namespace WebCapture.Security
{
    public interface ISettingStore
    {
        bool SettingExists(string key);
        string[] GetOrigins(string key);
        string GetSetting(string key);
        void UpdateSetting(string key, string value);
    }
}
