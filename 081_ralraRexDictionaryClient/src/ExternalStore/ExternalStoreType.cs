/*
 * Lists external store types with EnumDescription captions, Main (Основной) and Karantin
 * (Карантин). Unknown is 0, which is the default of an unset value, and has an empty caption.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData;

using ralraRex.Dictionary.Client;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;

namespace ralraRex.Dictionary.Client.ExternalStore
{
    public enum ExternalStoreType
    {
        [EnumDescription("")]
        Unknown = 0,
        [EnumDescription("Основной")]
        Main = 1,
        [EnumDescription("Карантин")]
        Karantin = 2,
    }
}
