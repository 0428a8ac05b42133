/*
 * Holds settings as settable strings, plus a nested project group.
 */
namespace Pnote {
    public class PnoteSettings {

        public PnoteSettings() {
        }

        public string DeviceID { get; set; }
        public string GUID { get; set; }
        public string NoahID { get; set; }
        public string ClientVersion { get; set; }

        /// <summary>
        /// Readonly and created with the object, so it is never null and callers fill in this
        /// instance rather than replacing it.
        /// </summary>
        public readonly _Project Project = new _Project();
        public class _Project {
            public _Project() {
            }

            public string AppID { get; set; }
            public string SecretKey { get; set; }
        }
    }
}
