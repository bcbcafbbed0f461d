using System;
using System.Diagnostics;
namespace Com.ValriLor.Utils
{
    /// <summary>
    /// 用浏览器打开网址
    /// </summary>
    public static class UrlHelper
    {
        public static void Open(string url)
        {
            // Mono on Unix cannot start a URL itself (mono/mono#19836)
            if (Environment.OSVersion.Platform == PlatformID.Unix) Process.Start("xdg-open", url);
            else Process.Start(url);
        }
    }
}
