namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Saves and restores one named setting as a string.
    /// </summary>
    public interface ISettingsHandler
    {
        /// <summary>
        /// Setting name should be unique!
        /// </summary>
        string SettingName { get; }
        /// <summary>
        /// Returns the text that LoadSetting later receives back.
        /// </summary>
        string SettingValue();
        void LoadSetting(string settingValue);
    }
}
