/*
 * Holds the display names of the app's functions as static strings, each read once from the
 * localized resources when the class is first used.
 */
using AppLaunchanger.Properties;

namespace AppLaunchanger.Definitions
{
    public sealed class FunctionName
    {
        public static readonly string FunctionAddApp = Resources.FunctionNameAdd;
        public static readonly string FunctionEdit = Resources.FunctionNameEdit;
        public static readonly string FunctionExit = Resources.FunctionNameExit;
        public static readonly string FunctionReset = Resources.FunctionNameReset;
    }
}
