using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;
using System;

namespace ralraRex.ActDeduction.Client.DeductionReason.BusinessObject
{
    /// <summary>
    /// Способ уничтожения (для КИЗ)
    /// </summary>
    public class KizDestructionMethod : ITableEditorItem
    {
        /// <summary>
        /// Id
        /// </summary>
        [DataProperty("ID")]
        public long ID { get; set; }

        /// <summary>
        /// Guid
        /// </summary>
        [DataProperty("GUID")]
        public Guid GUID { get; set; }

        /// <summary>
        /// Код
        /// </summary>
        [DataProperty("CODE")]
        public string CODE { get; set; }

        /// <summary>
        /// Текст
        /// </summary>
        [DataProperty("TEXT")]
        public string TEXT { get; set; }
    }
}
