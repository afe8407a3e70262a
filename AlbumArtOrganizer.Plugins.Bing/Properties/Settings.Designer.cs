namespace AlbumArtOrganizer.Plugins.Bing.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Large")]
        public string OptionImageSize
        {
            get
            {
                return ((string)(this["OptionImageSize"]));
            }
            set
            {
                this["OptionImageSize"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("\"{0}\" \"{1}\" cover")]
        public string OptionSearchFormatString
        {
            get
            {
                return ((string)(this["OptionSearchFormatString"]));
            }
            set
            {
                this["OptionSearchFormatString"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Moderate")]
        public string OptionSafeSearch
        {
            get
            {
                return ((string)(this["OptionSafeSearch"]));
            }
            set
            {
                this["OptionSafeSearch"] = value;
            }
        }
    }
}
