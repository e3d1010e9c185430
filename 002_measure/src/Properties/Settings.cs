namespace measure.Properties {
    
    
    // The settings are used from two threads at start: the splash screen's (the language, read and
    // saved by LanguageResource) and the start-up thread's (the LIS export folder). Mono's settings
    // store reads and writes user.config with no lock between the two, and a read during a write
    // fails with a sharing violation; so each use is made under the instance's lock, as .NET does
    // for a synchronized settings object.
    internal sealed partial class Settings {
        
        public override object this[string propertyName] {
            get {
                lock (this) {
                    return base[propertyName];
                }
            }
            set {
                lock (this) {
                    base[propertyName] = value;
                }
            }
        }
        
        // Mono writes a setting that still holds its default value as an empty value, which reads
        // back as empty text, false or 0 at the next start; so each value is set to itself first.
        // The defaults stand in the attributes of Settings.Designer.cs: Mono saves no user.config
        // while app.config holds user settings values.
        public override void Save() {
            lock (this) {
                foreach (global::System.Configuration.SettingsProperty p in Properties) {
                    base[p.Name] = base[p.Name];
                }
                base.Save();
            }
        }
    }
}
