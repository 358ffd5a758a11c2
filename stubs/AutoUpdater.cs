// Stand-in for AutoUpdater.NET (package Autoupdater.NET.Official), which no registry serves here
// and whose update server can't be reached: Start contacts no server and only names the feed.
using System;

namespace AutoUpdaterDotNET
{
    public enum Mode { Normal, Forced }

    public enum RemindLaterFormat { Minutes, Hours, Days }

    public static class AutoUpdater
    {
        public static string DownloadPath { get; set; }

        public static bool Mandatory { get; set; }

        public static Mode UpdateMode { get; set; }

        public static RemindLaterFormat RemindLaterTimeSpan { get; set; }

        public static int RemindLaterAt { get; set; }

        public static void Start(string appCast)
        {
            Console.WriteLine("AutoUpdater stand-in: no update check against " + appCast);
        }
    }
}
