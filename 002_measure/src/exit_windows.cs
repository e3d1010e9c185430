using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace measure
{
    /// <summary>
    /// Ends the user's desktop session (appSettings logout_on_exit = 1), so that the workstation
    /// goes back to its login screen when the program quits.
    /// </summary>
    public static class exit_windows
    {
        private const uint EWX_LOGOFF = 0;

        [DllImport("user32.dll")]
        private static extern bool ExitWindowsEx(uint uFlags, uint dwReason);

        public static void exit()
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                ExitWindowsEx(EWX_LOGOFF, 0);
            }
            else
            {
                // Elsewhere the session is ended through systemd-logind, as the desktop's own
                // "log out" does.
                string session = Environment.GetEnvironmentVariable("XDG_SESSION_ID");
                if (!String.IsNullOrEmpty(session))
                    Process.Start("loginctl", "terminate-session " + session);
            }
        }
    }
}
