/*
 * Supplies the relative file name of the settings SQLite store, read-only.
 */
namespace WebCapture.Contracts.Config
{
    public interface ISettingsSQLiteConfig
    {
        string SettingsRelativeFileName { get; }
    }
}
