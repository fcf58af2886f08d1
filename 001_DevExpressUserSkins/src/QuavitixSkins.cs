/*
 * Supplies skin information as a two-element string array: a display name and its lowercase,
 * period-terminated form.
 */
namespace DevExpress.UserSkins {
    public class QuavitixSkins {
        public QuavitixSkins() {
        }
        public string[] SkinInfo1 {
            get {
                // Each get builds a fresh array, so changes by one caller never reach another.
                string[] info = new string[2];
                info[0] = "Quavitix";
                info[1] = "quavitix.";
                return info;
            }
        }
    }
}
