// Stand-in for Android's platform classes, which need a device: only what the two push services use.
// The empty namespaces are the ones the services name in `using` and take nothing from.
using System;

namespace Android.App
{
    public class ServiceAttribute : Attribute
    {
    }

    public class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
    }
}

namespace Android.Util
{
    public static class Log
    {
        public static void Debug(string tag, string msg)
        {
            Console.WriteLine("D/" + tag + ": " + msg);
        }
    }
}

namespace Android.Content { }
namespace Android.Graphics { }
namespace Android.Media { }
namespace Android.OS { }
namespace Android.Support.V7.App { }
