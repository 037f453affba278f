using System;
using System.Collections.Generic;

using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.Goods
{
    /// <summary>
    /// Flags enum; Name and ID can be combined, giving 3, and Empty is 0.
    /// </summary>
    [Flags]
    public enum EDictValueMnemocode
    {
        /// <summary>
         /// Пустой
         /// </summary>
         Empty = 0,

         /// <summary>
         /// Код
         /// </summary>
         Name = 1,

         /// <summary>
         /// Мнемокод
         /// </summary>
         ID = 2
    }
}
