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
        
        public override void Save() {
            lock (this) {
                base.Save();
            }
        }
    }
}
