// Stand-in for the host application's utility namespace: the language-code mapping and the
// helper that tells the host which WPF window owns a native window.
using System;
using System.Windows;

namespace EwCsUtility
{
    public static class EwLanguageUtil
    {
        /// <summary>
        /// Maps the host's language code (e.g. "fr-fr") to the add-in's two-letter code ("fr").
        /// </summary>
        public static string GetAddInLngCodeFromEwLngCode(string ewLngCode)
            => (ewLngCode ?? "").Split('-')[0];
    }

    public static class EwNativeWindowInWPFWindowAsChild
    {
        /// <summary>
        /// The in-memory host has no native windows, so there is no owner to record.
        /// </summary>
        public static bool SetNativeWindowInWPFWindowAsChild(IntPtr hwnd, Window window) => hwnd != IntPtr.Zero && window != null;
    }
}
