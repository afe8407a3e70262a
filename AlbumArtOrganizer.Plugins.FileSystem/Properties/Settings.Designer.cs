namespace AlbumArtOrganizer.Plugins.FileSystem.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string OptionRootDirectory {
            get {
                return ((string)(this["OptionRootDirectory"]));
            }
            set {
                this["OptionRootDirectory"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("[A-Za-z0-9#]\\\\(?<artist>.*)\\\\(?<releasedate>.*) - (?<album>.*)")]
        public string OptionRegularExpression {
            get {
                return ((string)(this["OptionRegularExpression"]));
            }
            set {
                this["OptionRegularExpression"] = value;
            }
        }
    }
}
