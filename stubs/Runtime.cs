// Stand-in for the one UnityScript runtime member the scripts call. Not that runtime.
using System.Globalization;

namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        public static float parseFloat(string value) => float.Parse(value, CultureInfo.InvariantCulture);
    }
}
