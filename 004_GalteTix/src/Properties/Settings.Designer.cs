namespace GalteTix.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.14.0.0")]
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Warn")]
        public global::NLog.LogLevel MinLogLevel {
            get {
                return ((global::NLog.LogLevel)(this["MinLogLevel"]));
            }
            set {
                this["MinLogLevel"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool TALTATODebugMode {
            get {
                return ((bool)(this["TALTATODebugMode"]));
            }
            set {
                this["TALTATODebugMode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00:05:00")]
        public global::System.TimeSpan PLCMSALoginQueryTimeOut {
            get {
                return ((global::System.TimeSpan)(this["PLCMSALoginQueryTimeOut"]));
            }
            set {
                this["PLCMSALoginQueryTimeOut"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00:00:10")]
        public global::System.TimeSpan PLCMSADefaultQueryTimeOut {
            get {
                return ((global::System.TimeSpan)(this["PLCMSADefaultQueryTimeOut"]));
            }
            set {
                this["PLCMSADefaultQueryTimeOut"] = value;
            }
        }
    }
}
