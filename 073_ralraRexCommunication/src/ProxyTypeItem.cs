/*
 * Pairs a proxy kind with a display name, both fixed at construction. ToString returns only the
 * name, so converting an item to a string shows the name alone.
 */
namespace ralraRex.Communication
{
    public class ProxyTypeItem
    {
        private EProxyType proxyType;
        private string name;

        public ProxyTypeItem(EProxyType proxyType, string name)
        {
            this.proxyType = proxyType;
            this.name = name;
        }

        public EProxyType ProxyType
        {
            get
            {
                return proxyType;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
        }


        public override string ToString()
        {
            return name;
        }
    }
}
