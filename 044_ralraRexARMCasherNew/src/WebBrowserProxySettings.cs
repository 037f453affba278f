/*
 * Saves, overwrites and restores the current user's Internet Settings proxy values in the
 * registry, and notifies WinINet after each write. The calls go Save, then Set, then Restore.
 * Restore writes nothing unless Save has run since the last restore, and it clears that state
 * afterwards.
 */
using Microsoft.Win32;
using System;

namespace ralraRex.ARMCasherNew
{
    public class WebBrowserProxySettings
    {
        public const int INTERNET_OPTION_SETTINGS_CHANGED = 0x27;
        public const int INTERNET_OPTION_REFRESH = 0x25;

        [System.Runtime.InteropServices.DllImport("wininet.dll", EntryPoint = "InternetSetOption", SetLastError = true)]
        public static extern bool InternetSetOption(IntPtr hInternet, int dwOption, IntPtr lpBuffer, int dwBufferLength);

        private const string subkey = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings";
        private const string keyName = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings";

        private string OldProxyAddress = null;
        private int? OldProxyEnabled = null;
        private string OldProxyOverride = null;
        private bool HasSaved = false;

        public void Save()
        {
            // Opens the key with write access. Values missing from the key read back as null.
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(subkey, true);
            OldProxyAddress = (string)rk.GetValue("ProxyServer");
            OldProxyEnabled = (int?)rk.GetValue("ProxyEnable");
            OldProxyOverride = (string)rk.GetValue("ProxyOverride");
            HasSaved = true;
        }

        public void Set(string proxyAddress, bool proxyEnabled, string proxyUsername, string proxyPassword)
        {
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(subkey, true);

            rk.SetValue("ProxyServer", proxyAddress, RegistryValueKind.String);

            rk.SetValue("ProxyEnable", proxyEnabled ? 1 : 0, RegistryValueKind.DWord);

            // ProxyOverride is replaced with *.local whatever it held before.
            rk.SetValue("ProxyOverride", "*.local", RegistryValueKind.String);

            // Signals WinINet that settings changed and then asks it to refresh, so the values
            // just written take effect.
            InternetSetOption(IntPtr.Zero, INTERNET_OPTION_SETTINGS_CHANGED, IntPtr.Zero, 0);
            InternetSetOption(IntPtr.Zero, INTERNET_OPTION_REFRESH, IntPtr.Zero, 0);
        }

        public void Restore()
        {
            if (HasSaved)
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(subkey, true);
                // Values that were missing at Save time come back as empty strings and a disabled
                // proxy (0) instead of being deleted.
                rk.SetValue("ProxyServer", OldProxyAddress == null ? "" : OldProxyAddress);
                rk.SetValue("ProxyEnable", OldProxyEnabled == null ? 0 : OldProxyEnabled);
                rk.SetValue("ProxyOverride", OldProxyOverride == null ? "" : OldProxyOverride);

                InternetSetOption(IntPtr.Zero, INTERNET_OPTION_SETTINGS_CHANGED, IntPtr.Zero, 0);
                InternetSetOption(IntPtr.Zero, INTERNET_OPTION_REFRESH, IntPtr.Zero, 0);

                HasSaved = false;
            }
        }
    }
}
