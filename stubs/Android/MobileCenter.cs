// Plain stand-in for Mobile Center (Microsoft.Azure.Mobile): it starts nothing and records and
// sends nothing.
using System;

namespace Microsoft.Azure.Mobile
{
    public static class MobileCenter
    {
        public static void Start(string appSecret, params Type[] services)
        {
        }
    }
}

namespace Microsoft.Azure.Mobile.Analytics
{
    public class Analytics
    {
    }
}

namespace Microsoft.Azure.Mobile.Crashes
{
    public class Crashes
    {
    }
}
