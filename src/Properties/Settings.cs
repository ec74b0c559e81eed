using System.Configuration;

namespace Assembly.Properties
{
    /// <summary>
    /// User settings, saved per user between runs.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default { get { return defaultInstance; } }

        /// <summary>
        /// Mono saves a setting never assigned in the run as empty, so before a save each one is
        /// assigned its own value and its default survives.
        /// </summary>
        public Settings()
        {
            SettingsSaving += delegate { foreach (SettingsProperty p in Properties) this[p.Name] = this[p.Name]; };
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ShowMaximized
        {
            get { return (bool)this["ShowMaximized"]; }
            set { this["ShowMaximized"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool UseTabs
        {
            get { return (bool)this["UseTabs"]; }
            set { this["UseTabs"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string BackupPath
        {
            get { return (string)this["BackupPath"]; }
            set { this["BackupPath"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string Database
        {
            get { return (string)this["Database"]; }
            set { this["Database"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string DataColsSizes
        {
            get { return (string)this["DataColsSizes"]; }
            set { this["DataColsSizes"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("ASC")]
        public string StoreMode
        {
            get { return (string)this["StoreMode"]; }
            set { this["StoreMode"] = value; }
        }
    }
}
