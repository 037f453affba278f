using System;
using System.Data;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Строка (партия), выбранная вместе с кодом маркировки упаковки.
    /// </summary>
    [Serializable]
    public class DataRowItemKiz : DataRowItem
    {
        public DataRowItemKiz()
        {
        }

        public DataRowItemKiz(IGridController gridController, DataRow row)
            : base(gridController, row)
        {
        }

        /// <summary>Код маркировки; null - строка без маркировки.</summary>
        public KizLot Kiz { get; set; }
    }
}
