using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;

using ralraRex.MetaData;

namespace ralraRex.Hosts
{
}
