// Stand-in for the multilingual plugin (not served here): the machine's current UI culture.
using System.Globalization;

namespace Plugin.Multilingual
{
    public static class CrossMultilingual
    {
        public static Multilingual Current { get; } = new Multilingual();
    }

    public class Multilingual
    {
        public CultureInfo DeviceCultureInfo => CultureInfo.CurrentUICulture;

        public CultureInfo CurrentCultureInfo => CultureInfo.CurrentUICulture;
    }
}
