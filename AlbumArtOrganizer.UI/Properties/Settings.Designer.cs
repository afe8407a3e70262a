namespace AlbumArtOrganizer.UI.Properties {
    
    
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
        [global::System.Configuration.DefaultSettingValueAttribute("<WindowPlacement><showCmd>1</showCmd><normalPosition><Left>100</Left><Top>100</Top><Right>1000</Right><Bottom>700</Bottom></normalPosition></WindowPlacement>")]
        public global::AlbumArtOrganizer.Model.WindowPlacement WindowPlacement {
            get {
                return ((global::AlbumArtOrganizer.Model.WindowPlacement)(this["WindowPlacement"]));
            }
            set {
                this["WindowPlacement"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("300")]
        public int GridColumnLeftWidth {
            get {
                return ((int)(this["GridColumnLeftWidth"]));
            }
            set {
                this["GridColumnLeftWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SelectedAlbumScannerPlugin {
            get {
                return ((string)(this["SelectedAlbumScannerPlugin"]));
            }
            set {
                this["SelectedAlbumScannerPlugin"] = value;
            }
        }
    }
}
