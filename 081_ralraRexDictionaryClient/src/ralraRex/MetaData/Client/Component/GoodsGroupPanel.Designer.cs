using ralraRex.MetaData.Client.Component;
using ralraRex.MetaData.Core;
using System.ComponentModel;

namespace ralraRex.MetaData.Client.Component
{
    partial class GoodsGroupPanel
    {
    }
}
