/*
 * Offers the fixed set of proxy kinds with display names and turns such a name back into the enum
 * value. List builds its eight items on first read and keeps them in a static field. GetEProxyType
 * compares against the same spellings, so an item's Name maps back to its ProxyType.
 */
using System.Collections.Generic;

namespace ralraRex.Communication
{
    public class ProxyTypeUtils
    {
        private static List<ProxyTypeItem> list;
        /// <summary>
        /// Built lazily on first access with no locking. The same list object is handed to every
        /// caller, so any change a caller makes to it is seen by all later readers.
        /// </summary>
        public static List<ProxyTypeItem> List
        {
            get
            {
                if (list == null)
                {
                    list = new List<ProxyTypeItem>();
                    list.Add(new ProxyTypeItem(EProxyType.None, "None"));
                    list.Add(new ProxyTypeItem(EProxyType.FtpOpen, "FtpOpen"));
                    list.Add(new ProxyTypeItem(EProxyType.FtpSite, "FtpSite"));
                    list.Add(new ProxyTypeItem(EProxyType.FtpUser, "FtpUser"));
                    list.Add(new ProxyTypeItem(EProxyType.HttpConnect, "HttpConnect"));
                    list.Add(new ProxyTypeItem(EProxyType.Socks4, "Socks4"));
                    list.Add(new ProxyTypeItem(EProxyType.Socks4a, "Socks4a"));
                    list.Add(new ProxyTypeItem(EProxyType.Socks5, "Socks5"));
                }
                return list;
            }
        }

        /// <summary>
        /// 转换成内部类型
        /// </summary>
        public static EProxyType GetEProxyType(string proxyType)
        {
            // Matches are exact and case-sensitive. "socks5", null, an empty string and any
            // unknown text all fall through to None.
            if(proxyType=="FtpOpen")
                return EProxyType.FtpOpen;
            if(proxyType=="FtpSite")
                return EProxyType.FtpSite;
            if(proxyType=="FtpUser")
                return EProxyType.FtpUser;
            if(proxyType=="HttpConnect")
                return EProxyType.HttpConnect;
            if(proxyType=="Socks4")
                return EProxyType.Socks4;
            if(proxyType=="Socks4a")
                return EProxyType.Socks4a;
            if(proxyType=="Socks5")
                return EProxyType.Socks5;
            return EProxyType.None;
        }

    }
}
