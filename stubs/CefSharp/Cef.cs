// Stand-in for CefSharp's process-wide setup (Cef, CefSettings, CefSharpSettings). Chromium is a
// renderer and is not rebuilt: Initialize only records that the browser may be created.
using System;
using System.Collections.Generic;

namespace CefSharp
{
    public static class Cef
    {
        public static string ChromiumVersion => "none (stand-in)";
        public static string CefVersion => "none (stand-in)";
        public static string CefSharpVersion => "none (stand-in)";

        public static bool IsInitialized { get; private set; }

        /// <summary>Once per process: a second call while initialized does nothing and returns false.</summary>
        public static bool Initialize(CefSettings settings)
        {
            if (IsInitialized)
            {
                return false;
            }
            if (CefSharpSettings.ShutdownOnExit)
            {
                AppDomain.CurrentDomain.ProcessExit += (sender, e) => Shutdown();
            }
            return IsInitialized = true;
        }

        public static void Shutdown()
        {
            IsInitialized = false;
        }
    }

    public class CefSettings
    {
        public IDictionary<string, string> CefCommandLineArgs { get; } = new Dictionary<string, string>();
        public string BrowserSubprocessPath { get; set; }
        public string Locale { get; set; }
        public string LogFile { get; set; }
        public LogSeverity LogSeverity { get; set; }
    }

    public enum LogSeverity
    {
        Default,
        Warning
    }

    public static class CefSharpSettings
    {
        public static bool ShutdownOnExit { get; set; } = true;
    }
}
