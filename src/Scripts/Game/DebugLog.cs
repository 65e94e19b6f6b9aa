/*
 * Thin wrappers over Unity's Debug log calls that apply string.Format only when arguments are
 * passed.
 */
namespace ST
{
    public static class DebugLog
    {
        public static void Debug(string iFormat, params object[] iArgs)
        {
            UnityEngine.Debug.Log(Format(iFormat, iArgs));
        }

        public static void Warning(string iFormat, params object[] iArgs)
        {
            UnityEngine.Debug.LogWarning(Format(iFormat, iArgs));
        }

        public static void Warning(UnityEngine.Object iContext, string iFormat, params object[] iArgs)
        {
            UnityEngine.Debug.LogWarning(Format(iFormat, iArgs), iContext);
        }

        public static void Error(string iFormat, params object[] iArgs)
        {
            UnityEngine.Debug.LogError(Format(iFormat, iArgs));
        }

        static string Format(string iFormat, object[] iArgs)
        {
            // With no arguments the text is logged as is, so braces in it don't cause a
            // FormatException: Debug("{x}") logs {x}.
            return iArgs.Length == 0 ? iFormat : string.Format(iFormat, iArgs);
        }
    }
}
