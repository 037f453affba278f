/*
 * Pairs a proxy type with the display text shown for it. Equality depends only on the proxy type.
 */
using System;
using ralraRex.Communication;

namespace ralraRex.DownloadManager
{
    public class ProxyTypeDescription
    {
        private readonly EProxyType _proxyType;
        private readonly string _description = string.Empty;
        
        public ProxyTypeDescription(EProxyType proxyType)
        {
            _proxyType = proxyType;
            // Each listed type gets its text. Any other value throws ArgumentException, so an
            // instance can only hold a listed type.
            switch (proxyType)
            {
                case EProxyType.NoProxy:
                    _description = "Не использовать";
                    break;
                case EProxyType.HttpConnect:
                    _description = "HTTPConnect";
                    break;
                case EProxyType.Socks4:
                    _description = "Socks4";
                    break;
                case EProxyType.Socks4a:
                    _description = "Socks4a";
                    break;
                case EProxyType.Socks5:
                    _description = "Socks5";
                    break;
                case EProxyType.FtpOpen:
                    _description = "FtpOpen";
                    break;
                case EProxyType.FtpSite:
                    _description = "FtpSite";
                    break;
                case EProxyType.FtpUser:
                    _description = "FtpUser";
                    break;
                default:
                    throw new ArgumentException("proxyType");
            }
         
        }

        public EProxyType ProxyType
        {
            get { return _proxyType; }
        }

        public string Description
        {
            get { return _description; }

        }

        /// <summary>
        /// Anything that shows the object through ToString, such as string formatting, shows the
        /// description.
        /// </summary>
        public override string ToString()
        {
            return _description;
        }

        /// <summary>
        /// Two instances with the same proxy type are equal. Any other object falls back to
        /// reference equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            var proxyTypeDescription = obj as ProxyTypeDescription;
            if(proxyTypeDescription!=null)
            {
                return proxyTypeDescription._proxyType == _proxyType;
            }

            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }


    }
}
