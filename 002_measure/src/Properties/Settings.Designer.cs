namespace measure.Properties {
    
    
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.8.0.0")]
	internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
		
		private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
		
		public static Settings Default {
			get {
				return defaultInstance;
			}
		}
		
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("en")]
		public string AppLanguage {
			get {
				return ((string)(this["AppLanguage"]));
			}
			set {
				this["AppLanguage"] = value;
			}
		}
		
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string LisExportFolder {
			get {
				return ((string)(this["LisExportFolder"]));
			}
			set {
				this["LisExportFolder"] = value;
			}
		}
		
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute(";")]
		public char LisSeparatorChar {
			get {
				return ((char)(this["LisSeparatorChar"]));
			}
			set {
				this["LisSeparatorChar"] = value;
			}
		}
		
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
		public bool LisAutoEnabled {
			get {
				return ((bool)(this["LisAutoEnabled"]));
			}
			set {
				this["LisAutoEnabled"] = value;
			}
		}
		
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
		public bool AllowDebugFile {
			get {
				return ((bool)(this["AllowDebugFile"]));
			}
			set {
				this["AllowDebugFile"] = value;
			}
		}
		
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
		public bool AllowDebugUsedChips {
			get {
				return ((bool)(this["AllowDebugUsedChips"]));
			}
			set {
				this["AllowDebugUsedChips"] = value;
			}
		}
		
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool EnableConnectionLog {
			get {
				return ((bool)(this["EnableConnectionLog"]));
			}
			set {
				this["EnableConnectionLog"] = value;
			}
		}
		
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("60000")]
		public int SpTimeout {
			get {
				return ((int)(this["SpTimeout"]));
			}
			set {
				this["SpTimeout"] = value;
			}
		}
		
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string SpExportSite {
			get {
				return ((string)(this["SpExportSite"]));
			}
			set {
				this["SpExportSite"] = value;
			}
		}
		
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string SPExportList {
			get {
				return ((string)(this["SPExportList"]));
			}
			set {
				this["SPExportList"] = value;
			}
		}
	}
}
