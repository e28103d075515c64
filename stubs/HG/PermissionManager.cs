// Stand-in for the HG permission plugin (an Android device permission dialog): the permission is
// granted, unless a test has said the player denies it.
using System;

namespace HG
{
    public static class PermissionManager
    {
        public static bool DeniedForTest { get; set; }

        public static void RequestPermission(string permission, Action<string> onGranted, Action<string> onDenied)
        {
            if (DeniedForTest) onDenied(permission);
            else onGranted(permission);
        }
    }
}
