namespace measure.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up the program's bitmaps.
    /// </summary>
    // The bitmaps are the PNG files in Properties/Resources, embedded in the assembly as
    // "measure.Properties.Resources.<name>.png". The files shipped are blank placeholders;
    // replacing a file replaces the picture.
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   A new bitmap read from the embedded PNG of this name, on every call.
        /// </summary>
        private static global::System.Drawing.Bitmap GetBitmap(string name) {
            using (global::System.IO.Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("measure.Properties.Resources." + name + ".png"))
            using (global::System.Drawing.Bitmap image = new global::System.Drawing.Bitmap(stream)) {
                // A copy, so that the bitmap does not depend on the stream staying open.
                return new global::System.Drawing.Bitmap(image);
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap btnGeneralConfiguration1 {
            get {
                return GetBitmap("btnGeneralConfiguration1");
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap insert_chips {
            get {
                return GetBitmap("insert_chips");
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap kitbarcode {
            get {
                return GetBitmap("kitbarcode");
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap kyvetti {
            get {
                return GetBitmap("kyvetti");
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap start_button_hover_v3 {
            get {
                return GetBitmap("start_button_hover_v3");
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap start_button_press_v3 {
            get {
                return GetBitmap("start_button_press_v3");
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap start_button_v3 {
            get {
                return GetBitmap("start_button_v3");
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap zalvivo_bg_L0 {
            get {
                return GetBitmap("zalvivo_bg_L0");
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap zalvivo_bg_L1 {
            get {
                return GetBitmap("zalvivo_bg_L1");
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap zalvivo_bg_L2 {
            get {
                return GetBitmap("zalvivo_bg_L2");
            }
        }
    }
}
