// Stand-in for the two Boo / UnityScript runtime members the scripts call. Not those runtimes.
using System.Globalization;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // UnityScript's + on two operands: string concatenation here.
        public static string op_Addition(object a, object b) => string.Concat(a, b);
    }
}

namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        public static float parseFloat(string value) => float.Parse(value, CultureInfo.InvariantCulture);
    }
}
