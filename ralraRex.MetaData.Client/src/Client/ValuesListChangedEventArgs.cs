using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Client
{
    /// <summary>Обработчик изменения списка выбранных строк.</summary>
    public delegate void ValuesListChangedEventHandler(object sender, ValuesListChangedEventArgs e);

    /// <summary>
    /// Список выбранных строк изменился.
    /// </summary>
    public class ValuesListChangedEventArgs : EventArgs
    {
        public ValuesListChangedEventArgs(List<DataRowItem> items)
        {
            Items = items;
        }

        /// <summary>Выбранные строки после изменения.</summary>
        public List<DataRowItem> Items { get; private set; }
    }
}
