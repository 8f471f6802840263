/*
 * Holds four per-user text settings that describe a document: author, subject, title and keywords.
 * Each property reads and writes the class's string-keyed indexer under a key equal to its own
 * name, and its attributes set the scope and default.
 */
namespace PDFMaker.Properties {
    
    
    /// <summary>
    /// The document description settings; the rest of the class is in Settings.Designer.cs.
    /// </summary>
    internal sealed partial class Settings {
        
        /// <summary>
        /// UserScopedSetting makes the value per-user and writable at run time, and the default
        /// attribute supplies an empty string until a value is stored.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Author {
            get {
                // The cast returns the string as stored and does no trimming or validation.
                return ((string)(this["Author"]));
            }
            set {
                // The key here must match the getter's key exactly, or reads and writes would go
                // to different entries.
                this["Author"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Subject {
            get {
                // If the stored object is not a string, this cast throws InvalidCastException.
                return ((string)(this["Subject"]));
            }
            set {
                this["Subject"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Title {
            get {
                return ((string)(this["Title"]));
            }
            set {
                this["Title"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Keywords {
            get {
                return ((string)(this["Keywords"]));
            }
            set {
                this["Keywords"] = value;
            }
        }
    }
}
