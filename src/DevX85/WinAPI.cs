/*
 * The platform is read once into a static flag, and each public wrapper checks it before calling
 * the native entry point. P/Invoke binds a DllImport only on its first call, so user32 is never
 * loaded on other platforms.
 */
using System;
using System.Runtime.InteropServices;

namespace DevX85
{
    /// <summary>
    /// Volání user32 pro přepnutí okna do popředí; mimo Windows (Mono bez user32) nedělají nic.
    /// </summary>
    static class WinAPI
    {
        private static readonly bool windows = Environment.OSVersion.Platform == PlatformID.Win32NT;

        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern bool setForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "SwitchToThisWindow")]
        private static extern void switchToThisWindow(IntPtr hWnd, bool fAltTab);

        public static bool SetForegroundWindow(int hWnd)
        {
            // The && short-circuits, so the native call happens only on Windows; the int handle is
            // widened to IntPtr.
            return windows && setForegroundWindow(new IntPtr(hWnd));
        }

        public static void SwitchToThisWindow(IntPtr hWnd, bool fAltTab)
        {
            if (windows) switchToThisWindow(hWnd, fAltTab);
        }
    }
}
