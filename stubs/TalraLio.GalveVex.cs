// Stand-in for the maker's TalraLio.GalveVex library: the user's configured UI culture.
using System.Globalization;

namespace TalraLio.GalveVex {
    public static class Localisation {
        /// <summary>
        /// The UI culture the user has configured, here the thread's current UI culture.
        /// </summary>
        public static CultureInfo GetConfiguredCulture() {
            return CultureInfo.CurrentUICulture;
        }
    }
}
